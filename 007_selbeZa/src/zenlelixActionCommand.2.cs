/*
 * Models one request from library code to the host as a mutable command object. It holds a numeric
 * code in cmd, an optional drawing sub-code in cmd_cad, and many public payload fields. Most
 * methods end in zenlelixComponent.switchCommand, which receives the whole object and may return a
 * Dictionary<string, string> reply. The static helpers build a fresh command for each call, fill
 * only the fields their code needs, dispatch it, and turn reply entries such as "x", "stringa" or
 * "Flag" into typed results, with fallbacks when the reply is null or empty. The instance helpers
 * overwrite cmd and some fields on this and then dispatch it, so repeated calls on one instance
 * keep payload left by earlier calls. isActionCAD, isActionGIS, isActionBIM and isActionBridge
 * classify the current code, and cmd2Str with ToLog turn it into text for logging.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace selbeZa
{
    /// <summary>
    /// Classe per l'esecuzione delle azioni su componenti
    /// </summary>
    public class zenlelixActionCommand
    {
        /// <summary>
        /// Costante comando non definito
        /// </summary>
        public const int cmd_NULL = 0;
        /// <summary>
        /// Mostra form Lista
        /// </summary>
        public const int cmd_SHOW_LISTEDITOR = 1;
        /// <summary>
        /// Visualizza proprietà oggetto
        /// </summary>
        public const int cmd_VIEW_OBJECTPROPERTY = 2;
        /// <summary>
        /// Mostra form DocumentEditor
        /// </summary>
        public const int cmd_SHOW_DOCUMENTEDITOR = 3;
        /// <summary>
        /// Aggiorna lista oggetti
        /// </summary>
        public const int cmd_UPDATE_LISTEDITOR = 4;
        /// <summary>
        /// Mostra form CADEditor
        /// </summary>
        public const int cmd_SHOW_CADEDITOR = 5;
        /// <summary>
        /// Edita oggetto
        /// </summary>
        public const int cmd_EDIT_OBJECT = 6;
        /// <summary>
        /// Edita nuovo oggetto
        /// </summary>
        public const int cmd_EDIT_NEWOBJECT = 7;
        /// <summary>
        /// Inserisci nuovo oggetto puntuale
        /// </summary>
        public const int cmd_INSERT_NEWOBJECT_PUNTUAL = 8;
        /// <summary>
        /// Inserisci nuovo oggetto lineare
        /// </summary>
        public const int cmd_INSERT_NEWOBJECT_LINEAR = 9;
        /// <summary>
        /// Inserisci nuovo oggetto areale
        /// </summary>
        public const int cmd_INSERT_NEWOBJECT_AREAL = 10;
        /// <summary>
        /// Mostra help
        /// </summary>
        public const int cmd_SHOW_HELP = 11;
        /// <summary>
        /// Mostra grafico
        /// </summary>
        public const int cmd_SHOW_CHARTEDITOR = 12;
        /// <summary>
        /// Mostra form generico
        /// </summary>
        public const int cmd_SHOW_FORM = 13;
        /// <summary>
        /// Inserisci nuovo oggetto di tipo block
        /// </summary>
        public const int cmd_INSERT_NEWOBJECT_BLOCK = 14;
        /// <summary>
        /// Visualizza proprietà oggetti
        /// </summary>
        public const int cmd_VIEW_OBJECTSPROPERTY = 15;
        /// <summary>
        /// Inserisci nuovo oggetto di tipo multilinea
        /// </summary>
        public const int cmd_INSERT_NEWOBJECT_MULTILINE = 16;
        /// <summary>
        /// Esegue comando su cad
        /// </summary>
        public const int cmd_CAD_COMMAND = 17;
        /// <summary>
        /// Mostra messaggi di warning
        /// </summary>
        public const int cmd_SHOW_WARNINGS = 18;
        /// <summary>
        /// Cancella clipboard
        /// </summary>
        public const int cmd_CLEAR_CLIPBOARD = 19;
        /// <summary>
        /// Copia su clipboard
        /// </summary>
        public const int cmd_COPY_CLIPBOARD = 20;
        /// <summary>
        /// Incolla da clipboard
        /// </summary>
        public const int cmd_PASTE_CLIPBOARD = 21;
        /// <summary>
        /// Inserisce nuovo oggetto linea definita da due punti.
        /// </summary>
        public const int cmd_INSERT_NEWOBJECT_BY2LINES = 22;
        /// <summary>
        /// Inserisce nuovo oggetto di tipo rettangolo definito da due linee.
        /// </summary>
        public const int cmd_INSERT_NEWOBJECT_RECTANGLE = 23;
        /// <summary>
        /// Inserisce nuovo oggetto di tipo area, geometria definita da aree.
        /// </summary>
        public const int cmd_INSERT_NEWOBJECT_AREA = 24;
        /// <summary>
        /// Mostra messaggio di errore
        /// </summary>
        public const int cmd_SHOW_ERROR = 25;
        /// <summary>
        /// Mostra ecitor di coordinate
        /// </summary>
        public const int cmd_SHOW_COORDSEDITOR = 26;
        /// <summary>
        /// Stampa il contenuto in formato pdf di un oggetto
        /// </summary>
        public const int cmd_PRINT_OBJECT = 27;
        /// <summary>
        /// Stampa la lista  in corso
        /// </summary>
        public const int cmd_PRINT_OBJECTLIST = 28;
        /// <summary>
        /// Mostra finestra messaggi informativi
        /// </summary>
        public const int cmd_SHOW_MESSAGE = 29;
        /// <summary>
        /// Mostra finestra editor dei parametri
        /// </summary>
        public const int cmd_SHOW_PARAMETERSEDITOR = 30;
        /// <summary>
        /// Mostra finestra selezione tipologia 
        /// </summary>
        public const int cmd_EDIT_TIPOLOGIA = 31;
        /// <summary>
        /// Elabora processo impostando dialogbox
        /// </summary>
        public const int cmd_EXECUTE_PROCESS = 32;
        /// <summary>
        /// Esegue doevents per dispositivi con cicli di elaborazione interni
        /// </summary>
        public const int cmd_DOEVENTS = 33;
        /// <summary>
        /// Stampa su file pdf risultato processo
        /// </summary>
        public const int cmd_PRINT_PROCESS = 34;
        /// <summary>
        /// Imposta antiriflesso aggiornamento spazio proprietà
        /// </summary>
        public const int cmd_MODIFY_OBJECTSPROPERTY = 35;
        /// <summary>
        /// Modifica gli attributi di default di un oggetto
        /// </summary>
        public const int cmd_EDIT_DEFAULTOBJECT = 36;
        /// <summary>
        /// Seleziona un oggetto da visualizzazione cad
        /// </summary>
        public const int cmd_SELECT_DRAWOBJECT = 37;
        /// <summary>
        /// Inserisci nuova sezione
        /// </summary>
        public const int cmd_INSERT_NEWSECTION = 38;
        /// <summary>
        /// Visualizza gli elementi interni a sezioni o gruppi
        /// </summary>
        public const int cmd_VIEW_ELEMENTSGROUP = 39;
        /// <summary>
        /// Inserisci nuovo oggetto lineare con automatico allineamento componenti interni
        /// </summary>
        public const int cmd_INSERT_NEWOBJECT_LINEAR_ALIGN = 40;
        /// <summary>
        /// Mostra immagine
        /// </summary>
        public const int cmd_SHOW_IMAGE = 41;
        /// <summary>
        /// Copia gerarchia elementi interni
        /// </summary>
        public const int cmd_COPY_CHILDREEN = 42;
        /// <summary>
        /// Mostra finestra editor della forma
        /// </summary>
        public const int cmd_SHOW_SHAPEEDITOR = 43;
        /// <summary>
        /// Elabora processo impostando dialogbox, intero
        /// </summary>
        public const int cmd_EXECUTE_PROCESS_I = 44;
        /// <summary>
        /// Elabora processo impostando dialogbox, stringa
        /// </summary>
        public const int cmd_EXECUTE_PROCESS_S = 45;
        /// <summary>
        /// Mostra finestra listeditor con doppio click sul selezionato chiude dlg
        /// </summary>
        public const int cmd_SELECTBY_LISTEDITOR = 46;
        /// <summary>
        /// Inserisci nuovo oggetto
        /// </summary>
        public const int cmd_INSERT_NEWOBJECT = 47;
        /// <summary>
        /// Mostra webpage
        /// </summary>
        public const int cmd_SHOW_WEBPAGE = 48;
        /// <summary>
        /// Elabora processo impostando dialogbox, intero e stringa
        /// </summary>
        public const int cmd_EXECUTE_PROCESS_IS = 49;
        /// <summary>
        /// Componi mail
        /// </summary>
        public const int cmd_SHOW_SENDMAIL = 50;
        /// <summary>
        /// Mostra opzioni oggetto
        /// </summary>
        public const int cmd_SHOW_OBJECTOPTIONS = 51;
        /// <summary>
        /// Mostra finestra editor layout SVG
        /// </summary>
        public const int cmd_SHOW_SVGEDITOR = 52;
        /// <summary>
        /// Mostra finestra yes/no interrogazione utente
        /// </summary>
        public const int cmd_SHOW_QUERY_YESNO = 53;
        /// <summary>
        /// Mostre finestra di selezioni da lista con link.
        /// </summary>
        public const int cmd_SHOW_LISTEDITOR_LINK = 54;
        /// <summary>
        /// Mostra oggetto in formato edit glid.
        /// </summary>
        public const int cmd_SHOW_DATASHEET = 55;
        /// <summary>
        /// Mostra finestra per la selezione del tipo di oggetto.
        /// </summary>
        public const int cmd_SELECT_TYPE = 56;
        /// <summary>
        /// Mostra finestra editor delle geometrie.
        /// </summary>
        public const int cmd_SHOW_MODELEDITOR = 57;
        /// <summary>
        /// Modifica un oggetto esterno.
        /// </summary>
        public const int cmd_EDIT_OBJECT_LINK = 58;
        /// <summary>
        /// Modifica un oggetto esterno con classe custom.
        /// </summary>
        public const int cmd_EDIT_OBJECT_CUSTOMLINK = 59;
        /// <summary>
        /// Controlla un flag di opzione.
        /// </summary>
        public const int cmd_CHECKFLAG = 60;
        /// <summary>
        /// Mostra finestra editor delle sub tipologie.
        /// </summary>
        public const int cmd_SHOW_SUBTIPOLOGIE = 61;
        /// <summary>
        /// Mostra finestra explore ad albero per oggetti.
        /// </summary>
        public const int cmd_SHOW_DATAEXPLORER = 62;
        /// <summary>
        /// Mostra finestra per selezione file da aprire.
        /// </summary>
        public const int cmd_SHOW_OPENDIALOG = 63;
        /// <summary>
        /// Mostra finestra per selezione file da salvare.
        /// </summary>
        public const int cmd_SHOW_SAVEDIALOG = 64;
        /// <summary>
        /// Mostra finestra media per foto o video.
        /// </summary>
        public const int cmd_SHOW_MEDIA = 65;
        /// <summary>
        /// Imposta un valore di default per un oggetto.
        /// </summary>
        public const int cmd_SET_DEFAULTOBJECTPROPERTY = 66;
        /// <summary>
        /// Mostra finestra per selezione da lista a link 1:1
        /// </summary>
        public const int cmd_SHOW_LINKLIST = 67;
        /// <summary>
        /// Elabora un processo con display importi e loop interno
        /// </summary>
        public const int cmd_CALCULATE_PROCESS = 68;
        /// <summary>
        /// Change mode simulazione player
        /// </summary>
        public const int cmd_SIMULPLAYER = 69;
        /// <summary>
        /// Change mode simulazione plot grafico
        /// </summary>
        public const int cmd_SIMULGRAPH = 70;
        /// <summary>
        /// Inserisci un nuovo oggetto di tipo alias
        /// </summary>
        public const int cmd_INSERT_NEWALIAS = 71;
        /// <summary>
        /// Elabora processo impostando dialogbox, stringa con filtro
        /// </summary>
        public const int cmd_EXECUTE_PROCESS_SS = 72;
        /// <summary>
        /// Aggiorna sezioni esterne
        /// </summary>
        public const int cmd_UPDATE_SECTION = 73;
        /// <summary>
        /// Inserisci data da input utente
        /// </summary>
        public const int cmd_GETINPUT_DATE = 74;
        /// <summary>
        /// Inserisci range date da input utente
        /// </summary>
        public const int cmd_GETINPUT_DATE_RANGE = 75;
        /// <summary>
        /// Inserisci un valore numerico da input utente
        /// </summary>
        public const int cmd_GETINPUT_NUMBER = 76;
        /// <summary>
        /// Inserisci un valore stringa da input utente
        /// </summary>
        public const int cmd_GETINPUT_STRING = 77;
        /// <summary>
        /// Visualizza un oggetto ad albero
        /// </summary>
        public const int cmd_SHOW_TREEVIEWOBJECT = 78;
        /// <summary>
        /// Crea un nuovo componente
        /// </summary>
        public const int cmd_CREATE_COMPONENT = 79;
        /// <summary>
        /// Apre finestra editor del modello di identificazione
        /// </summary>
        public const int cmd_INSERT_NEW_EDIMOD = 80;
        /// <summary>
        /// Apre finestra editor della tipologia edilizia
        /// </summary>
        public const int cmd_INSERT_NEW_BUILDMOD = 81;
        /// <summary>
        /// Apre finestra editor della carta di misura
        /// </summary>
        public const int cmd_INSERT_NEW_ACQNET = 82;
        /// <summary>
        /// Apre finestra editor rete fognaria
        /// </summary>
        public const int cmd_INSERT_NEW_FGNNET = 83;
        /// <summary>
        /// Crea un componente archivio da utilizzare
        /// </summary>
        public const int cmd_CREATE_COMPONENT_ARCHIVIO = 84;
        /// <summary>
        /// Estrazione versione programma
        /// </summary>
        public const int cmd_GETAPP_VERSION = 85;
        /// <summary>
        /// Visualizzazione messaggio proveniente da limite
        /// </summary>
        public const int cmd_SHOW_MESSAGE_LIMIT = 86;
        /// <summary>
        /// Finestra di selezione combo da input
        /// </summary>
        public const int cmd_GETINPUT_LIST = 87;
        /// <summary>
        /// Mostra finestra listeditor porta solo edit richiesti come selezionati
        /// </summary>
        public const int cmd_SHOW_LISTEDITOR_SELECTED = 88;
        /// <summary>
        /// Esegue un eseguibile esterno
        /// </summary>
        public const int cmd_SHELL_COMMAND = 89;
        /// <summary>
        /// Incolla formato da clipboard
        /// </summary>
        public const int cmd_PASTEFORMAT_CLIPBOARD = 90;
        /// <summary>
        /// Visualizza i gruppi del tipo oggetto corrente
        /// </summary>
        public const int cmd_GROUPS_MANAGER = 91;
        /// <summary>
        /// Comando inserimento nuovo oggetto di tipo multiline e aggiunta diametro da parametri.
        /// </summary>
        public const int cmd_INSERT_NEWOBJECT_MULTILINE_WIDTH = 92;
        /// <summary>
        /// Comando impostare l'editor coordinate dal componente di partenza.
        /// </summary>
        public const int cmd_SET_EDIT_COORDS = 93;
        /// <summary>
        /// Comando interrogazione componente tramite oggetto remoto.
        /// </summary>
        public const int cmd_QUERY_COMPONENT = 94;
        /// <summary>
        /// ShowInternalTextEditor sends this code with the file to open in filename. cmd2Str prints
        /// it as SHOW_INTERNAL_TEXTEDITOR.
        /// </summary>
        public const int cmd_SHOW_INTERNAL_TEXTEDITOR = 95;
        /// <summary>
        /// Visualizza finestra editor delle coordinate puramente in valori numerici.
        /// </summary>
        public const int cmd_EDIT_COORDS_EDITOR = 96;
        /// <summary>
        /// Visualizza finestra editor di testi.
        /// </summary>
        public const int cmd_TEXT_EDITOR = 97;
        /// <summary>
        /// Visualizza finestra per impostazione colori.
        /// </summary>
        public const int cmd_COLOR_DIALOG = 98;
        /// <summary>
        /// Visualizza finestra editor delle coordinate locali puramente in valori numerici.
        /// </summary>
        public const int cmd_EDIT_LOCAL_COORDS_EDITOR = 99;
        /// <summary>
        /// Codes 100 to 106 have no description block, but each one has a case in cmd2Str. Of this
        /// group, only cmd_ZENLELIX_COMPONENT is not sent by any helper in this class.
        /// </summary>
        public const int cmd_ZENLELIX_COMPONENT = 100;
        /// <summary>
        /// IncludeObjectsEditor sends this code with the candidate keys in list and the owning
        /// object in zenlelixObj. It reads the reply's keys back as the result.
        /// </summary>
        public const int cmd_INCLUDE_OBJECT_EDITOR = 101;
        /// <summary>
        /// SelectObjectEditor sends this code. The reply must carry exactly two entries, a
        /// one-based component index and an object link, before an object is resolved.
        /// </summary>
        public const int cmd_SELECT_OBJECT_EDITOR = 102;
        /// <summary>
        /// EditNewObjectLink sends this code, with the link to the external object in the link
        /// field.
        /// </summary>
        public const int cmd_EDIT_NEWOBJECT_LINK = 103;
        /// <summary>
        /// ShowTreeView sends this code with only a title. No object type is attached, unlike
        /// cmd_SHOW_TREEVIEWOBJECT.
        /// </summary>
        public const int cmd_SHOW_TREEVIEW = 104;
        /// <summary>
        /// ShowAbout sends this code with no payload besides component and sender.
        /// </summary>
        public const int cmd_SHOW_ABOUT = 105;
        /// <summary>
        /// ShowLicense sends this code after the static helper has placed version data in vinfo.
        /// </summary>
        public const int cmd_SHOW_LICENSE = 106;
        /// <summary>
        /// Finestra di lancio comando cad esterno
        /// </summary>
        public const int cmd_EXECUTE_EXTERNAL_CAD = 107;
        /// <summary>
        /// Apre finestra di selezione tra template / default / ultimo aperto
        /// </summary>
        public const int cmd_OPEN_COMPONENT_DEFAULT = 108;
        /// <summary>
        /// Apre finestra di selezione file per apertura
        /// </summary>
        public const int cmd_OPEN_COMPONENT = 109;
        /// <summary>
        /// Finestra di select da lista con link e opzioni.
        /// </summary>
        public const int cmd_SHOW_LISTEDITOR_LINKNAME = 110;
        /// <summary>
        /// Finestra di help di comando
        /// </summary>
        public const int cmd_SHOW_HELP_COMMAND = 111;
        /// <summary>
        /// Finestra wizard oggetti tabellari.
        /// </summary>
        public const int cmd_SHOW_WIZARD = 112;
        /// <summary>
        /// Finestra di cambio dominio di lavoro.
        /// </summary>
        public const int cmd_SET_ACTIVE_DOMAIN = 113;
        /// <summary>
        /// Finestra editor html.
        /// </summary>
        public const int cmd_SHOW_HTMLEDITOR = 114;
        /// <summary>
        /// Richiede elenco layers file dwg.
        /// </summary>
        public const int cmd_GET_LAYERS = 115;
        /// <summary>
        /// Recupera url applicazione.
        /// </summary>
        public const int cmd_GETAPP_URL = 116;
        /// <summary>
        /// Finestra editor calc.
        /// </summary>
        public const int cmd_CALC = 117;
        /// <summary>
        /// Finestra di visualizzazione proprietà del file cad.
        /// </summary>
        public const int cmd_SHOW_CADFILE_PROPERTIES = 118;
        /// <summary>
        /// Finestra di editor delle proprietà della visualizzazione cad.
        /// </summary>
        public const int cmd_SHOW_CAD_PROPERTIES = 119;
        /// <summary>
        /// Elabora comando per creare oggetti da entità multilinea del dxf
        /// </summary>
        public const int cmd_INSERT_NEWOBJECTS_FROM_MULTILINE = 120;
        /// <summary>
        /// Dialogo per richiesta caratteristiche di input.
        /// </summary>
        public const int cmd_GETINPUT_RIFINFO = 121;
        /// <summary>
        /// Recupera l'estensione di un file cad.
        /// </summary>
        public const int cmd_GET_EXTENDS = 122;
        /// <summary>
        /// Elabora comando per creare oggetti da entità puntuali del dxf
        /// </summary>
        public const int cmd_INSERT_NEWPOINTS_FROM_ENTITIES = 123;
        /// <summary>
        /// Comando per attivare il tutor di spiegazione comando
        /// </summary>
        public const int cmd_SHOW_TUTOR = 124;
        /// <summary>
        /// Comando per nascondere il tutor o le lezioni
        /// </summary>
        public const int cmd_HIDE_TUTOR = 125;
        /// <summary>
        /// Comando per l'editor delle espressioni.
        /// </summary>
        public const int cmd_EXPRESSION_EDITOR = 126;
        /// <summary>
        /// Create surface
        /// </summary>
        public const int cmd_CREATE_SURFACE = 127;
        /// <summary>
        /// Extract z from xy surface
        /// </summary>
        public const int cmd_GET_SURFACE_Z = 128;
        /// <summary>
        /// Delete surface
        /// </summary>
        public const int cmd_REMOVE_SURFACE = 129;
        /// <summary>
        /// Surface exists test
        /// </summary>
        public const int cmd_EXISTS_SURFACE = 130;
        /// <summary>
        /// Comando export in excel dei dati dell'entità corrente
        /// </summary>
        public const int cmd_EXPORT_EXCEL = 131;
        /// <summary>
        /// Recupero informazioni applicazione.
        /// </summary>
        public const int cmd_GETAPP_INFO = 132;
        /// <summary>
        /// Calcola volume terreno del contorno dato
        /// </summary>
        public const int cmd_CALC_VOLUME_SURFACE = 133;
        /// <summary>
        /// Elabora comando per creare oggetti da entità unilinee del dxf
        /// </summary>
        public const int cmd_INSERT_NEWPOLYLINES_FROM_ENTITIES = 134;
        /// <summary>
        /// Elabora comando per creare oggetti da entità puntuali di un livello del dxf
        /// </summary>
        public const int cmd_INSERT_NEWPOINTS_FROM_LAYER = 135;
        /// <summary>
        /// Comando impostazione simulazioni attive al caricamento
        /// </summary>
        public const int cmd_SIMUL_ENVIRONMENT = 136;
        /// <summary>
        /// Comando per impostare un refresh suoi plot dopo il redraw
        /// </summary>
        public const int cmd_SIMUL_ENVIRONMENT_REFRESH = 137;
        /// <summary>
        /// LaunchIfcService sends this code with the service name carried in title.
        /// </summary>
        public const int cmd_LAUNCH_IFC_SERVICE = 138;
        /// <summary>
        /// createNewModel picks this code when bSistemaIntegrato is false and picks
        /// cmd_CREATE_NEW_MODEL_INTEGRATED when it is true. In both cases the result is read from
        /// component.newComponent.
        /// </summary>
        public const int cmd_CREATE_NEW_MODEL = 139;
        public const int cmd_CREATE_NEW_MODEL_INTEGRATED = 140;
        /// <summary>
        /// Comando per salvare come default corrente il componente corrente
        /// </summary>
        public const int cmd_SAVE_COMPONENT_AS_DEFAULT = 141;
        /// <summary>
        /// Dialog per la scelta tra modelli default da utilizzare per partire
        /// </summary>
        public const int cmd_SHOW_SELECT_TEMPLATE = 142;
        /// <summary>
        /// Listed in isActionCAD, so a command carrying it is classified as a drawing-driven
        /// insertion. No helper in this class sends it.
        /// </summary>
        public const int cmd_INSERT_NEWOBJECT_CIRCULAR = 143;
        /// <summary>
        /// Comando edit tabella pattern a valori fissi
        /// </summary>
        public const int cmd_TIMEPATTERN_EDITOR = 144;
        /// <summary>
        /// Sent only by the CalculateProcess overload that takes an executeProcess2DelegateRefresh.
        /// That overload also passes an object link and a CAD view, so the process can update the
        /// view while it runs.
        /// </summary>
        public const int cmd_CALCULATE_PROCESS_REFRESH = 145;
        /// <summary>
        /// Comandon lat lon editor
        /// </summary>
        public const int cmd_GETINPUT_LATLON = 146;
        /// <summary>
        /// Comando time series editor
        /// </summary>
        public const int cmd_TIMESERIES_EDITOR = 147;
        /// <summary>
        /// Import excel generico.
        /// </summary>
        public const int cmd_IMPORT_EXCEL = 148;
        /// <summary>
        /// Load a process from a text file and set current SM.
        /// </summary>
        public const int cmd_LOAD_PROCESS = 149;
        /// <summary>
        /// Editor dei dati gis.
        /// </summary>
        public const int cmd_SHOW_GISEDITOR = 150;
        /// <summary>
        /// Import kml generico.
        /// </summary>
        public const int cmd_IMPORT_KML = 151;
        /// <summary>
        /// Export kml del dato corrente
        /// </summary>
        public const int cmd_EXPORT_KML = 152;
        /// <summary>
        /// Editor dei dati Building Information Modeling.
        /// </summary>
        public const int cmd_SHOW_BIMEDITOR = 153;
        /// <summary>
        /// Recupera il click dal layer gis
        /// </summary>
        public const int cmd_GETMAP_POINT = 154;
        /// <summary>
        /// Recupera il boudingbox dal layer gis
        /// </summary>
        public const int cmd_GETMAP_BBOX = 155;
        /// <summary>
        /// Invia comando per la visualizzazione.
        /// </summary>
        public const int cmd_GIS_COMMAND = 156;
        /// <summary>
        /// Compilazione fattura elettronica da entità blocco
        /// </summary>
        public const int cmd_EXPORT_FATTURA = 157;
        /// <summary>
        /// Esecuzione di un comando a menù
        /// </summary>
        public const int cmd_MENU_COMMAND = 158;
        /// <summary>
        /// Esegue dialogbox di update register.
        /// </summary>
        public const int cmd_UPDATE_REGISTER = 159;
        /// <summary>
        /// Comando export ifc file da oggetto IfcContainer.
        /// </summary>
        public const int cmd_EXPORT_IFC = 160;
        /// <summary>
        /// Comando di autenticazione all'uso della libreria.
        /// </summary>
        public const int cmd_CHECK_AUTHENTICATE = 161;
        /// <summary>
        /// Comando di recupero dati esterni per il calcolo automatico delle sezioni.
        /// </summary>
        public const int cmd_DLG_MAKE_SECTIONS = 162;
        /// <summary>
        /// ShowQueryYesNoCancel sends this code. It returns the raw "Query" string from the reply,
        /// and "yes" when no reply arrives.
        /// </summary>
        public const int cmd_SHOW_QUERY_YESNOCANCEL = 163;
        /// <summary>
        /// Chiama lancio epanet
        /// </summary>
        public const int cmd_START_EPANET = 164;
        /// <summary>
        /// Chiama lancio swmm
        /// </summary>
        public const int cmd_START_SWMM = 165;
        /// <summary>
        /// Editor della sezione idraulica.
        /// </summary>
        public const int cmd_SHOW_SEZIDREDITOR = 166;
        /// <summary>
        /// Editor della sezione idraulica standard.
        /// </summary>
        public const int cmd_SEZIDR_EDITOR = 167;
        /// <summary>
        /// Export input file for swmm calculation.
        /// </summary>
        public const int cmd_EXPORT_SWMM = 168;
        /// <summary>
        /// Mostra tutta la messaggistica relativa all'oggetto corrente
        /// </summary>
        public const int cmd_SHOW_MESSAGE_LIST = 169;

        // parametri comando a driver
        /// <summary>
        /// Attiva comando draw line
        /// </summary>
        public const int drawcmd_getline = 0;
        /// <summary>
        /// Attiva comando draw polyline
        /// </summary>
        public const int drawcmd_getpolyline = 1;
        /// <summary>
        /// Attiva comando draw editpolyline
        /// </summary>
        public const int drawcmd_editpolyline = 2;
        /// <summary>
        /// Attiva comando draw trim (tagliare) polyline
        /// </summary>
        public const int drawcmd_trim = 3;
        /// <summary>
        /// Attiva comando draw getpoint
        /// </summary>
        public const int drawcmd_getPointAndAction = 4;
        /// <summary>
        /// Attiva comando draw getprelativepoint
        /// </summary>
        public const int drawcmd_getRelativePointAndAction = 5;
        /// <summary>
        /// Attiva comando draw redraw di un solo oggetto
        /// </summary>
        public const int drawcmd_redraw_singleobj = 6;
        /// <summary>
        /// Attiva comando seleziona una polilinea
        /// </summary>
        public const int drawcmd_selectpolyline = 7;
        /// <summary>
        /// Attiva comando seleziona una polilinea per associarla a uno specifico oggetto e cancellare la rappresentazione originale.
        /// </summary>
        public const int drawcmd_selectPolylineAndDelete = 8;
        /// <summary>
        /// Attiva comando getvectorandaction posizione e direzione.
        /// </summary>
        public const int drawcmd_getVectorAndAction = 9;
        /// <summary>
        /// Attiva comando aggiungi una scritta
        /// </summary>
        public const int drawcmd_addText = 10;
        /// <summary>
        /// Attiva comando seleziona una polilinea collegandola a un oggetto specifico.
        /// </summary>
        public const int drawcmd_selectObjectsLink = 11;
        /// <summary>
        /// Attiva comando inserisci una polilinea
        /// </summary>
        public const int drawcmd_insertpolyline = 12;
        /// <summary>
        /// Attiva comando inserisci un block con punto e direzione.
        /// </summary>
        public const int drawcmd_addBlock = 13;
        /// <summary>
        /// Attiva comando seleziona un oggetto.
        /// </summary>
        public const int drawcmd_selectObject = 14;
        /// <summary>
        /// Attiva comando sposta l'oggetto corrente.
        /// </summary>
        public const int drawcmd_localizeObject = 15;
        /// <summary>
        /// Attiva comando converti selezionati di layer in oggetti.
        /// </summary>
        public const int drawcmd_convert = 16;
        /// <summary>
        /// Attiva comando seleziona una polilinea collegandola a un oggetto specifico indicandone quale.
        /// </summary>
        public const int drawcmd_selectObjectLink = 17;
        /// <summary>
        /// Attiva comando modifica l'immagine dell'oggetto corrente.
        /// </summary>
        public const int drawcmd_scaleImage = 18;
        /// <summary>
        /// Salva il layout del documento
        /// </summary>
        public const int drawcmd_savelayout = 19;
        /// <summary>
        /// Attiva comando inserisci una polilinea come alias.
        /// </summary>
        public const int drawcmd_insertpolyline_alias = 20;
        /// <summary>
        /// Recupera solo un punto
        /// </summary>
        public const int drawcmd_getPoint = 21;
        /// <summary>
        /// Recupera un rettangolo come componente draw
        /// </summary>
        public const int drawcmd_getRectangleAndAction = 22;
        /// <summary>
        /// Attiva comando inserisci linea con delta dall'ultimo punto
        /// </summary>
        public const int drawcmd_addLine = 23;
        /// <summary>
        /// The drawcmd_ values jump from 23 to 34, so 24 to 33 are not defined here. These codes go
        /// into cmd_cad, not cmd, so drawcmd_getPoint (21) and cmd_PASTE_CLIPBOARD (21) never
        /// collide.
        /// </summary>
        public const int drawcmd_selectLine = 34;
        /// <summary>
        /// Attiva comando aggiungi quote
        /// </summary>
        public const int drawcmd_quotaObjects = 35;
        /// <summary>
        /// Attiva comando calc area
        /// </summary>
        public const int drawcmd_calcArea = 36;
        /// <summary>
        /// Attiva comando highilights object
        /// </summary>
        public const int drawcmd_highlightsObject = 37;
        /// <summary>
        /// Recupera un rettangolo come componente draw
        /// </summary>
        public const int drawcmd_getRectangle = 38;

        /// <summary>
        /// Holds one of the cmd_ codes above. The two shorter constructors set it to cmd_NULL and
        /// the five-argument one takes it from the caller. Each instance helper that dispatches a
        /// request writes its own code here before calling switchCommand.
        /// </summary>
        public int cmd;           // comando da eseguire
        /// <summary>
        /// Object type code. Most helpers forward the caller's value unchanged, while
        /// InsertNewObjectPuntual and ShowWizard(obj) derive it from the object's zenlelixType().
        /// </summary>
        public int ot_type;       // tipo da editare
        /// <summary>
        /// It has no initializer and only the five-argument constructor assigns it, so the other
        /// two constructors leave it 0. ShowCalc and ShowDataEdit(component, sender, ot_type) pass
        /// 1 here through EditObject.
        /// </summary>
        public int objID;         // id da editare
        /// <summary>
        /// Row or reference index. ViewObjectProperty, EditNewObject, ShowSendMail and
        /// ShowObjectOptions set it, ShowCADEditor stores the default drawing here, and CheckFlag
        /// stores the numeric flag id; the key-based CheckFlag overload sets it to 0.
        /// </summary>
        public int index;         // indice di riferimento
        /// <summary>
        /// Besides a window caption, it carries the payload of several commands. ShowMessage,
        /// ShowError, ShowMessageLimit and the query dialogs put the message text here,
        /// ViewObjectsProperty and ModifyObjectsProperty put a key, and LaunchIfcService puts the
        /// service name.
        /// </summary>
        public string title;      // titolo finestra
        /// <summary>
        /// EditNewObjectLink and the refresh variant of CalculateProcess set it from their
        /// arguments. calcVolumeSurface fills it from the sender's getLink() when the sender
        /// derives from zenlelixObject.
        /// </summary>
        public string link = "";     // link a ogetto
        /// <summary>
        /// The file-dialog helpers put a dialog filter string here, and the list-editor helpers put
        /// an object filter. The field initializer and the constructors both set it to "".
        /// </summary>
        public string filter = "";   // filtro oggetti
        public string order = "";    // ordine oggetti
        /// <summary>
        /// Only the five-argument ShowListEditor overload that takes a columns string fills this.
        /// </summary>
        public string columns = "";  // colonne da visualizzare
        public string tooltip;    // tooltip di comando
        /// <summary>
        /// Holds a string array that means different things per code: options for ShowDataSheet,
        /// choices for getInputList and SelectType, drawings for ShowCADEditor, warnings for
        /// ShowWarnings, and keys for IncludeObjectsEditor. The constructors set it to null.
        /// </summary>
        public string[] list;     // lista di stringhe se necessario
        public zenlelixObjectMsgLink[] msglist;
        /// <summary>
        /// Reused across many codes: document, model and component files, the resolved help or HTML
        /// location, the tutor string, the web page, the print template, and the executable in
        /// ShellCommand.
        /// </summary>
        public string filename;   // nome file se necessario
        /// <summary>
        /// ShowMedia puts the media address here and OpenFileDialog the starting folder path.
        /// </summary>
        public string url;        // nome url se necessario
        /// <summary>
        /// Receives switchCommand for almost every helper. The clipboard helpers replace it with
        /// their own component argument before dispatching, so those requests go to that component.
        /// </summary>
        public zenlelixComponent component; // componente di riferimento per il comando
        public zenlelixObject zenlelixObj = null; // oggetto di riferimento
        public zenlelixObject zenlelixObjParent = null; // oggetto di riferimento per il padre
        /// <summary>
        /// getPoint, getRectangle, getPolyline, addLine, Redraw and CheckFlag copy sender into this
        /// field. InsertNewObjectPuntual sets it from its own target argument.
        /// </summary>
        public object target;     // forma / form / draw target per il comando
        public object sender;     // oggetto che ha invocato il comando
        /// <summary>
        /// Set only by the ShowListEditor overloads that take an actionDraw argument. It is
        /// separate from cmd_cad, which carries the drawcmd_ codes.
        /// </summary>
        public int actionDraw;    // comando per actiondraw CAD
        /// <summary>
        /// ExecuteProcess with an executeProcessDelegateSI sets "SI" here while keeping
        /// cmd_EXECUTE_PROCESS. This string and the non-null epSI are what tell that call apart
        /// from the plain ep overload, which sends the same code.
        /// </summary>
        public string processType = "";
        /// <summary>
        /// paramS and paramI are filled only by that same SI overload of ExecuteProcess, alongside
        /// epSI.
        /// </summary>
        public string paramS = "";
        public int paramI = 0;
        public bool bRO;          // flag accesso read only interfaccia.
        /// <summary>
        /// Holds a surface name in the surface helpers, the invoice number in exportFattura, and
        /// the window caption in ShowMessage(msgString, title). Every constructor sets it to "".
        /// </summary>
        public string name;       // campo tecnico 
        /// <summary>
        /// parentType and parentID are set only by the four-argument EditNewObject. A fresh command
        /// leaves both at 0.
        /// </summary>
        public int parentType;    // tipo parent oggetto creato
        public int parentID;      // id parent oggetto creato
        /// <summary>
        /// ShowCAD3DEditor writes 1 and ShowCAD2Editor writes 2, while ShowCAD, ShowGIS and ShowBIM
        /// pass the caller's value. The field is never reset, so ShowCADEditor(ot_type, objID) on
        /// an instance that already ran ShowCAD3DEditor still sends 1.
        /// </summary>
        public int drawmode;      // tipo porta grafica contenuto form

        /// <summary>
        /// Every constructor sets this to false and no helper in this class changes it.
        /// </summary>
        public bool bSend2obj;
        /// <summary>
        /// Redraw writes false here explicitly; every other helper leaves the initializer's false.
        /// </summary>
        public bool bRefreshView = false;
        public bool bZoomExtend = false;

        /// <summary>
        /// Takes the drawcmd_ codes, not the cmd_ codes. getPoint, getRectangle, getPolyline,
        /// addLine, Redraw and Localize set it together with cmd_CAD_COMMAND. Localize keeps it set
        /// when it re-sends the same object as cmd_GIS_COMMAND.
        /// </summary>
        public int cmd_cad;           // comando da eseguire su cad
        public object drawobject; // se necessario il comando può passare un oggetto cad al componente
        /// <summary>
        /// Set only by the refresh variant of CalculateProcess, together with
        /// cmd_CALCULATE_PROCESS_REFRESH.
        /// </summary>
        public IEdsCADView cadView; // vista cad per aggiornamento continuo

        /// <summary>
        /// Carries the help key in ShowHelpCommand, the flag key in the string CheckFlag, the
        /// initial text in getInputString, getInputNumber and TextEditor, the current choice in
        /// getInputList, the color string in ColorDialog, and the selection key in
        /// SelectObjectEditor.
        /// </summary>
        public string text = "";           // campo testo comando

        public IEdsView view = null; // porta grafica target per comando

        public string action_app = "";      // comando inviato app
        public bool bDataTreeView = true;   // visualizza dati ad albero.
        /// <summary>
        /// OpenFileDialog reuses this flag to ask for multi-selection. The same flag then decides
        /// whether the helper reads the "filename" entry or joins every reply value.
        /// </summary>
        public bool bMultipleAction = true; // azione multipla
        public bool bListAction = false;    // azione lista selezionata
        public bool bNoObjAction = false;   // azione senza navigazione oggetti.
        public string menu_group = "";      // gruppo di menu a cui appartiene l'azione
        public bool bHideParentCombo = false; // nasconde la visualizzazione del parent.
        /// <summary>
        /// PrintProcess sets this delegate together with the title, the template file name and
        /// printmode.
        /// </summary>
        public zenlelixPrintDocument.printDocDelegate pd = null;   // stampa su documento pdf
        public int printmode = 0;   // modalità stampa oggetto

        /// <summary>
        /// Each ExecuteProcess, CalculateProcess and LoadProcess overload fills exactly one of
        /// these delegate fields and leaves the others untouched. On a fresh command the rest stay
        /// null, but on a reused instance delegates from earlier calls remain set.
        /// </summary>
        public executeProcessDelegate ep = null;     // Eseguire risultato processNexStep
        public executeProcessDelegateI epI = null;   // Eseguire risultato processNexStep con intero
        public executeProcess2DelegateI ep2I = null;   // Eseguire risultato processNexStep con intero
        public executeProcess2DelegateOI ep2OI = null;   // Eseguire risultato processNexStep con intero e object
        public executeProcess2DelegateS ep2S = null;   // Eseguire risultato processNexStep con string
        public executeProcessDelegateS epS = null;   // Eseguire risultato processNexStep con string
        public executeProcessDelegateSS epSS = null;   // Eseguire risultato processNexStep con doppia string
        public executeProcessDelegateIS epIS = null;   // Eseguire risultato processNexStep con int e stringa
        public executeProcessDelegateSI epSI = null;   // Eseguire risultato processNexStep con string e intero
        public executeProcess2DelegateRefresh epRefresh = null;   // Eseguire risultato processNexStep con aggiornamento continuo vista.
        public loadProcessDelegate lp = null;   // Eseguire risultato processLoad
        public object doc;

        // parametri generici comando
        public int mode = 0;
        /// <summary>
        /// setSimulation encodes its three flags here as a value from 0 to 4; the mapping is traced
        /// in that method.
        /// </summary>
        public int action = 0;
        /// <summary>
        /// Integer mode for ExecuteProcess with an executeProcessDelegateI, for
        /// cmd_EXECUTE_PROCESS_IS, and for the integer CalculateProcess overloads.
        /// </summary>
        public int param1 = 0;
        public int param2 = 0;
        /// <summary>
        /// String payload whose meaning depends on cmd. It holds a file name for EXECUTE_PROCESS_S,
        /// "filename;filter" for EXECUTE_PROCESS_SS, the command line in ShellCommand, coefficient
        /// text for the pattern and time-series editors, and free parameters for CalculateProcess.
        /// </summary>
        public string param3 = null;

        public int icon = 0;
        /// <summary>
        /// EditObject and the static ShowTutor are the only helpers here that set this. Everything
        /// else sends the initializer's false.
        /// </summary>
        public bool bModal = false;

        // parametri di visualizzazione layout campi interfaccia
        public bool bCADView = false;
        /// <summary>
        /// bCADView, bGISView, bDataEditView and bDataListView are not written by any helper in
        /// this class. They keep their false defaults unless a caller sets them before dispatching.
        /// </summary>
        public bool bGISView = false;
        public bool bDataEditView = false;
        public bool bDataListView = false;
        /// <summary>
        /// EditLocalCoordsEditor sets this from its bCoords2D argument.
        /// </summary>
        public bool bCoords2D = false;
        public double scala = 1;
        public double scala2 = 1;

        // parametri di visualizzazione in disabled mode
        public bool bDisabledMode = false;
        public string propertyName = "";
        public string propertyValue = "";
        /// <summary>
        /// Redraw copies its bSelected argument here. No other helper writes this flag.
        /// </summary>
        public bool bSelectedObject = false;

        /// <summary>
        /// When the int SelectByListEditor returns a value other than 0 or -1, the static overload
        /// reads the selected object from this component instead of the main one.
        /// </summary>
        public zenlelixComponent cmpArchivio = null; // edit o ricerca oggetto su componente esterno

        public uSdM_L udml = null;  //  unità di misura per editcoordseditor di input
        public uSdM_L udml2 = null; //  unità di misura per editcoordseditor di output

        /// <summary>
        /// ShowDataSheet puts the table to display here.
        /// </summary>
        public DataTable dataTable = null;

        // parametri comando getInput
        public string range = "";   // usato per stabilire maxlength input utente, altri parametri...

        // parametri comando SHOW_CHARTEDITOR
        public int ot_type2;        // tipo oggetto per trend
        public bool bIsElementoInterno = false;

        // parametri di esecuzione comando getPoint
        public point2D pt = null;
        /// <summary>
        /// getSurfaceZ builds this from its x and y arguments using the two-argument point3D
        /// constructor.
        /// </summary>
        public point3D pt3D = null;

        // parametri di ingombro se necessario.
        public double width = 0;
        /// <summary>
        /// getInputString, getInputList and getInputNumber pass a width here, and the four-argument
        /// getInputString passes 0. No helper in this class writes height.
        /// </summary>
        public double height = 0;

        // parametri array di punti
        public point3D[] points = null;

        // parametri informazioni applicazione
        public zenlelixVersionInfo vinfo = null;

        // richiesta creazione nuovo oggetto guidata
        public zenlelixObject.zenlelixNewObjectRequest req = null;

        /// <summary>
        /// Only DlgMakeSections fills this outgoing dictionary. Replies never come back through
        /// this field; they arrive as the return value of switchCommand.
        /// </summary>
        public Dictionary<string, string> parameters = null; // parametri funzione

        /// <summary>
        /// ShellCommand and the instance ShowDocumentEditor set this flag from their bWait
        /// arguments.
        /// </summary>
        public bool bWait = false;

        public bool bShowChildreen = true;

        /// <summary>
        /// Set only by the int SelectByListEditor from its bForceNew argument.
        /// </summary>
        public bool bForceNew = false;  // force new object

        /// <summary>
        /// menuCommand stores the menu to run here together with cmd_MENU_COMMAND.
        /// </summary>
        public zenlelixMenu menu = null;     // menu di comando

        /// <summary>
        /// Parameterless form that leaves component null. Helpers that call component.switchCommand
        /// directly need component assigned first; switchCommand(), ShowError,
        /// ShowMessage(msgString) and ShowCoordsEditor skip dispatch when it is null.
        /// </summary>
        public zenlelixActionCommand()
        {
            cmd = cmd_NULL;
            ot_type = 0;
            index = 0;
            title = "";
            zenlelixObj = null;
            filename = "";
            component = null;
            target = null;
            list = null;
            sender = null;

            actionDraw = 0;
            bRO = false;
            name = "";
            bSend2obj = false;

            cmd_cad = 0;

            text = "";

            menu_group = "";
        }
        /// <summary>
        /// Used by nearly every static helper. It binds the receiving component and the sender,
        /// leaves cmd at cmd_NULL for the caller to set, and leaves objID at 0.
        /// </summary>
        public zenlelixActionCommand(zenlelixComponent component, object sender)
        {
            cmd = cmd_NULL;
            ot_type = 0;
            index = 0;
            title = "";
            filename = "";
            list = null;
            this.sender = sender;
            this.component = component;
            filter = "";
            zenlelixObj = null;

            actionDraw = 0;
            bRO = false;
            name = "";
            bSend2obj = false;

            cmd_cad = 0;

            text = "";
            menu_group = "";
        }
        /// <summary>
        /// Same as the two-argument form but also takes the code, type and ID, so the caller can
        /// send the request right away with switchCommand().
        /// </summary>
        public zenlelixActionCommand(zenlelixComponent component, object sender,int cmd, int ot_type, int objID)
        {
            this.cmd = cmd;
            this.ot_type = ot_type;
            this.objID = objID;
            index = 0;
            title = "";
            filename = "";
            list = null;
            this.sender = sender;
            this.component = component;
            filter = "";
            zenlelixObj = null;

            actionDraw = 0;
            bRO = false;
            name = "";
            bSend2obj = false;

            cmd_cad = 0;

            text = "";
            menu_group = "";
        }

        /// <summary>
        /// Returns true only for the codes listed. These are the CAD view, layer, extent and
        /// surface codes, plus the object-insertion codes that draw through the CAD view. For
        /// example, cmd 5 (SHOW_CADEDITOR) and cmd 128 (GET_SURFACE_Z) give true, and cmd 6
        /// (EDIT_OBJECT) gives false.
        /// </summary>
        public bool isActionCAD()
        {
            // comando di visualizzazione cad
            if (cmd == cmd_SHOW_CADEDITOR
                || cmd == cmd_CAD_COMMAND
                || cmd == cmd_EXECUTE_EXTERNAL_CAD
                || cmd == cmd_SELECT_DRAWOBJECT
                || cmd == cmd_INSERT_NEWSECTION
                || cmd == cmd_UPDATE_SECTION
                || cmd == cmd_GET_LAYERS
                || cmd == cmd_GET_EXTENDS
                || cmd == cmd_CREATE_SURFACE
                || cmd == cmd_EXISTS_SURFACE
                || cmd == cmd_GET_SURFACE_Z
                || cmd == cmd_REMOVE_SURFACE
                || cmd == cmd_CALC_VOLUME_SURFACE

                // comando di driver per visualizzazione cad
                || cmd == cmd_INSERT_NEWOBJECT_PUNTUAL
                || cmd == cmd_INSERT_NEWOBJECT_BLOCK
                || cmd == cmd_INSERT_NEWOBJECT_LINEAR
                || cmd == cmd_INSERT_NEWOBJECT_MULTILINE_WIDTH
                || cmd == cmd_INSERT_NEWOBJECT_MULTILINE
                || cmd == cmd_INSERT_NEWOBJECTS_FROM_MULTILINE
                || cmd == cmd_INSERT_NEWPOINTS_FROM_ENTITIES
                || cmd == cmd_INSERT_NEWPOINTS_FROM_LAYER
                || cmd == cmd_INSERT_NEWPOLYLINES_FROM_ENTITIES
                || cmd == cmd_INSERT_NEWOBJECT_RECTANGLE
                || cmd == cmd_INSERT_NEWOBJECT_CIRCULAR
                || cmd == cmd_INSERT_NEWOBJECT_BY2LINES
                || cmd == cmd_INSERT_NEWOBJECT_AREA
                
                )
                return true;
            else
                return false;
        }
        /// <summary>
        /// Five codes qualify. cmd_INSERT_NEWOBJECT_PUNTUAL is also listed in isActionCAD, so a
        /// caller testing both gets true from each for that one code.
        /// </summary>
        public bool isActionGIS()
        {
            // comando di driver per visualizzazione gis
            if (cmd == cmd_SHOW_GISEDITOR
                    || cmd == cmd_INSERT_NEWOBJECT_PUNTUAL
                    || cmd == cmd_GETMAP_POINT
                    || cmd ==cmd_GETMAP_BBOX
                    || cmd == cmd_GIS_COMMAND
                    )
                return true;
            else
                return false;
        }
        /// <summary>
        /// Only cmd_SHOW_BIMEDITOR (153) gives true.
        /// </summary>
        public bool isActionBIM()
        {
            // comando di driver per visualizzazione bim
            if (cmd == cmd_SHOW_BIMEDITOR
                    )
                return true;
            else
                return false;
        }
        /// <summary>
        /// True for the file-exchange codes: Excel import and export, KML import and export, and
        /// the invoice, IFC and SWMM exports. Each of these is sent by a static helper in this
        /// class with at most ot_type or mode attached.
        /// </summary>
        public bool isActionBridge()
        {
            // comandi con visualizzazione bridge
            if (cmd == cmd_IMPORT_EXCEL
                    || cmd == cmd_EXPORT_EXCEL
                    || cmd == cmd_IMPORT_KML
                    || cmd == cmd_EXPORT_KML
                    || cmd == cmd_EXPORT_FATTURA
                    || cmd == cmd_EXPORT_IFC
                    || cmd == cmd_EXPORT_SWMM
                    )
                return true;
            else
                return false;
        }
        /// <summary>
        /// Starts from the decimal code and replaces it with a name only when a case matches. Each
        /// code from 1 to 138 has a case. cmd_NULL and codes from 139 up fall through, so a fresh
        /// command gives "0" and cmd_SHOW_MESSAGE_LIST gives "169".
        /// </summary>
        public string cmd2Str()
        {
            // This default covers codes with no case below, so the method never returns null or an
            // empty string.
            string log = cmd.ToString();

            switch (cmd)
            {
                case cmd_SHOW_LISTEDITOR: log = "SHOW_LISTEDITOR"; break;
                case cmd_VIEW_OBJECTPROPERTY: log = "VIEW_OBJECTPROPERTY"; break;
                case cmd_SHOW_DOCUMENTEDITOR: log = "SHOW_DOCUMENTEDITOR"; break;
                case cmd_UPDATE_LISTEDITOR: log = "UPDATE_LISTEDITOR"; break;
                case cmd_SHOW_CADEDITOR: log = "SHOW_CADEDITOR"; break;
                case cmd_EDIT_OBJECT: log = "EDIT_OBJECT"; break;
                case cmd_EDIT_NEWOBJECT: log = "EDIT_NEWOBJECT"; break;
                case cmd_INSERT_NEWOBJECT_PUNTUAL: log = "NSERT_NEWOBJECT_PUNTUAL"; break;
                case cmd_INSERT_NEWOBJECT_LINEAR: log = "INSERT_NEWOBJECT_LINEAR"; break;
                case cmd_INSERT_NEWOBJECT_AREAL: log = "INSERT_NEWOBJECT_AREAL"; break;
                case cmd_SHOW_HELP: log = "SHOW_HELP"; break;
                case cmd_SHOW_CHARTEDITOR: log = "SHOW_CHARTEDITOR"; break;
                case cmd_SHOW_FORM: log = "SHOW_FORM"; break;
                case cmd_INSERT_NEWOBJECT_BLOCK: log = "INSERT_NEWOBJECT_BLOCK"; break;
                case cmd_VIEW_OBJECTSPROPERTY: log = "VIEW_OBJECTSPROPERTY"; break;
                case cmd_INSERT_NEWOBJECT_MULTILINE: log = "INSERT_NEWOBJECT_MULTILINE"; break;
                case cmd_CAD_COMMAND: log = "CAD_COMMAND"; break;
                case cmd_SHOW_WARNINGS: log = "SHOW_WARNINGS"; break;
                case cmd_CLEAR_CLIPBOARD: log = "CLEAR_CLIPBOARD"; break;
                case cmd_COPY_CLIPBOARD: log = "COPY_CLIPBOARD"; break;
                case cmd_PASTE_CLIPBOARD: log = "PASTE_CLIPBOARD"; break;
                case cmd_INSERT_NEWOBJECT_BY2LINES: log = "INSERT_NEWOBJECT_BY2LINES"; break;
                case cmd_INSERT_NEWOBJECT_RECTANGLE: log = "INSERT_NEWOBJECT_RECTANGLE"; break;
                case cmd_INSERT_NEWOBJECT_AREA: log = "INSERT_NEWOBJECT_AREA"; break;
                case cmd_SHOW_ERROR: log = "SHOW_ERROR"; break;
                case cmd_SHOW_COORDSEDITOR: log = "SHOW_COORDSEDITOR"; break;
                case cmd_PRINT_OBJECT: log = "PRINT_OBJECT"; break;
                case cmd_PRINT_OBJECTLIST: log = "PRINT_OBJECTLIST"; break;
                case cmd_SHOW_MESSAGE: log = "SHOW_MESSAGE"; break;
                case cmd_SHOW_PARAMETERSEDITOR: log = "SHOW_PARAMETERSEDITOR"; break;
                case cmd_EDIT_TIPOLOGIA: log = "EDIT_TIPOLOGIA"; break;
                case cmd_EXECUTE_PROCESS: log = "EXECUTE_PROCESS"; break;
                case cmd_DOEVENTS: log = "DOEVENTS"; break;
                case cmd_PRINT_PROCESS: log = "PRINT_PROCESS"; break;
                case cmd_MODIFY_OBJECTSPROPERTY: log = "MODIFY_OBJECTSPROPERTY"; break;
                case cmd_EDIT_DEFAULTOBJECT: log = "EDIT_DEFAULTOBJECT"; break;
                case cmd_SELECT_DRAWOBJECT: log = "SELECT_DRAWOBJECT"; break;
                case cmd_INSERT_NEWSECTION: log = "INSERT_NEWSECTION"; break;
                case cmd_VIEW_ELEMENTSGROUP: log = "VIEW_ELEMENTSGROUP"; break;
                case cmd_INSERT_NEWOBJECT_LINEAR_ALIGN: log = "INSERT_NEWOBJECT_LINEAR_ALIGN"; break;
                case cmd_SHOW_IMAGE: log = "SHOW_IMAGE"; break;
                case cmd_COPY_CHILDREEN: log = "COPY_CHILDREEN"; break;
                case cmd_SHOW_SHAPEEDITOR: log = "SHOW_SHAPEEDITOR"; break;
                case cmd_EXECUTE_PROCESS_I: log = "EXECUTE_PROCESS_I"; break;
                case cmd_EXECUTE_PROCESS_S: log = "EXECUTE_PROCESS_S"; break;
                case cmd_SELECTBY_LISTEDITOR: log = "SELECTBY_LISTEDITOR"; break;
                case cmd_INSERT_NEWOBJECT: log = "INSERT_NEWOBJECT"; break;
                case cmd_SHOW_WEBPAGE: log = "SHOW_WEBPAGE"; break;
                case cmd_EXECUTE_PROCESS_IS: log = "EXECUTE_PROCESS_IS"; break;
                case cmd_SHOW_SENDMAIL: log = "SHOW_SENDMAIL"; break;
                case cmd_SHOW_OBJECTOPTIONS: log = "SHOW_OBJECTOPTIONS"; break;
                case cmd_SHOW_SVGEDITOR: log = "SHOW_SVGEDITOR"; break;
                case cmd_SHOW_QUERY_YESNO: log = "SHOW_QUERY_YESNO"; break;
                case cmd_SHOW_LISTEDITOR_LINK: log = "SHOW_LISTEDITOR_LINK"; break;
                case cmd_SHOW_DATASHEET: log = "SHOW_DATASHEET"; break;
                case cmd_SELECT_TYPE: log = "SELECT_TYPE"; break;
                case cmd_SHOW_MODELEDITOR: log = "SHOW_MODELEDITOR"; break;
                case cmd_EDIT_OBJECT_LINK: log = "EDIT_OBJECT_LINK"; break;
                case cmd_EDIT_OBJECT_CUSTOMLINK: log = "EDIT_OBJECT_CUSTOMLINK"; break;
                case cmd_CHECKFLAG: log = "CHECKFLAG"; break;
                case cmd_SHOW_SUBTIPOLOGIE: log = "SHOW_SUBTIPOLOGIE"; break;
                case cmd_SHOW_DATAEXPLORER: log = "SHOW_DATAEXPLORER"; break;
                case cmd_SHOW_OPENDIALOG: log = "SHOW_OPENDIALOG"; break;
                case cmd_SHOW_SAVEDIALOG: log = "SHOW_SAVEDIALOG"; break;
                case cmd_SHOW_MEDIA: log = "SHOW_MEDIA"; break;
                case cmd_SET_DEFAULTOBJECTPROPERTY: log = "SET_DEFAULTOBJECTPROPERTY"; break;
                case cmd_SHOW_LINKLIST: log = "SHOW_LINKLIST"; break;
                case cmd_CALCULATE_PROCESS: log = "CALCULATE_PROCESS"; break;
                case cmd_SIMULPLAYER: log = "SIMULPLAYER"; break;
                case cmd_SIMULGRAPH: log = "SIMULGRAPH"; break;
                case cmd_INSERT_NEWALIAS: log = "INSERT_NEWALIAS"; break;
                case cmd_EXECUTE_PROCESS_SS: log = "EXECUTE_PROCESS_SS"; break;
                case cmd_UPDATE_SECTION: log = "UPDATE_SECTION"; break;
                case cmd_GETINPUT_DATE: log = "GETINPUT_DATE"; break;
                case cmd_GETINPUT_DATE_RANGE: log = "GETINPUT_DATE_RANGE"; break;
                case cmd_GETINPUT_NUMBER: log = "GETINPUT_NUMBER"; break;
                case cmd_GETINPUT_STRING: log = "GETINPUT_STRING"; break;
                case cmd_SHOW_TREEVIEWOBJECT: log = "SHOW_TREEVIEWOBJECT"; break;
                case cmd_CREATE_COMPONENT: log = "CREATE_COMPONENT"; break;
                case cmd_INSERT_NEW_EDIMOD: log = "INSERT_NEW_EDIMOD"; break;
                case cmd_INSERT_NEW_BUILDMOD: log = "INSERT_NEW_BUILDMOD"; break;
                case cmd_INSERT_NEW_ACQNET: log = "INSERT_NEW_ACQNET"; break;
                case cmd_INSERT_NEW_FGNNET: log = "INSERT_NEW_FGNNET"; break;
                case cmd_CREATE_COMPONENT_ARCHIVIO: log = "CREATE_COMPONENT_ARCHIVIO"; break;
                case cmd_GETAPP_VERSION: log = "GETAPP_VERSION"; break;
                case cmd_SHOW_MESSAGE_LIMIT: log = "SHOW_MESSAGE_LIMIT"; break;
                case cmd_GETINPUT_LIST: log = "GETINPUT_LIST"; break;
                case cmd_SHOW_LISTEDITOR_SELECTED: log = "SHOW_LISTEDITOR_SELECTED"; break;
                case cmd_SHELL_COMMAND: log = "SHELL_COMMAND"; break;
                case cmd_PASTEFORMAT_CLIPBOARD: log = "PASTEFORMAT_CLIPBOARD"; break;
                case cmd_GROUPS_MANAGER: log = "GROUPS_MANAGER"; break;
                case cmd_INSERT_NEWOBJECT_MULTILINE_WIDTH: log = "INSERT_NEWOBJECT_MULTILINE_WIDTH"; break;
                case cmd_SET_EDIT_COORDS: log = "SET_EDIT_COORDS"; break;
                case cmd_QUERY_COMPONENT: log = "QUERY_COMPONENT"; break;
                case cmd_SHOW_INTERNAL_TEXTEDITOR: log = "SHOW_INTERNAL_TEXTEDITOR"; break;
                case cmd_EDIT_COORDS_EDITOR: log = "EDIT_COORDS_EDITOR"; break;
                case cmd_TEXT_EDITOR: log = "TEXT_EDITOR"; break;
                case cmd_COLOR_DIALOG: log = "COLOR_DIALOG"; break;
                case cmd_EDIT_LOCAL_COORDS_EDITOR: log = "EDIT_LOCAL_COORDS_EDITOR"; break;
                case cmd_ZENLELIX_COMPONENT: log = "ZENLELIX_COMPONENT"; break;
                case cmd_INCLUDE_OBJECT_EDITOR: log = "INCLUDE_OBJECT_EDITOR"; break;
                case cmd_SELECT_OBJECT_EDITOR: log = "SELECT_OBJECT_EDITOR"; break;
                case cmd_EDIT_NEWOBJECT_LINK: log = "EDIT_NEWOBJECT_LINK"; break;
                case cmd_SHOW_TREEVIEW: log = "SHOW_TREEVIEW"; break;
                case cmd_SHOW_ABOUT: log = "SHOW_ABOUT"; break;
                case cmd_SHOW_LICENSE: log = "SHOW_LICENSE"; break;
                case cmd_EXECUTE_EXTERNAL_CAD: log = "EXECUTE_EXTERNAL_CAD"; break;
                case cmd_OPEN_COMPONENT_DEFAULT: log = "OPEN_COMPONENT_DEFAULT"; break;
                case cmd_OPEN_COMPONENT: log = "OPEN_COMPONENT"; break;
                case cmd_SHOW_LISTEDITOR_LINKNAME: log = "SHOW_LISTEDITOR_LINKNAME"; break;
                case cmd_SHOW_HELP_COMMAND: log = "SHOW_HELP_COMMAND"; break;
                case cmd_SHOW_WIZARD: log = "SHOW_WIZARD"; break;
                case cmd_SET_ACTIVE_DOMAIN: log = "SET_ACTIVE_DOMAIN"; break;
                case cmd_SHOW_HTMLEDITOR: log = "SHOW_HTMLEDITOR"; break;
                case cmd_GET_LAYERS: log = "GET_LAYERS"; break;
                case cmd_GETAPP_URL: log = "GETAPP_URL"; break;
                case cmd_CALC: log = "CALC"; break;
                case cmd_SHOW_CADFILE_PROPERTIES: log = "SHOW_CADFILE_PROPERTIES"; break;
                case cmd_SHOW_CAD_PROPERTIES: log = "SHOW_CAD_PROPERTIES"; break;
                case cmd_INSERT_NEWOBJECTS_FROM_MULTILINE: log = "INSERT_NEWOBJECTS_FROM_MULTILINE"; break;
                case cmd_GETINPUT_RIFINFO: log = "GETINPUT_RIFINFO"; break;
                case cmd_GET_EXTENDS: log = "GET_EXTENDS"; break;
                case cmd_INSERT_NEWPOINTS_FROM_ENTITIES: log = "INSERT_NEWPOINTS_FROM_ENTITIES"; break;
                case cmd_SHOW_TUTOR: log = "SHOW_TUTOR"; break;
                case cmd_HIDE_TUTOR: log = "HIDE_TUTOR"; break;
                case cmd_EXPRESSION_EDITOR: log = "EXPRESSION_EDITOR"; break;
                case cmd_CREATE_SURFACE: log = "CREATE_SURFACE"; break;
                case cmd_GET_SURFACE_Z: log = "GET_SURFACE_Z"; break;
                case cmd_REMOVE_SURFACE: log = "REMOVE_SURFACE"; break;
                case cmd_EXISTS_SURFACE: log = "EXISTS_SURFACE"; break;
                case cmd_EXPORT_EXCEL: log = "EXPORT_EXCEL"; break;
                case cmd_GETAPP_INFO: log = "GETAPP_INFO"; break;
                case cmd_CALC_VOLUME_SURFACE: log = "CALC_VOLUME_SURFACE"; break;
                case cmd_INSERT_NEWPOLYLINES_FROM_ENTITIES: log = "INSERT_NEWPOLYLINES_FROM_ENTITIES"; break;
                case cmd_INSERT_NEWPOINTS_FROM_LAYER: log = "INSERT_NEWPOINTS_FROM_LAYER"; break;
                case cmd_SIMUL_ENVIRONMENT: log = "SIMUL_ENVIRONMENT"; break;
                case cmd_SIMUL_ENVIRONMENT_REFRESH: log = "SIMUL_ENVIRONMENT_REFRESH"; break;
                case cmd_LAUNCH_IFC_SERVICE: log = "LAUNCH_IFC_SERVICE"; break;
            }
            return log;
        }
        /// <summary>
        /// Appends the sender through string concatenation, which calls its ToString; a null sender
        /// adds nothing after "sender=". For example, an EDIT_OBJECT command gives "EDIT_OBJECT
        /// sender=" followed by the sender's text.
        /// </summary>
        public string ToLog()
        {
            string log = cmd2Str();

            // sender
            log = log + " sender=" + sender;

            return log;
        }
        /// <summary>
        /// Packs three booleans into one integer in cmd.action, because the command carries no
        /// dedicated flags for them. The host receives only the code and that number, and the reply
        /// is ignored.
        /// </summary>
        public static void setSimulation(zenlelixComponent component, object sender, bool bActive, bool bPlayer, bool bStatus)
        {
            // attivo o disattivo simulazione
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = zenlelixActionCommand.cmd_SIMUL_ENVIRONMENT;
            // 0 is the value left when bActive is false; the player and status flags are then
            // ignored.
            cmd.action = 0;
            if (bActive)
            {
                // With bActive true the value starts at 1, which stays when neither bPlayer nor
                // bStatus is set. Player only gives 2, status only gives 3, and both give 4.
                // Example: bActive=true, bPlayer=false, bStatus=true fails the first test, matches
                // the second, and sends 3.
                cmd.action = 1;
                if (bPlayer && !bStatus) cmd.action = 2;
                else if (!bPlayer & bStatus) cmd.action = 3;
                else if (bPlayer & bStatus) cmd.action = 4;
            }
            component.switchCommand(cmd);
        }
        /// <summary>
        /// Sends only the refresh code, with no payload besides component and sender.
        /// </summary>
        public static void setSimulationRefresh(zenlelixComponent component, object sender)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = zenlelixActionCommand.cmd_SIMUL_ENVIRONMENT_REFRESH;
            component.switchCommand(cmd);
        }
        /// <summary>
        /// Sends cmd_SHOW_MESSAGE_LIST. It sets no object field, so the host relies on its own
        /// notion of the current object.
        /// </summary>
        public static void ShowMessageList(zenlelixComponent component, object sender)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = zenlelixActionCommand.cmd_SHOW_MESSAGE_LIST;
            component.switchCommand(cmd);
        }
        /// <summary>
        /// All five inputs travel as strings under the fixed keys fromProg, toProg, step, width and
        /// points. The host's reply dictionary is returned as is, so callers must handle a null
        /// result if switchCommand returns null.
        /// </summary>
        public static Dictionary<string, string> DlgMakeSections(zenlelixComponent component, object sender, string fromProg, string toProg, string step, string width, string points)
        {
            // comando per il calcolo delle sezioni in automatico.
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            // A new dictionary is made for each call, so the five Add calls with distinct keys
            // cannot hit a duplicate.
            cmd.parameters = new Dictionary<string, string>();
            cmd.parameters.Add("fromProg", fromProg);
            cmd.parameters.Add("toProg", toProg);
            cmd.parameters.Add("step", step);
            cmd.parameters.Add("width", width);
            cmd.parameters.Add("points", points);
            cmd.cmd = zenlelixActionCommand.cmd_DLG_MAKE_SECTIONS;
            Dictionary<string, string> rif = component.switchCommand(cmd);
            return rif;
        }
        /// <summary>
        /// The invoice number travels in name, and no object type or ID is attached.
        /// </summary>
        public static void exportFattura(zenlelixComponent component, object sender, string numero)
        {
            // export del documento di fatturazione
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);

            cmd.cmd = zenlelixActionCommand.cmd_EXPORT_FATTURA;
            cmd.name = numero;
            component.switchCommand(cmd);
        }
        /// <summary>
        /// Only the object type goes with the code; the export format and destination are left to
        /// the host.
        /// </summary>
        public static void exportExcel(zenlelixComponent component, object sender, int ot_type)
        {
            // format export excel
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);

            cmd.cmd = zenlelixActionCommand.cmd_EXPORT_EXCEL;
            cmd.ot_type = ot_type;
            component.switchCommand(cmd);
        }
        /// <summary>
        /// Same pattern as exportExcel, with cmd_EXPORT_IFC and the object type as the only
        /// payload.
        /// </summary>
        public static void exportIfc(zenlelixComponent component, object sender, int ot_type)
        {
            // export file ifc.
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);

            cmd.cmd = zenlelixActionCommand.cmd_EXPORT_IFC;
            cmd.ot_type = ot_type;
            component.switchCommand(cmd);
        }
        /// <summary>
        /// Mirrors exportExcel in the opposite direction: code cmd_IMPORT_EXCEL plus the target
        /// object type.
        /// </summary>
        public static void importExcel(zenlelixComponent component, object sender, int ot_type)
        {
            // format import excel
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);

            cmd.cmd = zenlelixActionCommand.cmd_IMPORT_EXCEL;
            cmd.ot_type = ot_type;
            component.switchCommand(cmd);
        }
        /// <summary>
        /// Sends cmd_IMPORT_KML with the target object type and ignores the reply.
        /// </summary>
        public static void importKml(zenlelixComponent component, object sender, int ot_type)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);

            cmd.cmd = zenlelixActionCommand.cmd_IMPORT_KML;
            cmd.ot_type = ot_type;
            component.switchCommand(cmd);
        }
        /// <summary>
        /// Unlike the Excel and IFC helpers, this one also forwards a caller-chosen mode in
        /// cmd.mode.
        /// </summary>
        public static void exportKml(zenlelixComponent component, object sender, int ot_type, int mode)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);

            cmd.cmd = zenlelixActionCommand.cmd_EXPORT_KML;
            cmd.ot_type = ot_type;
            cmd.mode = mode;
            component.switchCommand(cmd);
        }
        /// <summary>
        /// Sends only the code; no object type is attached.
        /// </summary>
        public static void exportSwmm(zenlelixComponent component, object sender)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);

            cmd.cmd = zenlelixActionCommand.cmd_EXPORT_SWMM;
            component.switchCommand(cmd);
        }
        /// <summary>
        /// The menu object goes in cmd.menu so the host can run its entry; the reply is ignored.
        /// </summary>
        public static void menuCommand(zenlelixComponent component, object sender, zenlelixMenu menu)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);

            cmd.cmd = zenlelixActionCommand.cmd_MENU_COMMAND;
            cmd.menu = menu;
            component.switchCommand(cmd);
        }
        /// <summary>
        /// Returns true only when the reply carries "OK" with the exact value "SI". A null or empty
        /// reply keeps the "NO" default and returns false.
        /// </summary>
        public static bool createSurface(zenlelixComponent component, object sender, string name, point3D[] points)
        {
            string rif = "NO";

            // command creazione superfice xy con quote z
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = zenlelixActionCommand.cmd_CREATE_SURFACE;
            cmd.name = name;
            cmd.points = points;
            Dictionary<string, string> parameters = component.switchCommand(cmd);
            // The Count test skips TryGetValue on an empty reply, so rif stays "NO" there.
            if (!Object.Equals(parameters, null) && parameters.Count > 0)
            {
                parameters.TryGetValue("OK", out rif);
            }

            // restituisco il risultato come ottenuto
            if (rif.Equals("SI")) return true; else return false;
        }
        public static Dictionary<string, string> calcVolumeSurface(zenlelixComponent component, object sender, string name, point3D[] points)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = zenlelixActionCommand.cmd_CALC_VOLUME_SURFACE;
            cmd.name = name;
            cmd.points = points;
            // IsSubclassOf is strict: a sender whose runtime type is exactly zenlelixObject does
            // not set link, and only derived types do. A null sender throws here.
            if (sender.GetType().IsSubclassOf(typeof(zenlelixObject)))
                cmd.link = (sender as zenlelixObject).getLink();

            // restituisco il risultato come ottenuto
            return component.switchCommand(cmd);
        }
        public static double getSurfaceZ(zenlelixComponent component, object sender, string name, double x, double y)
        {
            string rif = "";

            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = zenlelixActionCommand.cmd_GET_SURFACE_Z;
            cmd.name = name;
            cmd.pt3D = new point3D(x, y);
            Dictionary<string, string> parameters = component.switchCommand(cmd);
            if (!Object.Equals(parameters, null) && parameters.Count > 0)
            {
                parameters.TryGetValue("z", out rif);
                if (rif.Equals("IsNaN")) return double.NaN;
            }
            return Convert.ToDouble(rif);
        }
        /// <summary>
        /// Same reply convention as createSurface, but the key is "Exists": only "SI" gives true,
        /// and no reply gives false.
        /// </summary>
        public static bool existsSurface(zenlelixComponent component, object sender, string name)
        {
            string rif = "NO";

            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = zenlelixActionCommand.cmd_EXISTS_SURFACE;
            cmd.name = name;
            Dictionary<string, string> parameters = component.switchCommand(cmd);
            if (!Object.Equals(parameters, null) && parameters.Count > 0)
            {
                parameters.TryGetValue("Exists", out rif);
            }

            // restituisco il risultato come ottenuto
            if (rif.Equals("SI")) return true; else return false;
        }
        /// <summary>
        /// Sends the surface name and ignores the reply, so the caller gets no sign of whether a
        /// surface with that name existed.
        /// </summary>
        public static void removeSurfaceZ(zenlelixComponent component, object sender, string name)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = zenlelixActionCommand.cmd_REMOVE_SURFACE;
            cmd.name = name;
            component.switchCommand(cmd);
        }
        /// <summary>
        /// Sends one object twice, first to the CAD view and then to the GIS view, so both views
        /// localize the same object. bZoom only picks cmd.mode, which is 1 when zoom to extents is
        /// wanted and 0 otherwise.
        /// </summary>
        public static void Localize(zenlelixComponent component, object sender, int ot_type, int ID, bool bZoom)
        {
            // visualizzazione a video di un oggetto gis o cad.
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);

            cmd.cmd = zenlelixActionCommand.cmd_CAD_COMMAND;
            cmd.cmd_cad = zenlelixActionCommand.drawcmd_localizeObject;
            cmd.ot_type = ot_type;
            cmd.objID = ID;
            if (!bZoom) cmd.mode = 0;
            else cmd.mode = 1; // zoomExtends
            component.switchCommand(cmd);

            // anche su gis
            cmd.cmd = zenlelixActionCommand.cmd_GIS_COMMAND;
            // Only cmd changes before the second send; cmd_cad, ot_type, objID and mode stay as
            // set for the CAD call. The CAD send always happens first.
            component.switchCommand(cmd);
        }
        /// <summary>
        /// Starts from zenlelixRifInfo.rif0 and overwrites only the coordinates the host returns. A
        /// reply with just "X" keeps the default y.
        /// </summary>
        public static zenlelixRifInfo getRifInfo(zenlelixComponent component, object sender, string mode)
        {
            zenlelixRifInfo rifinfo = zenlelixRifInfo.rif0;

            // command gestione info di default dell'ingresso utente
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = zenlelixActionCommand.cmd_GETINPUT_RIFINFO;
            Dictionary<string, string> parameters = component.switchCommand(cmd);

            if (!Object.Equals(parameters, null) && parameters.Count > 0)
            {
                // These starting values are replaced by TryGetValue before they are used.
                string x = "0";
                string y = "0";

                if (parameters.TryGetValue("X", out x))
                    rifinfo.x = ExtConvert.ToDouble(x);

                if (parameters.TryGetValue("Y", out y))
                    rifinfo.y = ExtConvert.ToDouble(y);
            }
            return rifinfo;
        }
        /// <summary>
        /// mode is forwarded in cmd.mode. The result is the "version" reply entry, or "" when the
        /// reply is null or empty.
        /// </summary>
        public static string getAppVersion(zenlelixComponent component, object sender, int mode)
        {
            string appversion = "";

            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = zenlelixActionCommand.cmd_GETAPP_VERSION;
            cmd.mode = mode;
            Dictionary<string, string> parameters = component.switchCommand(cmd);

            if (!Object.Equals(parameters, null) && parameters.Count > 0) parameters.TryGetValue("version", out appversion);
            return appversion;
        }
        /// <summary>
        /// Returns the host's reply dictionary unchanged, including null, so each caller picks the
        /// keys it needs.
        /// </summary>
        public static Dictionary<string,string> getAppInfo(zenlelixComponent component, object sender)
        {
            string appversion = "";

            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = zenlelixActionCommand.cmd_GETAPP_INFO;
            Dictionary<string, string> parameters = component.switchCommand(cmd);

            return parameters;
        }
        /// <summary>
        /// Reads the "url" reply entry, or returns "" with no reply. ShowHelp("index") uses this to
        /// fill filename before its own dispatch.
        /// </summary>
        public static string getAppUrl(zenlelixComponent component, object sender)
        {
            string url = "";

            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = zenlelixActionCommand.cmd_GETAPP_URL;
            Dictionary<string, string> parameters = component.switchCommand(cmd);

            if (!Object.Equals(parameters, null) && parameters.Count > 0) parameters.TryGetValue("url", out url);
            return url;
        }
        public static point3D[] getExtensFromFile(zenlelixComponent component, object sender, string filename)
        {
            point3D[] rif = null;

            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = zenlelixActionCommand.cmd_GET_EXTENDS;
            cmd.filename = filename;
            Dictionary<string, string> parameters = component.switchCommand(cmd);
            if (!Object.Equals(parameters, null) && parameters.Count > 0)
            {
                string x1 = "";
                string y1 = "";
                string x2 = "";
                string y2 = "";
                parameters.TryGetValue("X1", out x1);
                parameters.TryGetValue("Y1", out y1);
                parameters.TryGetValue("X2", out x2);
                parameters.TryGetValue("Y2", out y2);

                // All four strings must be non-empty; a reply with only three of them still
                // returns null.
                if (!x1.Equals("") && !y1.Equals("") && !x2.Equals("") && !y2.Equals(""))
                {
                    rif = new point3D[2];
                    rif[0] = new point3D(Convert.ToDouble(x1), Convert.ToDouble(y1));
                    rif[1] = new point3D(Convert.ToDouble(x2), Convert.ToDouble(y2));
                }
            }
            return rif;
        }
        /// <summary>
        /// Returns null unless the reply carries "Numlayers". The file name goes in cmd.filename.
        /// </summary>
        public static string[] getLayers(zenlelixComponent component, object sender, string filename)
        {
            string[] rif = null;

            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = zenlelixActionCommand.cmd_GET_LAYERS;
            cmd.filename = filename;
            Dictionary<string, string> parameters = component.switchCommand(cmd);
            if (!Object.Equals(parameters, null) && parameters.Count > 0)
            {
                string numLayer = "";

                if (parameters.TryGetValue("Numlayers", out numLayer))
                {
                    // Convert.ToInt16 limits the count to 32767 and throws OverflowException above
                    // it. For example, "3" gives an array of length three.
                    int numlayers = Convert.ToInt16(numLayer);
                    rif = new string[numlayers];
                }
            }
            return rif;
        }
        /// <summary>
        /// Sends only the code; the host shows its own domain selection.
        /// </summary>
        public static void SetActiveDomain(zenlelixComponent component, object sender)
        {
            // editor mappa imposta dominio di lavoro corrente
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = zenlelixActionCommand.cmd_SET_ACTIVE_DOMAIN;
            component.switchCommand(cmd);
        }
        /// <summary>
        /// The object goes in zenlelixObj and the help key in text, so the host can match a help
        /// entry to the command.
        /// </summary>
        public static void ShowHelpCommand(zenlelixComponent component, object sender, zenlelixObject obj, string key)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = zenlelixActionCommand.cmd_SHOW_HELP_COMMAND;
            cmd.zenlelixObj = obj;
            cmd.text = key;
            component.switchCommand(cmd);
        }
        /// <summary>
        /// Identifies the object by type and ID only; zenlelixObj stays null.
        /// </summary>
        public static void ShowWizard(zenlelixComponent component, object sender, int ot_type, int objID)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = zenlelixActionCommand.cmd_SHOW_WIZARD;
            cmd.ot_type = ot_type;
            cmd.objID = objID;
            component.switchCommand(cmd);
        }
        /// <summary>
        /// Derives type and ID from obj and also passes the object itself. obj must be non-null
        /// because zenlelixType() and ID are read directly.
        /// </summary>
        public static void ShowWizard(zenlelixComponent component, object sender, zenlelixObject obj)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = zenlelixActionCommand.cmd_SHOW_WIZARD;
            cmd.zenlelixObj = obj;
            cmd.ot_type = obj.zenlelixType();
            cmd.objID = obj.ID;
            component.switchCommand(cmd);
        }
        /// <summary>
        /// Sends the template selection code with no payload.
        /// </summary>
        public static void ShowSelectTemplate(zenlelixComponent component, object sender)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = zenlelixActionCommand.cmd_SHOW_SELECT_TEMPLATE;
            component.switchCommand(cmd);
        }
        /// <summary>
        /// The model file travels in filename.
        /// </summary>
        public static void ShowModel(zenlelixComponent component, object sender, string filename)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = zenlelixActionCommand.cmd_SHOW_MODELEDITOR;
            cmd.filename = filename;
            component.switchCommand(cmd);
        }
        /// <summary>
        /// The unit passed in becomes udml, the input unit the coordinate editor receives.
        /// </summary>
        public static void SetCoordsEdit(zenlelixComponent component, object sender, uSdM_L u)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = zenlelixActionCommand.cmd_SET_EDIT_COORDS;
            cmd.udml = u;
            component.switchCommand(cmd);
        }
        /// <summary>
        /// The result is read from component.newComponent after dispatch, not from the reply
        /// dictionary. The caller therefore gets whatever that property holds once switchCommand
        /// returns.
        /// </summary>
        public static zenlelixComponent createComponent(zenlelixComponent component, object sender, string filename)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = zenlelixActionCommand.cmd_CREATE_COMPONENT;
            cmd.filename = filename;
            component.switchCommand(cmd);
            return component.newComponent;
        }
        /// <summary>
        /// The flag only picks the code: true sends cmd_CREATE_NEW_MODEL_INTEGRATED (140) and false
        /// sends cmd_CREATE_NEW_MODEL (139). The new component is read from component.newComponent.
        /// </summary>
        public static zenlelixComponent createNewModel(zenlelixComponent component, object sender, bool bSistemaIntegrato)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            if(bSistemaIntegrato) cmd.cmd = zenlelixActionCommand.cmd_CREATE_NEW_MODEL_INTEGRATED;
            else cmd.cmd = zenlelixActionCommand.cmd_CREATE_NEW_MODEL;
            component.switchCommand(cmd);
            return component.newComponent;
        }
        /// <summary>
        /// The title travels in title, and the created archive component is read from
        /// component.newComponent after dispatch.
        /// </summary>
        public static zenlelixComponent createComponentArchivio(zenlelixComponent component, object sender, string title)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = zenlelixActionCommand.cmd_CREATE_COMPONENT_ARCHIVIO;
            cmd.title = title;
            component.switchCommand(cmd);
            return component.newComponent;
        }
        /// <summary>
        /// Like createComponent, it returns component.newComponent after dispatch.
        /// </summary>
        public static zenlelixComponent openComponentDefault(zenlelixComponent component, object sender)
        {
            // command apre finestra di selezione tra apri template - apri ultimo modificato - apri default
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = zenlelixActionCommand.cmd_OPEN_COMPONENT_DEFAULT;
            component.switchCommand(cmd);
            return component.newComponent;
        }
        /// <summary>
        /// Sends only the code; the component to save is the one the command is dispatched to.
        /// </summary>
        public static void saveComponentAsDefault(zenlelixComponent component, object sender)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = zenlelixActionCommand.cmd_SAVE_COMPONENT_AS_DEFAULT;
            component.switchCommand(cmd);
        }
        /// <summary>
        /// Sends the file to open in filename and returns component.newComponent after the call.
        /// </summary>
        public static zenlelixComponent openComponent(zenlelixComponent component, object sender, string filename)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = zenlelixActionCommand.cmd_OPEN_COMPONENT;
            cmd.filename = filename;
            component.switchCommand(cmd);
            return component.newComponent;
        }

        // command getInput
        public static string getInputString(zenlelixComponent component, object sender, string title, string text)
        {
            // Passes width 0 to the full overload.
            return getInputString(component, sender, title, text, 0);
        }
        /// <summary>
        /// Returns the "stringa" reply entry, or "" when the reply is null or empty. The initial
        /// text goes in text and the width in width.
        /// </summary>
        public static string getInputString(zenlelixComponent component, object sender, string title, string text, int width)
        {
            string rif = "";

            // command getInputString
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = zenlelixActionCommand.cmd_GETINPUT_STRING;
            cmd.title = title;
            cmd.text = text;
            cmd.width = width;
            Dictionary<string, string> parameters = component.switchCommand(cmd);
            if (!Object.Equals(parameters, null) && parameters.Count > 0) parameters.TryGetValue("stringa", out rif);
            return rif;
        }
        public static point2D getInputLatLon(zenlelixComponent component, object sender, double lat, double lon)
        {
            string slat = "";
            string slon = "";

            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = zenlelixActionCommand.cmd_GETINPUT_LATLON;
            cmd.pt = new point2D(lat, lon);
            Dictionary<string, string> parameters = component.switchCommand(cmd);

            if (!Object.Equals(parameters, null) && parameters.Count > 0)
            {
                parameters.TryGetValue("Lat", out slat);
                parameters.TryGetValue("Lon", out slon);

                if (!slat.Equals("") && !slon.Equals("")) return new point2D(Convert.ToDouble(slat), Convert.ToDouble(slon));

            }
            return null;
        }
        /// <summary>
        /// Starts from the caller's text, so a null or empty reply returns the original text
        /// unchanged.
        /// </summary>
        public static string TextEditor(zenlelixComponent component, object sender, string title, string text)
        {
            string rif = text;

            // command TextEditor
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = zenlelixActionCommand.cmd_TEXT_EDITOR;
            cmd.title = title;
            cmd.text = text;
            Dictionary<string, string>  parameters = component.switchCommand(cmd);
            if (parameters != null && parameters.Count > 0) parameters.TryGetValue("stringa", out rif);
            return rif;
        }
        /// <summary>
        /// Returns the "Forma" reply entry, or "" with no reply. The object to edit goes in
        /// zenlelixObj.
        /// </summary>
        public static string SezIdrEditor(zenlelixComponent component, object sender, string title, zenlelixObject obj)
        {
            string rif = "";

            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = zenlelixActionCommand.cmd_SEZIDR_EDITOR;
            cmd.title = title;
            cmd.zenlelixObj = obj;
            Dictionary<string, string> parameters = component.switchCommand(cmd);
            if (parameters != null && parameters.Count > 0) parameters.TryGetValue("Forma", out rif);
            return rif;
        }
        /// <summary>
        /// The current color goes out as text through ToString. The original color object comes
        /// back unless the reply carries "stringa", in which case a new zenlelixColor is built from
        /// that string.
        /// </summary>
        public static zenlelixColor ColorDialog(zenlelixComponent component, object sender, string title, zenlelixColor color)
        {
            zenlelixColor rif = color;

            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = zenlelixActionCommand.cmd_COLOR_DIALOG;
            cmd.title = title;
            cmd.text = color.ToString();
            Dictionary<string, string> parameters = component.switchCommand(cmd);
            if (!Object.Equals(parameters, null) && parameters.Count > 0)
            {
                string stringa = "";
                if (parameters.TryGetValue("stringa", out stringa)) rif = new zenlelixColor(stringa);
            }
            return rif;
        }
        /// <summary>
        /// Sends only a title and returns "" unless the reply carries "stringa".
        /// </summary>
        public static string ExpressionEditor(zenlelixComponent component, object sender, string title)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = zenlelixActionCommand.cmd_EXPRESSION_EDITOR;
            cmd.title = title;
            Dictionary<string, string> parameters = component.switchCommand(cmd);
            if (!Object.Equals(parameters, null) && parameters.Count > 0)
            {
                string stringa = "";
                if (parameters.TryGetValue("stringa", out stringa)) return stringa;
            }
            return "";
        }
        /// <summary>
        /// The choices go in list and the current choice in text. The selected string comes back
        /// under "stringa", or "" with no reply.
        /// </summary>
        public static string getInputList(zenlelixComponent component, object sender, string title, string[] list, string current, int width)
        {
            string rif = "";

            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = zenlelixActionCommand.cmd_GETINPUT_LIST;
            cmd.title = title;
            cmd.list = list;
            cmd.text = current;
            cmd.width = width;
            Dictionary<string, string> parameters = component.switchCommand(cmd);
            if (!Object.Equals(parameters, null) && parameters.Count > 0) parameters.TryGetValue("stringa", out rif);
            return rif;
        }
        /// <summary>
        /// Returns the raw "numero" text, not a parsed number, so the caller does the conversion.
        /// The range string goes in range alongside the initial text and width.
        /// </summary>
        public static string getInputNumber(zenlelixComponent component, object sender, string title, string range, string text, int width)
        {
            string rif = "";

            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = zenlelixActionCommand.cmd_GETINPUT_NUMBER;
            cmd.title = title;
            cmd.text = text;
            cmd.range = range;
            cmd.width = width;
            Dictionary<string, string> parameters = component.switchCommand(cmd);
            if (!Object.Equals(parameters, null) && parameters.Count > 0) parameters.TryGetValue("numero", out rif);
            return rif;
        }
        /// <summary>
        /// Uses the CAD sub-command drawcmd_getPoint. It returns null unless the reply carries both
        /// "x" and "y", and z is always 0. Example: x="10", y="5" gives point (10, 5, 0).
        /// </summary>
        public static point3D getPoint(zenlelixComponent component, object sender, string title)
        {
            point3D rif = null;

            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = zenlelixActionCommand.cmd_CAD_COMMAND;
            cmd.cmd_cad = zenlelixActionCommand.drawcmd_getPoint;
            cmd.title = title;
            cmd.target = sender;
            Dictionary<string, string> parameters = component.switchCommand(cmd);

            if (!Object.Equals(parameters, null) && parameters.Count > 0)
            {
                string x = "";
                string y = "";
                if (!parameters.TryGetValue("x", out x)) return rif;
                if (!parameters.TryGetValue("y", out y)) return rif;
                rif = new point3D(Convert.ToDouble(x), Convert.ToDouble(y), 0);
            }
            return rif;
        }
        /// <summary>
        /// Returns null unless all four keys xmin, ymin, xmax and ymax are present. Element 0 is
        /// the min corner and element 1 the max corner.
        /// </summary>
        public static point3D[] getRectangle(zenlelixComponent component, object sender, string title)
        {
            point3D[] rif = null;

            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = zenlelixActionCommand.cmd_CAD_COMMAND;
            cmd.cmd_cad = zenlelixActionCommand.drawcmd_getRectangle;
            cmd.title = title;
            cmd.target = sender;
            Dictionary<string, string> parameters = component.switchCommand(cmd);

            if (!Object.Equals(parameters, null) && parameters.Count > 0)
            {
                string xmin = "";
                string ymin = "";
                string xmax = "";
                string ymax = "";
                if (!parameters.TryGetValue("xmin", out xmin)) return rif;
                if (!parameters.TryGetValue("ymin", out ymin)) return rif;
                if (!parameters.TryGetValue("xmax", out xmax)) return rif;
                if (!parameters.TryGetValue("ymax", out ymax)) return rif;
                rif = new point3D[2] { 
                    new point3D(Convert.ToDouble(xmin), Convert.ToDouble(ymin)) 
                    , new point3D(Convert.ToDouble(xmax), Convert.ToDouble(ymax)) 
                };
            }
            return rif;
        }
        /// <summary>
        /// Uses drawcmd_getpolyline. Turning the reply into points is left to point3D.makeArray,
        /// and a null or empty reply gives null.
        /// </summary>
        public static point3D[] getPolyline(zenlelixComponent component, object sender, string title)
        {
            point3D[] rif = null;

            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = zenlelixActionCommand.cmd_CAD_COMMAND;
            cmd.cmd_cad = zenlelixActionCommand.drawcmd_getpolyline;
            cmd.title = title;
            cmd.target = sender;
            Dictionary<string, string> parameters = component.switchCommand(cmd);

            if (!Object.Equals(parameters, null) && parameters.Count > 0)
            {
                rif = point3D.makeArray(parameters);
            }
            return rif;
        }
        /// <summary>
        /// The two endpoints go in points as a two-element array. The reply is ignored.
        /// </summary>
        public static void addLine(zenlelixComponent component, object sender, double x1, double y1, double x2, double y2)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = zenlelixActionCommand.cmd_CAD_COMMAND;
            cmd.cmd_cad = zenlelixActionCommand.drawcmd_addLine;
            cmd.target = sender;

            cmd.points = new point3D[2];
            cmd.points[0] = new point3D(x1, y1);
            cmd.points[1] = new point3D(x2, y2);
            component.switchCommand(cmd);
        }
        /// <summary>
        /// Returns the "data" reply entry read with Convert.ToDateTime under the current culture.
        /// </summary>
        public static DateTime getInputDate(zenlelixComponent component, object sender, string title)
        {
            string rif = "";

            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = zenlelixActionCommand.cmd_GETINPUT_DATE;
            cmd.title = title;
            Dictionary<string, string> parameters = component.switchCommand(cmd);
            if (!Object.Equals(parameters, null) && parameters.Count > 0) parameters.TryGetValue("data", out rif);

            DateTime d = Convert.ToDateTime(rif);
            return d;
        }
        /// <summary>
        /// Requires at least two reply entries before reading "da" as the start and "a" as the end;
        /// both are read with Convert.ToDateTime.
        /// </summary>
        public static DateTime[] getInputDateRange(zenlelixComponent component, object sender, string title)
        {
            string da = "";
            string a = "";

            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = zenlelixActionCommand.cmd_GETINPUT_DATE_RANGE;
            cmd.title = title;
            Dictionary<string, string> parameters = component.switchCommand(cmd);
            if (!Object.Equals(parameters, null) && parameters.Count > 1)
            {
                parameters.TryGetValue("da", out da);
                parameters.TryGetValue("a", out a);
            }

            DateTime d1 = Convert.ToDateTime(da);
            DateTime d2 = Convert.ToDateTime(a);
            return new DateTime[] { d1, d2 };
        }
        /// <summary>
        /// No command is dispatched; the default object is changed directly through setVar. Nothing
        /// happens when the type has no default object.
        /// </summary>
        public static void SetDefaultObjectProperty(zenlelixComponent component, object sender, int ot_type, string propertyName, string propertyValue)
        {
            zenlelixObject cObj = component.getDefaultObject(ot_type);
            if (!Object.Equals(cObj, null)) cObj.setVar(propertyName, propertyValue);
        }
        /// <summary>
        /// The media address goes in url and the caption in title.
        /// </summary>
        public static void ShowMedia(zenlelixComponent component, object sender, string title, string url)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = cmd_SHOW_MEDIA;
            cmd.title = title;
            cmd.url = url;
            component.switchCommand(cmd);
        }
        /// <summary>
        /// Single selection returns the "filename" entry. Multi-selection joins every reply value,
        /// each followed by ";", in the dictionary's enumeration order. For example, the values
        /// a.txt and b.txt give "a.txt;b.txt;". No reply gives "".
        /// </summary>
        public static string OpenFileDialog(zenlelixComponent component, object sender, string title, string filter, string path, bool bMultiselect)
        {
            string rif = "";

            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = cmd_SHOW_OPENDIALOG;
            cmd.title = title;
            cmd.filter = filter;
            cmd.url = path;
            cmd.bMultipleAction = bMultiselect;

            Dictionary<string, string> parameters = component.switchCommand(cmd);
            if (parameters != null && parameters.Count > 0)
            {
                if (!bMultiselect) parameters.TryGetValue("filename", out rif);
                else
                {
                    foreach (KeyValuePair<string, string> pair in parameters)
                        rif = rif + pair.Value + ";";
                }

            }
            return rif;
        }
        /// <summary>
        /// Single-selection shortcut for the full overload.
        /// </summary>
        public static string OpenFileDialog(zenlelixComponent component, object sender, string title, string filter, string path)
        {
            return OpenFileDialog(component, sender, title, filter, path ,false);
        }

        /// <summary>
        /// Returns the "filename" reply entry, or "" when the reply is null or empty.
        /// </summary>
        public static string SaveFileDialog(zenlelixComponent component, object sender, string title, string filter)
        {
            string rif = "";

            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = cmd_SHOW_SAVEDIALOG;
            cmd.title = title;
            cmd.filter = filter;

            Dictionary<string, string> parameters = component.switchCommand(cmd);
            if (!Object.Equals(parameters, null) && parameters.Count > 0) parameters.TryGetValue("filename", out rif);

            return rif;
        }

        /// <summary>
        /// Passes no archive component and no forced new object to the full overload.
        /// </summary>
        public static zenlelixObject SelectByListEditor(zenlelixComponent component, object sender, string title, int ot_type, string filter, bool bRO)
        {
            return SelectByListEditor(component, sender, title, ot_type, filter, bRO, null, false);
        }

        /// <summary>
        /// Maps the int result to an object. -1 gives null, 0 gives the current object of ot_type
        /// in component, and any other value gives the current object in cmpArchivio. For example,
        /// a reply "Archivio"="1" reads from cmpArchivio, so that case needs a non-null
        /// cmpArchivio.
        /// </summary>
        public static zenlelixObject SelectByListEditor(zenlelixComponent component, object sender, string title, int ot_type, string filter, bool bRO, zenlelixComponent cmpArchivio, bool bForceNew)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            int rif = cmd.SelectByListEditor(title, ot_type, filter, true, cmpArchivio, bForceNew);
            if (rif == -1) return null;
            else if (rif == 0) return component.getObject(ot_type, component.getCurrentObject(ot_type));
            else return cmpArchivio.getObject(ot_type, cmpArchivio.getCurrentObject(ot_type));
        }
        /// <summary>
        /// Static form of the plain process overload: code cmd_EXECUTE_PROCESS with ep and a title.
        /// </summary>
        public static void ExecuteProcess(zenlelixComponent component, object sender, string title, executeProcessDelegate ep)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = cmd_EXECUTE_PROCESS;
            cmd.title = title;
            cmd.ep = ep;
            component.switchCommand(cmd);
        }
        /// <summary>
        /// Shares cmd_EXECUTE_PROCESS with the plain overload; processType "SI", epSI, paramS and
        /// paramI carry the difference.
        /// </summary>
        public static void ExecuteProcess(zenlelixComponent component, object sender, string title, executeProcessDelegateSI ep, string paramS, int paramI)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = cmd_EXECUTE_PROCESS;
            cmd.title = title;
            cmd.processType = "SI";
            cmd.epSI = ep;
            cmd.paramS = paramS;
            cmd.paramI = paramI;
            component.switchCommand(cmd);
        }
        /// <summary>
        /// Dispatches through cmd.component, which the constructor set to component. The loader
        /// delegate goes in lp.
        /// </summary>
        public static void LoadProcess(zenlelixComponent component, object sender, string title, loadProcessDelegate lp, object doc)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = cmd_LOAD_PROCESS;
            cmd.title = title;
            cmd.lp = lp;
            cmd.component.switchCommand(cmd);
        }
        /// <summary>
        /// Opens the object editor through EditObject for ID 1 of ot_type, with no filter and not
        /// modal.
        /// </summary>
        public static void ShowCalc(zenlelixComponent component, object sender, int ot_type)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.EditObject(ot_type, 1, "", false);
        }
        /// <summary>
        /// Delegates to the instance ShowTreeView on a fresh command.
        /// </summary>
        public static void ShowTreeView(zenlelixComponent component, object sender, string title)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.ShowTreeView(title);
        }
        /// <summary>
        /// Delegates to the three-argument instance ShowListEditor, so no filter is sent beyond the
        /// "" default.
        /// </summary>
        public static void ShowListEditor(zenlelixComponent component, object sender, int ot_type, string title, bool bRO)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.ShowListEditor(title, ot_type, bRO);
        }
        /// <summary>
        /// Sets mode first because the instance ShowListEditor does not touch it, then opens the
        /// list as read-only.
        /// </summary>
        public static void ShowListEditorMode(zenlelixComponent component, object sender, int ot_type, string title, int mode)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.mode = mode;
            cmd.ShowListEditor(title, ot_type, true);
        }
        /// <summary>
        /// Delegates to the instance overload that also stores the filter.
        /// </summary>
        public static void ShowListEditor(zenlelixComponent component, object sender, int ot_type, string title, bool bRO, string filter)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.ShowListEditor(title, ot_type, bRO, filter);
        }
        /// <summary>
        /// Sends cmd_SHOW_LISTEDITOR_SELECTED through the instance helper.
        /// </summary>
        public static void ShowListEditorSelected(zenlelixComponent component, object sender, int ot_type, string title)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.ShowListEditorSelected(title, ot_type);
        }
        /// <summary>
        /// Returns true only when the reply's "DataSheet" entry is "1".
        /// </summary>
        public static bool ShowDataSheet(zenlelixComponent component, object sender, string title, DataTable dataTable, string[] options)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            return cmd.ShowDataSheet(title, dataTable, options);
        }
        /// <summary>
        /// Sets ot_type and objID before delegating, because the instance ShowDataSheet does not
        /// set them.
        /// </summary>
        public static bool ShowDataSheet(zenlelixComponent component, object sender, string title, DataTable dataTable, string[] options, int ot_type, int objID)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.ot_type = ot_type;
            cmd.objID = objID;
            return cmd.ShowDataSheet(title, dataTable, options);
        }
        /// <summary>
        /// Same call as ShowCalc: EditObject on ID 1 of the given type, not modal.
        /// </summary>
        public static void ShowDataEdit(zenlelixComponent component, object sender, int ot_type)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.EditObject(ot_type, 1, "", false);
        }
        /// <summary>
        /// Builds cmd_VIEW_OBJECTSPROPERTY by hand, with the type in ot_type and the title as key.
        /// </summary>
        public static void ShowDataEditSelection(zenlelixComponent component, object sender, int ot_type, string title)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = cmd_VIEW_OBJECTSPROPERTY;
            cmd.ot_type = ot_type;
            cmd.title = title;
            component.switchCommand(cmd);
        }
        /// <summary>
        /// Forwards bModal to EditObject with no filter.
        /// </summary>
        public static void ShowDataEdit(zenlelixComponent component, object sender, int ot_type, int objID, bool bModal)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.EditObject(ot_type, objID, "", bModal);
        }
        /// <summary>
        /// Non-modal form of the previous overload.
        /// </summary>
        public static void ShowDataEdit(zenlelixComponent component, object sender, int ot_type, int objID)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.EditObject(ot_type, objID, "", false);
        }
        /// <summary>
        /// Looks the object up by its "Nome" field, then edits it by ID. Nothing happens when no
        /// object matches.
        /// </summary>
        public static void ShowDataEdit(zenlelixComponent component, object sender, int ot_type, string Nome)
        {
            zenlelixObject cObj = component.getObject(ot_type, "Nome", Nome);
            if (!Object.Equals(cObj, null))
            {
                zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
                cmd.EditObject(ot_type, cObj.ID, "", false);
            }
        }
        /// <summary>
        /// The caller's drawmode is passed through unchanged, unlike ShowCAD3DEditor and
        /// ShowCAD2Editor, which fix it.
        /// </summary>
        public static void ShowCAD(zenlelixComponent component, object sender, int ot_type, int objID, int drawmode)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = cmd_SHOW_CADEDITOR;
            cmd.ot_type = ot_type;
            cmd.objID = objID;
            cmd.drawmode = drawmode;
            component.switchCommand(cmd);
        }
        public static void ShowDraw(zenlelixComponent component, object sender, string helpString)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = cmd_SHOW_CADEDITOR;
            cmd.ot_type = cmd_UPDATE_REGISTER;
            cmd.objID = -1;
            component.switchCommand(cmd);
        }
        /// <summary>
        /// Same fields as ShowCAD but with cmd_SHOW_GISEDITOR.
        /// </summary>
        public static void ShowGIS(zenlelixComponent component, object sender, int ot_type, int objID, int drawmode)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = cmd_SHOW_GISEDITOR;
            cmd.ot_type = ot_type;
            cmd.objID = objID;
            cmd.drawmode = drawmode;
            component.switchCommand(cmd);
        }
        /// <summary>
        /// Same fields as ShowCAD but with cmd_SHOW_BIMEDITOR.
        /// </summary>
        public static void ShowBIM(zenlelixComponent component, object sender, int ot_type, int objID, int drawmode)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = cmd_SHOW_BIMEDITOR;
            cmd.ot_type = ot_type;
            cmd.objID = objID;
            cmd.drawmode = drawmode;
            component.switchCommand(cmd);
        }
        /// <summary>
        /// All resolution of helpString happens in the instance ShowHelp.
        /// </summary>
        public static void ShowHelp(zenlelixComponent component, object sender, string helpString)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.ShowHelp(helpString);
        }
        /// <summary>
        /// bModal must be set before calling the instance ShowTutor, which does not take it.
        /// </summary>
        public static void ShowTutor(zenlelixComponent component, object sender,  string tutorString, bool bModal)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.bModal = bModal;
            cmd.ShowTutor(tutorString);
        }
        /// <summary>
        /// Sends cmd_HIDE_TUTOR with no payload.
        /// </summary>
        public static void HideTutor(zenlelixComponent component, object sender)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.HideTutor();
        }
        public static void ShowHtml(zenlelixComponent component, object sender, string htmlString)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.ShowHTMLEditor(cmd.title, htmlString);
        }
        /// <summary>
        /// vinfo is stored before the instance ShowLicense, which does not take it as an argument.
        /// </summary>
        public static void ShowLicense(zenlelixComponent component, object sender, zenlelixVersionInfo vinfo)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.vinfo = vinfo;
            cmd.ShowLicense();
        }
        public static void ShowAbout(zenlelixComponent component, object sender)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.ShowAbout();
        }
        /// <summary>
        /// Goes through the instance ShowMessage(msgString), which skips dispatch when component is
        /// null.
        /// </summary>
        public static void ShowMessage(zenlelixComponent component, object sender, string msgString)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.ShowMessage(msgString);
        }
        /// <summary>
        /// Delegates to the instance ShowMessageLimit; the message goes in title.
        /// </summary>
        public static void ShowMessageLimit(zenlelixComponent component, object sender, string msgString)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.ShowMessageLimit(msgString);
        }
        /// <summary>
        /// Delegates to the instance ShowQueryYesNo, which returns true only for a "1" answer.
        /// </summary>
        public static bool ShowQueryYesNo(zenlelixComponent component, object sender, string msgString)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            return cmd.ShowQueryYesNo(msgString);
        }
        /// <summary>
        /// Delegates to the instance ShowQueryYesNoCancel and returns its string as is.
        /// </summary>
        public static string ShowQueryYesNoCancel(zenlelixComponent component, object sender, string msgString)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            return cmd.ShowQueryYesNoCancel(msgString);
        }
        /// <summary>
        /// Returns the instance SelectType result, which is "0" with no reply.
        /// </summary>
        public static string SelectType(zenlelixComponent component, object sender, string title, string[] types)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            return cmd.SelectType(title, types);
        }
        /// <summary>
        /// Sends the file in filename. Unlike the instance overload, it sets no bWait.
        /// </summary>
        public static void ShowDocumentEditor(zenlelixComponent component, object sender, string filename)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = cmd_SHOW_DOCUMENTEDITOR;
            cmd.filename = filename;
            component.switchCommand(cmd);
        }
        /// <summary>
        /// The file to show goes in filename.
        /// </summary>
        public static void ShowInternalTextEditor(zenlelixComponent component, object sender,string filename)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = zenlelixActionCommand.cmd_SHOW_INTERNAL_TEXTEDITOR;
            cmd.filename = filename;
            component.switchCommand(cmd);
        }
        /// <summary>
        /// The executable goes in filename, the arguments in param3 and the wait flag in bWait.
        /// With no reply the default "100" is returned as the integer 100; otherwise the
        /// "ResultCode" entry is read with Convert.ToInt32.
        /// </summary>
        public static Int32 ShellCommand(zenlelixComponent component, object sender, string filename, string cmdline, bool bWait)
        {
            string rif = "100";
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = cmd_SHELL_COMMAND;
            cmd.filename = filename;
            cmd.param3 = cmdline;
            cmd.bWait = bWait;
            Dictionary<string, string> parameters = component.switchCommand(cmd);
            if (!Object.Equals(parameters, null) && parameters.Count > 0) parameters.TryGetValue("ResultCode", out rif);
            return Convert.ToInt32(rif);
        }
        /// <summary>
        /// The service name travels in title.
        /// </summary>
        public static void LaunchIfcService(zenlelixComponent component, object sender, string service)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = cmd_LAUNCH_IFC_SERVICE;
            cmd.title = service;
            component.switchCommand(cmd);

        }

        /// <summary>
        /// Redraws one object through drawcmd_redraw_singleobj. bRefreshView false is set
        /// explicitly, and bSelected goes to bSelectedObject.
        /// </summary>
        public static void Redraw(zenlelixComponent component, object sender, int ot_type, int ID, bool bSelected)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = cmd_CAD_COMMAND;
            cmd.cmd_cad = zenlelixActionCommand.drawcmd_redraw_singleobj;
            cmd.ot_type = ot_type;
            cmd.objID = ID;
            cmd.target = sender;
            cmd.bRefreshView = false;
            cmd.bSelectedObject = bSelected;
            component.switchCommand(cmd);
        }
        /// <summary>
        /// Asks for an option flag by numeric index. Only the reply value "1" under "Flag" gives
        /// true; no reply keeps "0" and gives false.
        /// </summary>
        public static bool CheckFlag(zenlelixComponent component, object sender, int index, bool bMessage)
        {
            bool rif = false;

            // richiede il valore del flag di opzione
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = cmd_CHECKFLAG;
            cmd.index = index;
            cmd.target = sender;
            string o = "0";
            Dictionary<string, string> parameters = component.switchCommand(cmd);

            if (!Object.Equals(parameters, null) && parameters.Count > 0)
                parameters.TryGetValue("Flag", out o);
            if (o.Equals("1")) rif = true;
            else rif = false;

            // A fixed message is shown only when the flag is off and bMessage is true. It goes
            // through the static ShowMessage, which creates a separate command.
            if (!rif & bMessage) ShowMessage(component, sender, "Funzionalità non supportata");
            return rif;
        }
        /// <summary>
        /// Same as the index overload, but the flag is named by key in text and index is 0.
        /// </summary>
        public static bool CheckFlag(zenlelixComponent component, object sender, string key, bool bMessage)
        {
            bool rif = false;

            // richiede il valore del flag di opzione
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = cmd_CHECKFLAG;
            cmd.index = 0;
            cmd.text = key;
            cmd.target = sender;
            string o = "0";
            Dictionary<string, string> parameters = component.switchCommand(cmd);

            if (!Object.Equals(parameters, null) && parameters.Count > 0)
                parameters.TryGetValue("Flag", out o);
            if (o.Equals("1")) rif = true;
            else rif = false;

            if (!rif & bMessage) ShowMessage(component, sender, "Funzionalità non supportata");
            return rif;
        }
        /// <summary>
        /// Static form of the instance ShowChartEditor with the same three fields.
        /// </summary>
        public static void ShowChartEditor(zenlelixComponent component, object sender, int ot_type, int objID,string title)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = cmd_SHOW_CHARTEDITOR;
            cmd.ot_type = ot_type;
            cmd.objID = objID;
            cmd.title = title;
            component.switchCommand(cmd);
        }
        /// <summary>
        /// Sends cmd_CALCULATE_PROCESS with ep2I and the mode in param1.
        /// </summary>
        public static void CalculateProcess(zenlelixComponent component, object sender, string title, executeProcess2DelegateI ep, int mode)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = cmd_CALCULATE_PROCESS;
            cmd.title = title;
            cmd.ep2I = ep;
            cmd.param1 = mode;
            component.switchCommand(cmd);
        }
        /// <summary>
        /// Adds the object in zenlelixObj and uses ep2OI, under the same code as the int overload.
        /// </summary>
        public static void CalculateProcess(zenlelixComponent component, object sender, string title, executeProcess2DelegateOI ep, zenlelixObject zenlelixObj, int mode)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = cmd_CALCULATE_PROCESS;
            cmd.title = title;
            cmd.ep2OI = ep;
            cmd.param1 = mode;
            cmd.zenlelixObj = zenlelixObj;
            component.switchCommand(cmd);
        }
        /// <summary>
        /// The string overload fills ep2S and param3 and leaves param1 at 0.
        /// </summary>
        public static void CalculateProcess(zenlelixComponent component, object sender, string title, executeProcess2DelegateS ep, string parameters)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = cmd_CALCULATE_PROCESS;
            cmd.title = title;
            cmd.ep2S = ep;
            cmd.param3 = parameters;
            component.switchCommand(cmd);
        }
        /// <summary>
        /// Unlike the SI overload, this one has its own code, cmd_EXECUTE_PROCESS_S, with the
        /// string in param3.
        /// </summary>
        public static void ExecuteProcess(zenlelixComponent component, object sender, string title, executeProcessDelegateS ep, string parameter)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = cmd_EXECUTE_PROCESS_S;
            cmd.title = title;
            cmd.epS = ep;
            cmd.param3 = parameter;
            component.switchCommand(cmd);
        }
        /// <summary>
        /// Instance helpers like this one write into this command and dispatch it, so fields they
        /// do not touch keep earlier values.
        /// </summary>
        public void ViewObjectProperty(int ot_type, int index)
        {
            cmd = cmd_VIEW_OBJECTPROPERTY;
            this.ot_type = ot_type;
            this.index = index;
            component.switchCommand(this);
        }
        /// <summary>
        /// Also stores filter and bModal. ShowCalc and the ShowDataEdit helpers all go through this
        /// method.
        /// </summary>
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
        /// Sends the two-field form; parentType and parentID keep whatever this instance already
        /// held.
        /// </summary>
        public void EditNewObject(int ot_type, int index)
        {
            cmd = cmd_EDIT_NEWOBJECT;
            this.ot_type = ot_type;
            this.index = index;
            component.switchCommand(this);
        }
        /// <summary>
        /// The only helper that sets parentType and parentID.
        /// </summary>
        public void EditNewObject(int ot_type, int index,  int parentType, int parentID)
        {
            cmd = cmd_EDIT_NEWOBJECT;
            this.ot_type = ot_type;
            this.index = index;
            this.parentType = parentType;
            this.parentID = parentID;
            component.switchCommand(this);
        }
        /// <summary>
        /// Stores the link argument in link together with cmd_EDIT_NEWOBJECT_LINK.
        /// </summary>
        public void EditNewObjectLink(int ot_type, int index, string Link)
        {
            cmd = cmd_EDIT_NEWOBJECT_LINK;
            this.ot_type = ot_type;
            this.index = index;
            this.link = Link;
            component.switchCommand(this);
        }
        /// <summary>
        /// Only the type is sent.
        /// </summary>
        public void EditDefaultObject(int ot_type)
        {
            cmd = cmd_EDIT_DEFAULTOBJECT;
            this.ot_type = ot_type;
            component.switchCommand(this);
        }
        /// <summary>
        /// URLs starting with "http" are sent as they are. Any other value is used directly when
        /// rooted, or resolved with component.getHelpResource when not. In that case the request is
        /// sent only if the file exists, and otherwise nothing happens.
        /// </summary>
        public void ShowHTMLEditor(string title, string url)
        {
            cmd = cmd_SHOW_HTMLEDITOR;
            if (!url.StartsWith("http"))
            {
                if (System.IO.Path.IsPathRooted(url)) filename = url;
                else filename = component.getHelpResource(url);
                if (System.IO.File.Exists(filename)) component.switchCommand(this);
            }
            else
            {
                filename = url;
                component.switchCommand(this);
            }
        }
        /// <summary>
        /// Basic list-editor request; filter keeps its current value.
        /// </summary>
        public void ShowListEditor(string title, int ot_type, bool bRO)
        {
            cmd = cmd_SHOW_LISTEDITOR;
            this.title = title;
            this.ot_type = ot_type;
            this.bRO = bRO;
            component.switchCommand(this);
        }
        /// <summary>
        /// Same as the basic overload plus filter.
        /// </summary>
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
        /// Sends cmd_SHOW_LISTEDITOR_SELECTED with title and type only.
        /// </summary>
        public void ShowListEditorSelected(string title, int ot_type)
        {
            cmd = cmd_SHOW_LISTEDITOR_SELECTED;
            this.title = title;
            this.ot_type = ot_type;
            component.switchCommand(this);
        }
        /// <summary>
        /// Sends only the title with cmd_SHOW_TREEVIEW.
        /// </summary>
        public void ShowTreeView(string title)
        {
            cmd = cmd_SHOW_TREEVIEW;
            this.title = title;
            component.switchCommand(this);
        }
        /// <summary>
        /// Sends the table and options, then reads "DataSheet" from the reply; true only for "1".
        /// </summary>
        public bool ShowDataSheet(string title, DataTable dataTable, string[] options)
        {
            cmd = cmd_SHOW_DATASHEET;
            this.title = title;
            this.dataTable = dataTable;
            this.list = options;
            Dictionary<string, string> parameters = component.switchCommand(this);
            string rif = "0";
            parameters.TryGetValue("DataSheet", out rif);
            return rif.Equals("1");
        }
        /// <summary>
        /// Unlike ShowTreeView, this also sends the object type.
        /// </summary>
        public void ShowTreeViewObject(string title, int ot_type)
        {
            cmd = cmd_SHOW_TREEVIEWOBJECT;
            this.title = title;
            this.ot_type = ot_type;
            component.switchCommand(this);
        }
        /// <summary>
        /// The only overload that sets columns.
        /// </summary>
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
        /// Stores actionDraw instead of a filter.
        /// </summary>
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
        /// Stores both filter and actionDraw.
        /// </summary>
        public void ShowListEditor(string title, int ot_type, string filter, int actionDraw,  bool bRO)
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
        /// Discards the int result of the full overload.
        /// </summary>
        public void SelectByListEditor(string title, int ot_type, string filter, bool bRO)
        {
            this.SelectByListEditor(title, ot_type, filter, bRO, null, false);
        }
        /// <summary>
        /// Returns 0 when the reply is null. Otherwise the "Archivio" entry is read with
        /// Convert.ToInt16; the static SelectByListEditor treats -1 as cancel and 0 as the main
        /// component.
        /// </summary>
        public int SelectByListEditor(string title, int ot_type, string filter, bool bRO, zenlelixComponent cmpArchivio, bool bForceNew)
        {
            cmd = cmd_SELECTBY_LISTEDITOR;
            this.title = title;
            this.ot_type = ot_type;
            this.filter = filter;
            this.bRO = bRO;
            this.cmpArchivio = cmpArchivio;
            this.bForceNew = bForceNew;

            Dictionary<string, string> parameters = component.switchCommand(this);
            if (parameters != null)
            {
                string rif = "0";
                parameters.TryGetValue("Archivio", out rif);
                return Convert.ToInt16(rif);
            }
            return 0;
        }
        /// <summary>
        /// Sends filename and bWait together.
        /// </summary>
        public void ShowDocumentEditor(string filename, bool bWait)
        {
            cmd = cmd_SHOW_DOCUMENTEDITOR;
            this.filename = filename;
            this.bWait = bWait;
            component.switchCommand(this);
        }
        /// <summary>
        /// The default drawing index goes in index and the drawings in list.
        /// </summary>
        public void ShowCADEditor(int default_drawing, string[] draws)
        {
            cmd = cmd_SHOW_CADEDITOR;
            this.index = default_drawing;
            this.list = draws;
            component.switchCommand(this);
        }
        /// <summary>
        /// drawmode is not set here, so a fresh command sends 0.
        /// </summary>
        public void ShowCADEditor(int ot_type, int objID)
        {
            cmd = cmd_SHOW_CADEDITOR;
            this.ot_type = ot_type;
            this.objID = objID;
            component.switchCommand(this);
        }
        /// <summary>
        /// Sends type and ID with cmd_SHOW_SVGEDITOR.
        /// </summary>
        public void ShowSVGEditor(int ot_type,int objID)
        {
            cmd = cmd_SHOW_SVGEDITOR;
            this.ot_type = ot_type;
            this.objID = objID;
            component.switchCommand(this);
        }
        /// <summary>
        /// Sends type and ID with cmd_EXECUTE_EXTERNAL_CAD.
        /// </summary>
        public void ExecuteExternalCAD(int ot_type, int objID)
        {
            cmd = cmd_EXECUTE_EXTERNAL_CAD;
            this.ot_type = ot_type;
            this.objID = objID;
            component.switchCommand(this);
        }
        /// <summary>
        /// Same code as ShowCADEditor; drawmode 1 is what sets this call apart.
        /// </summary>
        public void ShowCAD3DEditor(int ot_type, int objID)
        {
            cmd = cmd_SHOW_CADEDITOR;
            this.ot_type = ot_type;
            this.objID = objID;
            drawmode = 1;
            component.switchCommand(this);
        }
        /// <summary>
        /// Same as ShowCAD3DEditor but with drawmode 2.
        /// </summary>
        public void ShowCAD2Editor(int ot_type, int objID)
        {
            cmd = cmd_SHOW_CADEDITOR;
            this.ot_type = ot_type;
            this.objID = objID;
            drawmode = 2;
            component.switchCommand(this);
        }
        /// <summary>
        /// The key "index" resolves filename through getAppUrl, passing this command as sender, and
        /// that nested dispatch finishes before this one. Other values follow the same http, rooted
        /// or resource rule as ShowHTMLEditor, and local files are sent only when they exist.
        /// </summary>
        public void ShowHelp(string helpString)
        {
            cmd = cmd_SHOW_HELP;
            if (helpString.Equals("index"))
            {
                filename = getAppUrl(component, this);
                component.switchCommand(this);
            }
            else if (!helpString.StartsWith("http"))
            {
                if (System.IO.Path.IsPathRooted(helpString)) filename = helpString;
                else filename = component.getHelpResource(helpString);
                if (System.IO.File.Exists(filename)) component.switchCommand(this);
            }
            else
            {
                filename = helpString;
                component.switchCommand(this);
            }
        }
        /// <summary>
        /// The tutor string is carried in filename.
        /// </summary>
        public void ShowTutor(string tutorString)
        {
            cmd = cmd_SHOW_TUTOR;
            filename = tutorString;
            component.switchCommand(this);
        }
        /// <summary>
        /// Sends only the code.
        /// </summary>
        public void HideTutor()
        {
            cmd = cmd_HIDE_TUTOR;
            component.switchCommand(this);
        }
        /// <summary>
        /// Relies on vinfo having been set by the caller.
        /// </summary>
        public void ShowLicense()
        {
            cmd = cmd_SHOW_LICENSE;
            component.switchCommand(this);
        }
        /// <summary>
        /// Sends only the code.
        /// </summary>
        public void ShowAbout()
        {
            cmd = cmd_SHOW_ABOUT;
            component.switchCommand(this);
        }
        /// <summary>
        /// The page address is carried in filename, not in url.
        /// </summary>
        public void ShowWebPage(string webPageString)
        {
            cmd = cmd_SHOW_WEBPAGE;
            filename = webPageString;
            component.switchCommand(this);
        }
        /// <summary>
        /// zenlelixObj must be non-null because its zenlelixType() supplies ot_type.
        /// </summary>
        public void InsertNewObjectPuntual(object target, zenlelixObject zenlelixObj)
        {
            cmd = cmd_INSERT_NEWOBJECT_PUNTUAL;
            this.target = target;
            this.zenlelixObj = zenlelixObj;
            this.ot_type = zenlelixObj.zenlelixType();
            component.switchCommand(this);
        }
        /// <summary>
        /// Stores type, ID and title for cmd_SHOW_CHARTEDITOR.
        /// </summary>
        public void ShowChartEditor(int ot_type, int objID, string title)
        {
            cmd = cmd_SHOW_CHARTEDITOR;
            this.ot_type = ot_type;
            this.objID = objID;
            this.title = title;
            component.switchCommand(this);
        }
        /// <summary>
        /// Stores the form file and title for cmd_SHOW_FORM.
        /// </summary>
        public void ShowForm(string filename, string title)
        {
            cmd = cmd_SHOW_FORM;
            this.filename = filename;
            this.title = title;
            component.switchCommand(this);
        }
        /// <summary>
        /// The key is carried in title.
        /// </summary>
        public void ViewObjectsProperty(string key)
        {
            cmd = cmd_VIEW_OBJECTSPROPERTY;
            title = key;
            component.switchCommand(this);
        }
        /// <summary>
        /// The warnings are carried in list.
        /// </summary>
        public void ShowWarnings(string title, string[] warnings)
        {
            cmd = cmd_SHOW_WARNINGS;
            list = warnings;
            component.switchCommand(this);
        }
        /// <summary>
        /// Sends only the code.
        /// </summary>
        public void ClearClipboard()
        {
            cmd = cmd_CLEAR_CLIPBOARD;
            component.switchCommand(this);
        }
        /// <summary>
        /// Replaces this.component with the argument, so the request and any later use of this
        /// instance go to that component.
        /// </summary>
        public void CopyClipboard(zenlelixComponent component, int ot_type, int ID)
        {
            this.cmd = cmd_COPY_CLIPBOARD;
            this.component = component;
            this.ot_type = ot_type;
            this.objID = ID;
            component.switchCommand(this);
        }
        /// <summary>
        /// Like CopyClipboard, it replaces component before dispatching, but sends no ID.
        /// </summary>
        public void PasteClipboard(zenlelixComponent component, int ot_type)
        {
            this.cmd = cmd_PASTE_CLIPBOARD;
            this.component = component;
            this.ot_type = ot_type;
            component.switchCommand(this);
        }
        /// <summary>
        /// Replaces component and sends the target object's type and ID.
        /// </summary>
        public void PasteFormatClipboard(zenlelixComponent component, int ot_type, int objID)
        {
            this.cmd = cmd_PASTEFORMAT_CLIPBOARD;
            this.component = component;
            this.ot_type = ot_type;
            this.objID = objID;
            component.switchCommand(this);
        }
        /// <summary>
        /// The error text goes in title. Nothing happens when component is null.
        /// </summary>
        public void ShowError(string errorString)
        {
            cmd = cmd_SHOW_ERROR;
            title = errorString;
            if (component != null) component.switchCommand(this);
        }
        /// <summary>
        /// Skips dispatch when component is null.
        /// </summary>
        public void ShowCoordsEditor(int ot_type, int objID)
        {
            cmd = cmd_SHOW_COORDSEDITOR;
            this.ot_type = ot_type;
            this.objID = objID;
            if (component != null) component.switchCommand(this);
        }
        /// <summary>
        /// The text goes in title and nothing happens when component is null. The static
        /// ShowMessage depends on this guard.
        /// </summary>
        public void ShowMessage(string msgString)
        {
            cmd = cmd_SHOW_MESSAGE;
            title = msgString;
            if (component != null) component.switchCommand(this);
        }
        /// <summary>
        /// The text goes in title, as in ShowMessage.
        /// </summary>
        public void ShowMessageLimit(string msgString)
        {
            cmd = cmd_SHOW_MESSAGE_LIMIT;
            title = msgString;
            component.switchCommand(this);
        }
        /// <summary>
        /// True only when the "Query" reply entry is "1". No reply keeps "0" and returns false.
        /// </summary>
        public bool ShowQueryYesNo(string msgString)
        {
            cmd = cmd_SHOW_QUERY_YESNO;
            title = msgString;
            string rif = "0";
            Dictionary<string, string> parameters = component.switchCommand(this);
            if (!Object.Equals(parameters, null) && parameters.Count > 0) parameters.TryGetValue("Query", out rif);
            
            if (rif.Equals("1")) return true;
            else return false;
        }
        /// <summary>
        /// Returns "yes" when the reply is null or empty; otherwise it returns whatever string
        /// comes back under "Query".
        /// </summary>
        public string ShowQueryYesNoCancel(string msgString)
        {
            cmd = cmd_SHOW_QUERY_YESNOCANCEL;
            title = msgString;
            string rif = "yes";
            Dictionary<string, string> parameters = component.switchCommand(this);
            if (!Object.Equals(parameters, null) && parameters.Count > 0) parameters.TryGetValue("Query", out rif);

            return rif;
        }
        /// <summary>
        /// The message goes in title and the caption in name.
        /// </summary>
        public void ShowMessage(string msgString, string title)
        {
            cmd = cmd_SHOW_MESSAGE;
            this.title = msgString;
            this.name = title;
            component.switchCommand(this);
        }
        /// <summary>
        /// Sends type and ID with cmd_SHOW_PARAMETERSEDITOR.
        /// </summary>
        public void ShowParametersEditor(int ot_type, int objID)
        {
            cmd = cmd_SHOW_PARAMETERSEDITOR;
            this.ot_type = ot_type;
            this.objID = objID;
            component.switchCommand(this);
        }
        /// <summary>
        /// Sends type and ID with cmd_SHOW_SUBTIPOLOGIE.
        /// </summary>
        public void ShowSubTipologieEditor(int ot_type, int objID)
        {
            cmd = cmd_SHOW_SUBTIPOLOGIE;
            this.ot_type = ot_type;
            this.objID = objID;
            component.switchCommand(this);
        }
        /// <summary>
        /// Sends only the code.
        /// </summary>
        public void DoEvents()
        {
            cmd = cmd_DOEVENTS;
            component.switchCommand(this);
        }
        /// <summary>
        /// The template goes in filename and the mode in printmode.
        /// </summary>
        public void PrintProcess(string title, zenlelixPrintDocument.printDocDelegate pd, string template, int mode)
        {
            cmd = cmd_PRINT_PROCESS;
            this.title = title;
            this.pd = pd;
            this.filename = template;
            this.printmode = mode;
            component.switchCommand(this);
        }
        /// <summary>
        /// Fills ep only.
        /// </summary>
        public void ExecuteProcess(string title, executeProcessDelegate ep)
        {
            cmd = cmd_EXECUTE_PROCESS;
            this.title = title;
            this.ep = ep;
            component.switchCommand(this);
        }
        /// <summary>
        /// The int delegate goes in epI and the mode in param1.
        /// </summary>
        public void ExecuteProcess(string title, executeProcessDelegateI ep, int mode)
        {
            cmd = cmd_EXECUTE_PROCESS_I;
            this.title = title;
            this.epI = ep;
            this.param1 = mode;
            component.switchCommand(this);
        }
        /// <summary>
        /// The file name goes in param3.
        /// </summary>
        public void ExecuteProcess(string title, executeProcessDelegateS ep, string filename)
        {
            cmd = cmd_EXECUTE_PROCESS_S;
            this.title = title;
            this.epS = ep;
            this.param3 = filename;
            component.switchCommand(this);
        }
        /// <summary>
        /// Joins both strings with ";". For example, "data.csv" and "*.csv" give "data.csv;*.csv".
        /// </summary>
        public void ExecuteProcess(string title, executeProcessDelegateSS ep, string filename, string filter)
        {
            cmd = cmd_EXECUTE_PROCESS_SS;
            this.title = title;
            this.epSS = ep;
            this.param3 = filename + ";" + filter;
            component.switchCommand(this);
        }
        /// <summary>
        /// The mode goes in param1 and the string in param3.
        /// </summary>
        public void ExecuteProcess(string title, executeProcessDelegateIS ep, int mode,string parameters)
        {
            cmd = cmd_EXECUTE_PROCESS_IS;
            this.title = title;
            this.epIS = ep;
            this.param1 = mode;
            this.param3 = parameters;
            component.switchCommand(this);
        }
        /// <summary>
        /// Instance form of the static int CalculateProcess.
        /// </summary>
        public void CalculateProcess(string title, executeProcess2DelegateI ep, int mode)
        {
            cmd = cmd_CALCULATE_PROCESS;
            this.title = title;
            this.ep2I = ep;
            this.param1 = mode;
            component.switchCommand(this);
        }
        /// <summary>
        /// Instance form of the static string CalculateProcess.
        /// </summary>
        public void CalculateProcess(string title, executeProcess2DelegateS ep, string parameters)
        {
            cmd = cmd_CALCULATE_PROCESS;
            this.title = title;
            this.ep2S = ep;
            this.param3 = parameters;
            component.switchCommand(this);
        }
        /// <summary>
        /// Uses its own code, cmd_CALCULATE_PROCESS_REFRESH, and passes the link and the CAD view.
        /// </summary>
        public void CalculateProcess(string title, executeProcess2DelegateRefresh fCalc, string objLink, IEdsCADView cadView)
        {
            cmd = cmd_CALCULATE_PROCESS_REFRESH;
            this.title = title;
            this.epRefresh = fCalc;
            this.link = objLink;
            this.cadView = cadView;
            component.switchCommand(this);
        }
        /// <summary>
        /// Sends the title with cmd_SIMULPLAYER.
        /// </summary>
        public void SimulPlayer(string title)
        {
            cmd = cmd_SIMULPLAYER;
            this.title = title;
            component.switchCommand(this);
        }
        /// <summary>
        /// Sends the title with cmd_SIMULGRAPH.
        /// </summary>
        public void SimulGraph(string title)
        {
            cmd = cmd_SIMULGRAPH;
            this.title = title;
            component.switchCommand(this);
        }
        /// <summary>
        /// The key is carried in title, as in ViewObjectsProperty.
        /// </summary>
        public void ModifyObjectsProperty(string key)
        {
            cmd = cmd_MODIFY_OBJECTSPROPERTY;
            title = key;
            component.switchCommand(this);
        }
        /// <summary>
        /// Sends type and index with cmd_SHOW_SENDMAIL.
        /// </summary>
        public void ShowSendMail(int ot_type, int index)
        {
            cmd = cmd_SHOW_SENDMAIL;
            this.ot_type = ot_type;
            this.index = index;
            component.switchCommand(this);
        }
        /// <summary>
        /// Sends type and index with cmd_SHOW_OBJECTOPTIONS.
        /// </summary>
        public void ShowObjectOptions(int ot_type, int index)
        {
            cmd = cmd_SHOW_OBJECTOPTIONS;
            this.ot_type = ot_type;
            this.index = index;
            component.switchCommand(this);
        }
        /// <summary>
        /// Returns the "Tipo" reply entry, or "0" when the reply is null or empty.
        /// </summary>
        public string SelectType(string title, string[] types)
        {
            cmd = cmd_SELECT_TYPE;
            this.title = title;
            this.list = types;
            string rif = "0";
            Dictionary<string, string> parameters = component.switchCommand(this);
            if (!Object.Equals(parameters, null) && parameters.Count > 0) parameters.TryGetValue("Tipo", out rif);
            return rif;
        }
        /// <summary>
        /// No command is built; the call goes straight to component.clearData.
        /// </summary>
        public static void ClearData(zenlelixComponent component, int ot_type)
        {
            component.clearData(ot_type);
        }
        /// <summary>
        /// No command is built; the call goes straight to component.LoadExternalData.
        /// </summary>
        public static void LoadExternalData(zenlelixComponent component, int ot_type, string filename)
        {
            component.LoadExternalData(ot_type, filename);
        }
        public static point3D[] EditLocalCoordsEditor(zenlelixComponent component, int ot_type, int objID, point3D[] points, uSdM_L udm_input, uSdM_L udm_output, bool bCoords2D)
        {
            // The component is passed as both receiver and sender.
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, component);
            cmd.cmd = cmd_EDIT_LOCAL_COORDS_EDITOR;
            cmd.ot_type = ot_type;
            cmd.objID = objID;
            cmd.points = points;
            cmd.udml = udm_input;
            cmd.udml2 = udm_output;
            cmd.bCoords2D = bCoords2D;
            component.switchCommand(cmd);
            // Returns cmd.points as it stands after dispatch: a new array if the host assigned
            // one, otherwise the caller's array.
            return cmd.points;
        }
        /// <summary>
        /// The coefficients go out in param3 and come back under "coeff". "[]" is returned when the
        /// reply is null.
        /// </summary>
        public static string EditPatternEditor(zenlelixComponent component, string coeffs)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, component);
            cmd.cmd = cmd_TIMEPATTERN_EDITOR;
            cmd.param3 = coeffs;
            Dictionary<string, string> parameters = component.switchCommand(cmd);
            string stringa = "[]";
            if(parameters!=null) parameters.TryGetValue("coeff", out stringa);
            return stringa;
        }

        /// <summary>
        /// Same reply key and "[]" default as EditPatternEditor, but for the time-series editor.
        /// </summary>
        public static string EditTimeSeriesEditor(zenlelixComponent component, string coeffs)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, component);
            cmd.cmd = cmd_TIMESERIES_EDITOR;
            cmd.param3 = coeffs;
            Dictionary<string, string> parameters = component.switchCommand(cmd);
            string stringa = "[]";
            parameters.TryGetValue("coeff", out stringa);
            return stringa;
        }
        /// <summary>
        /// Returns the reply's keys, not its values, in the dictionary's enumeration order. A null
        /// or empty reply gives an empty array.
        /// </summary>
        public static string[] IncludeObjectsEditor(zenlelixComponent component, zenlelixObject obj, string[] list)
        {
            List<string> rif = new List<string>();
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, component);
            cmd.cmd = cmd_INCLUDE_OBJECT_EDITOR;
            cmd.list = list;
            cmd.zenlelixObj = obj;
            Dictionary<string, string> parameters = component.switchCommand(cmd);
            if (!Object.Equals(parameters, null) && parameters.Count > 0)
            {
                foreach (string k in parameters.Keys) // select to keep order
                {
                    rif.Add(k);
                }
            }
            return rif.ToArray();
        }
        // select di un oggetto / numero questo come valore di ritorno.
        public static object SelectObjectEditor(zenlelixObject obj, zenlelixObject obj_parent, string key)
        {
            object rif = null;
            zenlelixActionCommand cmd = new zenlelixActionCommand(obj.component, obj);
            cmd.cmd = cmd_SELECT_OBJECT_EDITOR;
            cmd.zenlelixObj = obj;
            cmd.zenlelixObjParent = obj_parent;
            cmd.text = key;
            Dictionary<string, string> parameters = obj.component.switchCommand(cmd);
            if (parameters != null && parameters.Count == 2)
            {
                string scomponent = "";
                string sobject = "";
                parameters.TryGetValue("zenlelixComponent", out scomponent);
                parameters.TryGetValue("zenlelixObject", out sobject);
                int i_cmp = Convert.ToInt16(scomponent);
                if (!sobject.Equals("") && i_cmp > 0 && !(i_cmp > obj_parent.component.components.Count))
                    rif = zenlelixObjectLink.getZenlelixObject(obj_parent.component.components[i_cmp - 1], sobject);
            }
            return rif;
        }
        /// <summary>
        /// The reply must have exactly two entries, "Lat" and "Long". They come back as {Lat,
        /// Long}, or as null when either is empty.
        /// </summary>
        public static double[] getMapPoint(zenlelixComponent component, object sender, point2D center)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = zenlelixActionCommand.cmd_GETMAP_POINT;
            cmd.pt = center;
            Dictionary<string, string> pr = component.switchCommand(cmd);
            if (pr != null && pr.Count == 2)
            {
                string x = "";
                string y = "";
                pr.TryGetValue("Lat", out x);
                pr.TryGetValue("Long", out y);
                if (x != "" && y != "")
                    return new double[] { Convert.ToDouble(x), Convert.ToDouble(y) };
            }
            return null;
        }
        /// <summary>
        /// The reply must have exactly four entries. They are returned in the order Lat1, Long1,
        /// Lat2, Long2.
        /// </summary>
        public static double[] getMapBBox(zenlelixComponent component, object sender, point2D center)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = zenlelixActionCommand.cmd_GETMAP_BBOX;
            cmd.pt = center;
            Dictionary<string, string> pr = component.switchCommand(cmd);
            if (pr != null && pr.Count == 4)
            {
                string x1 = "";
                string y1 = "";
                string x2 = "";
                string y2 = "";
                pr.TryGetValue("Lat1", out x1);
                pr.TryGetValue("Long1", out y1);
                pr.TryGetValue("Lat2", out x2);
                pr.TryGetValue("Long2", out y2);
                if (x1 != "" && y1 != "" && x2 != "" && y2 != "")
                    return new double[] { Convert.ToDouble(x1), Convert.ToDouble(y1), Convert.ToDouble(x2), Convert.ToDouble(y2) };
            }
            return null;
        }
        // comandi di controllo program.
        public static void updateRegister(zenlelixComponent component, object sender)
        {
            // Skips dispatch when component is null.
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = zenlelixActionCommand.cmd_UPDATE_REGISTER;
            if (component != null) component.switchCommand(cmd);
        }
        /// <summary>
        /// Skips dispatch when component is null.
        /// </summary>
        public static void checkAuthenticate(zenlelixComponent component, object sender)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, sender);
            cmd.cmd = zenlelixActionCommand.cmd_CHECK_AUTHENTICATE;
            if (component != null) component.switchCommand(cmd);
        }

        /// <summary>
        /// Sends this command as it stands, typically after the five-argument constructor; nothing
        /// happens when component is null.
        /// </summary>
        public void switchCommand()
        {
            if (component != null) component.switchCommand(this);
        }
     }
}
