/*
 * Builds and runs the millesimal-table calculation for a model. It seeds and loads the coefficient
 * records, spreads their descriptions and defaults to units, vani and outdoor areas, checks the
 * model, and hands everything to a TabMil engine. The loaded choice lists are static arrays that
 * csiUnitaImmobiliare, csiVano and csiAreaEsterna are pointed at, so the instance that loads last
 * sets the choices for all of them. A run goes through check first, which rewrites every unit and
 * vano coefficient, then through calculate, which feeds tables, units, outdoor areas and vani into
 * TabMil and replaces the stored results. The print methods turn those results into documents
 * through csiPrintDocument templates.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Design;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Linq;
using static selbeZa.Anagrafica;

namespace selbeZa
{
    /// <summary>
    /// Calculation object of a model; isSingle returns true. Besides driving the calculation, it
    /// keeps a default description for each coefficient type, chosen when the coefficients are
    /// loaded.
    /// </summary>
    public class csiCalcoloTabMil : csiObject
    {
        //Campi per le liste dei valori delle variabili che sono vettori nella classe java
        internal static string[] _ListofAnagrafica;
        /// <summary>
        /// These lists are static and get handed by reference to csiUnitaImmobiliare,
        /// csiVano and csiAreaEsterna. Reloading them on any instance therefore changes the
        /// choices every such object offers. Slot 0 always holds "(non assegnato)".
        /// </summary>
        public static string[] _ListofDestinazioneUI;
        public static string[] _ListofPosizionePianoUI;
        public static string[] _ListofFunzionalitaUI;
        public static string[] _ListofOrientamentoVano;
        public static string[] _ListofLuminositaVano;
        public static string[] _ListofProspettoVano;
        public static string[] _ListofAltezzaInternaVano;
        public static string[] _ListofUtilizzazioneVano;
        public static string[] _ListofUtilizzazioneAreaEsterna;
        /// <summary>
        /// Per-instance defaults, one per coefficient type, that setDefaultMillesimi copies into
        /// objects still holding the placeholder. LoadCoefficientiMillesimi replaces each one only
        /// while it still equals "(non assegnato)", so a default picked once survives later reloads
        /// on the same instance.
        /// </summary>
        public string _destinazioneUI = "(non assegnato)";
        public string _posizionePianoUI = "(non assegnato)";
        public string _funzionalitaUI = "(non assegnato)";
        public string _orientamentoVano = "(non assegnato)";
        public string _luminositaVano = "(non assegnato)";
        public string _prospettoVano = "(non assegnato)";
        public string _altezzaVano = "(non assegnato)";
        public string _utilizzazioneVano = "(non assegnato)";
        public string _utilizzazioneAreaEsterna = "(non assegnato)";

        // Initializes an instance of this class
        public csiCalcoloTabMil(csiComponent component) : base(component,0) { }
        //Constructor
        public csiCalcoloTabMil(csiComponent component, int index) : base(component, index)
        {
            // init reads the anagrafica names, applies the component defaults and loads the
            // coefficient lists. The constructor that takes only the component passes index 0 and
            // never calls init, so it leaves every static list as it was.
            init();
        }
        //Constructor
        public csiCalcoloTabMil(csiComponent component, int index, bool bInit) : base(component, index)
        {
            // With bInit false the object is built without reading any data table and without
            // replacing the shared static lists.
            if (bInit) init();
        }
        //Setting dei campi  della tabella calcolo millesimi al valore di default
        public override void setDefault()
        {
            base.setDefault();
        }
        // Initializes this instance of this class
        public override void init()
        {
            // Fills the shared _ListofAnagrafica from the Nominativo column, row i-1 into slot
            // i-1, so the array length equals the row count. When the table is absent, the
            // previous list is kept. A DBNull Nominativo makes the string cast throw.
            System.Data.DataTable dt = component.getDataTable(ID_ANAGRAFICA);
            if (dt != null)
            {
                _ListofAnagrafica = new string[dt.Rows.Count];
                for (int i = 1; i <= dt.Rows.Count; i++)
                    _ListofAnagrafica[i - 1] = (string)dt.Rows[i - 1]["Nominativo"];
            }
            component.setDefault(this);
            // Loading the coefficients last re-points the static choice lists of units and vani to
            // freshly built arrays each time an instance is initialised.
            LoadCoefficientiMillesimi();
        }
        //Restituisce il nome dell'oggetto 
        public override string objectName()
        {
            return "CalcoloTabMil";
        }
        public override int csiType()
        {
            return (int)ObjectType.OBJECT_TABMIL_CALCOLO;
        }
        //Verifica se l'oggetto è una tabella
        public override bool isSingle()
        {
            return true;
        }
        /// <summary>
        /// Property-grid lookup hook. Only the Tecnico variable opens a selection list over the
        /// anagrafica archive; every other variable gets its incoming value back unchanged.
        /// </summary>
        public override string find(Object sender, string varname, string value)
        {
            if (varname.Equals("Tecnico"))
            {
                csiAnagrafica a = (csiAnagrafica)csiActionCommand.SelectByListEditor(component.getCmpBase("anagrafica"), this, "Seleziona da lista anagrafica", Anagrafica.ID_DESC, "", true, component.getCmpArchivio("anagrafica"), false);
                if (a != null)
                {
                    // Picking a person also copies the description of that record's
                    // OrdineProfessionale into this object's OrdineProfessionale, as a side effect
                    // of the lookup. Returning its Nominativo sets Tecnico, while an empty
                    // selection returns "" and so clears it.
                    if (!a.OrdineProfessionale.Equals("")) OrdineProfessionale = a.OrdineProfessionale.descrizione;
                    return a.Nominativo;
                }
                else return "";
            }
            else
                return value;
        }
        //Associa l'icona in base all'oggetto passato
        public override int getIcon(int mode)
        {
            return S.IMG_CALCOLOTABLEMIL;
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Extends the base command set. The dictionary is keyed by title, so a title already
            // used by the base class makes Add throw. ExecuteAction later finds the chosen command
            // again by its title.
            Dictionary<string, csiActionCommand> cmds = base.getCommands();
            csiActionCommand cmd = null;

            cmd = new csiActionCommand(component, this);
            cmd.cmd = csiActionCommand.OPEN;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Proprietà";
            cmd.icon = S.IMG_PROPERTIES;
            cmd.bCADView = true;
            cmd.bDataListView = true;
            cmd.bGISView = true;
            cmds.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = S.OPEN_EDIT;
            cmd.ot_type = (int)ObjectType.OBJECT_TABMIL_TABELLA;
            cmd.title = "Definizione tabelle";
            cmd.icon = S.IMG_DIVIDEREDIT;
            cmd.bDataEditView = true;
            cmds.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            // Check and Calcola get their ids from the dictionary size at the moment they are
            // added. With an empty base set, Proprietà and Definizione tabelle come first and
            // these two become 3 and 4. Only these two carry bSend2obj and are handled by title in
            // ExecuteAction; the other entries use fixed OPEN or OPEN_EDIT codes with a target
            // object type.
            cmd.cmd = cmds.Count + 1;
            cmd.bSend2obj = true;
            cmd.title = "Check";
            cmd.icon = S.IMG_CHECK;
            cmd.bDataEditView = true;
            cmds.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = cmds.Count + 1;
            cmd.bSend2obj = true;
            cmd.title = "Calcola";
            cmd.icon = S.IMG_CALC;
            cmd.bDataEditView = true;
            cmds.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = S.OPEN_EDIT;
            cmd.ot_type = (int)ObjectType.OBJECT_TABMIL_MILLESIMI_UNITA;
            cmd.title = "Millesimi per unità";
            cmd.icon = S.IMG_HOUSEBLUE;
            cmd.bDataEditView = true;
            cmds.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = S.OPEN_EDIT;
            cmd.ot_type = (int)ObjectType.OBJECT_TABMIL_MILLESIMI_VANO;
            cmd.title = "Millesimi per vano";
            cmd.icon = S.IMG_DOOR;
            cmd.bDataEditView = true;
            cmds.Add(cmd.title, cmd);
            return cmds;
        }
        // Executes the action if exists and returns true if the action is valid
        public override bool ExecuteAction(Object sender, int action, int param1, int param2, string param3)
        {
            // The base class gets the first chance; only actions it does not handle are matched
            // here. BACK is accepted with no work. For the other actions, the key is the title of
            // the command whose id matches the action. The match uses Contains, so any title
            // containing "Check" or "Calcola" triggers that branch.
            if (base.ExecuteAction(sender, action, param1, param2, param3))
                return true;
            string key = component.getCommandKey(getCommands(), action);
            if (action == csiActionCommand.BACK)
            {
                return true;
            }
            else
            if (key.Contains("Check"))
            {
                csiActionCommand cmd = new csiActionCommand(component, sender);
                try
                {
                    // check runs inside ExecuteProcess. An exception thrown from it is turned into
                    // an error message, and the action still counts as handled.
                    cmd.ExecuteProcess("Check", check);
                }
                catch (Exception ex)
                {
                    cmd.ShowError("Impossibile eseguire il check: " + ex.Message);
                }
                return true;
            }
            else
            if (key.Contains("Calcola"))
            {
                csiActionCommand cmd = new csiActionCommand(component, sender);
                try
                {
                    cmd.ExecuteProcess("Calcolo tabelle", calculate);
                }
                catch (Exception ex)
                {
                    cmd.ShowError("Impossibile calcolare le tabelle: " + ex.Message);
                }
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Seeds the standard coefficient records. Each call creates a record only when no record
        /// with the same Descrizione and Tipo exists, so values edited by the user are never
        /// overwritten and repeated calls add nothing. A seeded value becomes a default only
        /// through LoadCoefficientiMillesimi, which picks the first description of each type whose
        /// Valore equals 1.
        /// </summary>
        public void CheckCoefficientiMillesimi()
        {

            checkCoefficienteUnitàMillesimi("buona", "Funzionalità", 1.03);
            checkCoefficienteUnitàMillesimi("normale", "Funzionalità", 1.00);
            checkCoefficienteUnitàMillesimi("ottima", "Funzionalità", 1.05);
            checkCoefficienteUnitàMillesimi("pessima", "Funzionalità", 0.90);
            checkCoefficienteUnitàMillesimi("scadente", "Funzionalità", 0.95);

            checkCoefficienteUnitàMillesimi("piano interrato", "Piano", 0.95);
            checkCoefficienteUnitàMillesimi("piano terra", "Piano", 0.98);
            checkCoefficienteUnitàMillesimi("piano basso", "Piano", 1.00);
            checkCoefficienteUnitàMillesimi("piano intermedio", "Piano", 1.00);
            checkCoefficienteUnitàMillesimi("piano alto", "Piano", 1.05);
            checkCoefficienteUnitàMillesimi("piano attico", "Piano", 1.10);

            checkCoefficienteUnitàMillesimi("abitazioni residenziali", "Destinazione", 1.00);
            checkCoefficienteUnitàMillesimi("autorimesse comuni", "Destinazione", 0.30);
            checkCoefficienteUnitàMillesimi("magazzini", "Destinazione", 0.80);
            checkCoefficienteUnitàMillesimi("negozi", "Destinazione", 1.50);
            checkCoefficienteUnitàMillesimi("laboratori", "Destinazione", 0.90);
            checkCoefficienteUnitàMillesimi("uffici", "Destinazione", 1.20);
            checkCoefficienteUnitàMillesimi("autorimessa", "Destinazione", 0.60);
            checkCoefficienteUnitàMillesimi("giardino", "Destinazione", 0.60);
            checkCoefficienteUnitàMillesimi("spazio comune", "Destinazione", 0.60);

            checkCoefficienteVanoMillesimi("N", "Orientamento", 0.95);
            checkCoefficienteVanoMillesimi("NW", "Orientamento", 0.96);
            checkCoefficienteVanoMillesimi("NE", "Orientamento", 0.96);
            checkCoefficienteVanoMillesimi("S", "Orientamento", 1.00);
            checkCoefficienteVanoMillesimi("SW", "Orientamento", 0.99);
            checkCoefficienteVanoMillesimi("SE", "Orientamento", 0.99);
            checkCoefficienteVanoMillesimi("E", "Orientamento", 0.99);
            checkCoefficienteVanoMillesimi("W", "Orientamento", 0.99);

            checkCoefficienteVanoMillesimi("Camera", "Utilizzazione", 1.00);
            checkCoefficienteVanoMillesimi("Cucina", "Utilizzazione", 1.00);
            checkCoefficienteVanoMillesimi("Bagno", "Utilizzazione", 1.00);
            checkCoefficienteVanoMillesimi("Balcone", "Utilizzazione", 0.60);
            checkCoefficienteVanoMillesimi("Loggia", "Utilizzazione", 0.60);
            checkCoefficienteVanoMillesimi("Cantina", "Utilizzazione", 0.50);
            checkCoefficienteVanoMillesimi("Corridoio", "Utilizzazione", 0.70);
            checkCoefficienteVanoMillesimi("Soggiorno", "Utilizzazione", 1.00);
            checkCoefficienteVanoMillesimi("Pranzo", "Utilizzazione", 1.00);
            checkCoefficienteVanoMillesimi("WC", "Utilizzazione", 1.00);
            checkCoefficienteVanoMillesimi("Ripostiglio", "Utilizzazione", 0.60);
            checkCoefficienteVanoMillesimi("Disimpegno", "Utilizzazione", 0.60);
            checkCoefficienteVanoMillesimi("Vano scala", "Utilizzazione", 0.60);
            checkCoefficienteVanoMillesimi("Autorimessa", "Utilizzazione", 0.60);
            checkCoefficienteVanoMillesimi("Ingresso", "Utilizzazione", 0.80);
            checkCoefficienteVanoMillesimi("Portico", "Utilizzazione", 1.00);

            checkCoefficienteVanoMillesimi("vano con luce diretta", "Luminosità", 1.00);
            checkCoefficienteVanoMillesimi("vano senza finestre", "Luminosità", 0.70);
            checkCoefficienteVanoMillesimi("vano interno", "Luminosità", 0.70);
            checkCoefficienteVanoMillesimi("autorimessa", "Luminosità", 0.80);
            checkCoefficienteVanoMillesimi("spazio esterno", "Luminosità", 1.00);

            checkCoefficienteVanoMillesimi("molto panoramica", "Prospetto", 1.20);
            checkCoefficienteVanoMillesimi("panoramica", "Prospetto", 1.10);
            checkCoefficienteVanoMillesimi("su strade normali", "Prospetto", 1.00);
            checkCoefficienteVanoMillesimi("su strade strette", "Prospetto", 0.99);
            checkCoefficienteVanoMillesimi("senza vedute o luci", "Prospetto", 0.75);

            checkCoefficienteVanoMillesimi("inferiore a 200 cm", "Altezza", 0.70);
            checkCoefficienteVanoMillesimi("da 200 a 270 cm", "Altezza", 0.80);
            checkCoefficienteVanoMillesimi("da 270 a 300 cm", "Altezza", 1.00);
            checkCoefficienteVanoMillesimi("oltre 300 cm", "Altezza", 1.05);

            checkCoefficienteAreaEsternaMillesimi("Area verde", "Utilizzazione", 0.1);
            checkCoefficienteAreaEsternaMillesimi("Cortile", "Utilizzazione", 0.0);
            checkCoefficienteAreaEsternaMillesimi("Parcheggio", "Utilizzazione", 0.0);
            checkCoefficienteAreaEsternaMillesimi("Strada", "Utilizzazione", 0.0);
            checkCoefficienteAreaEsternaMillesimi("Porticato", "Utilizzazione", 0.1);
            checkCoefficienteAreaEsternaMillesimi("Marciapiedi", "Utilizzazione", 0.0);
        }

        //Personalizza e/o seleziona valori di default
        public void setDefaultMillesimi(csiObject csiObj)
        {
            // Connects an object to the current coefficient lists and fills in defaults; a null
            // object is ignored. Vani and units get their static choice lists pointed at the
            // arrays held here. Then each property still equal to "(non assegnato)" takes this
            // instance's default, and properties already set keep their value.
            if (!Object.Equals(csiObj, null))
            {
                if (csiObj.csiType() == (int)ObjectType.OBJECT_VANO)
                {
                    csiVano._ListofOrientamento = _ListofOrientamentoVano;
                    csiVano._ListofProspetto = _ListofProspettoVano;
                    csiVano._ListofAltezzaInterna = _ListofAltezzaInternaVano;
                    csiVano._ListofLuminosita = _ListofLuminositaVano;
                    csiVano._ListofUtilizzazione = _ListofUtilizzazioneVano;

                    csiVano vano = (csiVano)csiObj;
                    // Worked case: with _orientamentoVano equal to "S", a vano whose Orientamento
                    // is still the placeholder becomes "S", while one already set to "N" stays
                    // "N".
                    if (vano.Orientamento.Equals("(non assegnato)"))
                        vano.Orientamento = _orientamentoVano;
                    if (vano.Prospetto.Equals("(non assegnato)"))
                        vano.Prospetto = _prospettoVano;
                    if (vano.AltezzaInterna.Equals("(non assegnato)"))
                        vano.AltezzaInterna = _altezzaVano;
                    if (vano.Luminosità.Equals("(non assegnato)"))
                        vano.Luminosità = _luminositaVano;
                    if (vano.Utilizzazione.Equals("(non assegnato)"))
                        vano.Utilizzazione = _utilizzazioneVano;
                }
                else if (csiObj.csiType() == (int)ObjectType.OBJECT_UNITA_IMMOBILIARI)
                {
                    csiUnitaImmobiliare._ListofDestinazione = _ListofDestinazioneUI;
                    csiUnitaImmobiliare._ListofPosizionePiano = _ListofPosizionePianoUI;
                    csiUnitaImmobiliare._ListofFunzionalita = _ListofFunzionalitaUI;

                    csiUnitaImmobiliare UI = (csiUnitaImmobiliare)csiObj;
                    if (UI.Destinazione.Equals("(non assegnato)"))
                        UI.Destinazione = _destinazioneUI;
                    if (UI.PosizionePiano.Equals("(non assegnato)"))
                        UI.PosizionePiano = _posizionePianoUI;
                    if (UI.Funzionalità.Equals("(non assegnato)"))
                        UI.Funzionalità = _funzionalitaUI;
                }

                // Outdoor areas only get their choice list linked; nothing is written into the
                // area's Utilizzazione.
                if (csiObj.csiType() == (int)ObjectType.OBJECT_AREAESTERNA)
                {
                    csiAreaEsterna._ListofUtilizzazione = _ListofUtilizzazioneAreaEsterna;

                    csiAreaEsterna area = (csiAreaEsterna)csiObj;
                }
            }
        }
        /// <summary>
        /// Rebuilds every coefficient choice list from the stored coefficient records and chooses
        /// the defaults. For each Tipo the array is sized to the count of records of that Tipo plus
        /// one. The loop then puts each matching record into the next free slot after slot 0, in
        /// storage order. That count and the records the loop meets must agree, because each match
        /// takes one slot. Records with any other Tipo are ignored.
        /// </summary>
        public void LoadCoefficientiMillesimi()
        {
            //Popolo le liste con quello che c'è nel database
            int o = component.getDataCount((int)ObjectType.OBJECT_COEFFICIENTIUNITATM, "Tipo", "Funzionalità");
            _ListofFunzionalitaUI = new string[o + 1];
            _ListofFunzionalitaUI[0] = "(non assegnato)";
            int y = component.getDataCount((int)ObjectType.OBJECT_COEFFICIENTIUNITATM, "Tipo", "Destinazione");
            _ListofDestinazioneUI = new string[y + 1];
            _ListofDestinazioneUI[0] = "(non assegnato)";
            int u = component.getDataCount((int)ObjectType.OBJECT_COEFFICIENTIUNITATM, "Tipo", "Piano");
            _ListofPosizionePianoUI = new string[u + 1];
            _ListofPosizionePianoUI[0] = "(non assegnato)";
            // The loop walks unit coefficient objects 1 to the total count, with one running slot
            // index per Tipo. Every index starts at 1 because slot 0 holds the placeholder.
            for (int i = 1, indexFunzionalita = 1, indexDestinazione = 1, indexPosizionePiano = 1; i <= component.getDataCount((int)ObjectType.OBJECT_COEFFICIENTIUNITATM); i++)
            {
                csiCoefficienteUnitaTabMil coeff = (csiCoefficienteUnitaTabMil)component.getObject((int)ObjectType.OBJECT_COEFFICIENTIUNITATM, i);
                if (coeff.Tipo.Equals("Funzionalità"))
                {
                    _ListofFunzionalitaUI[indexFunzionalita] = coeff.Descrizione;
                    indexFunzionalita++;
                    // A default is the first description of its type with Valore exactly 1. If
                    // Funzionalità records come back as buona (1.03), normale (1.00), ottima
                    // (1.05), then buona is listed but skipped and normale becomes the default. A
                    // type with no value of 1 keeps "(non assegnato)".
                    if (_funzionalitaUI.Equals("(non assegnato)") && coeff.Valore == 1)
                        _funzionalitaUI = coeff.Descrizione;
                }
                else if (coeff.Tipo.Equals("Destinazione"))
                {
                    _ListofDestinazioneUI[indexDestinazione] = coeff.Descrizione;
                    indexDestinazione++;
                    if (_destinazioneUI.Equals("(non assegnato)") && coeff.Valore == 1)
                        _destinazioneUI = coeff.Descrizione;
                }
                else if (coeff.Tipo.Equals("Piano"))
                {
                    _ListofPosizionePianoUI[indexPosizionePiano] = coeff.Descrizione;
                    indexPosizionePiano++;
                    if (_posizionePianoUI.Equals("(non assegnato)") && coeff.Valore == 1)
                        _posizionePianoUI = coeff.Descrizione;
                }
            }
            //associo la variabile di classe alle liste
            csiUnitaImmobiliare._ListofDestinazione = _ListofDestinazioneUI;
            csiUnitaImmobiliare._ListofFunzionalita = _ListofFunzionalitaUI;
            csiUnitaImmobiliare._ListofPosizionePiano = _ListofPosizionePianoUI;

            int f = component.getDataCount((int)ObjectType.OBJECT_COEFFICIENTIVANOTM, "Tipo", "Orientamento");
            int g = component.getDataCount((int)ObjectType.OBJECT_COEFFICIENTIVANOTM, "Tipo", "Prospetto");
            int h = component.getDataCount((int)ObjectType.OBJECT_COEFFICIENTIVANOTM, "Tipo", "Altezza");
            int p = component.getDataCount((int)ObjectType.OBJECT_COEFFICIENTIVANOTM, "Tipo", "Luminosità");
            int s = component.getDataCount((int)ObjectType.OBJECT_COEFFICIENTIVANOTM, "Tipo", "Utilizzazione");
            _ListofOrientamentoVano = new string[f + 1];
            _ListofOrientamentoVano[0] = "(non assegnato)";
            _ListofProspettoVano = new string[g + 1];
            _ListofProspettoVano[0] = "(non assegnato)";
            _ListofAltezzaInternaVano = new string[h + 1];
            _ListofAltezzaInternaVano[0] = "(non assegnato)";
            _ListofLuminositaVano = new string[p + 1];
            _ListofLuminositaVano[0] = "(non assegnato)";
            _ListofUtilizzazioneVano = new string[s + 1];
            _ListofUtilizzazioneVano[0] = "(non assegnato)";
            // Same scheme for vani, with five Tipo values: Orientamento, Prospetto, Altezza,
            // Luminosità and Utilizzazione. The Tipo for the internal height list is "Altezza",
            // the same string calcCoeffVano queries with.
            for (int i = 1, indexOrientamentoVano = 1, indexProspettoVano = 1, indexAltezzaInternaVano = 1, indexLuminositaVano = 1, indexUtilizzazioneVano = 1; i <= component.getDataCount((int)ObjectType.OBJECT_COEFFICIENTIVANOTM); i++)
            {
                csiCoefficienteVanoTabMil coeff = (csiCoefficienteVanoTabMil)component.getObject((int)ObjectType.OBJECT_COEFFICIENTIVANOTM, i);
                if (coeff.Tipo.Equals("Orientamento"))
                {
                    _ListofOrientamentoVano[indexOrientamentoVano] = coeff.Descrizione;
                    indexOrientamentoVano++;
                    if (_orientamentoVano.Equals("(non assegnato)") && coeff.Valore == 1)
                        _orientamentoVano = coeff.Descrizione;
                }
                else if (coeff.Tipo.Equals("Prospetto"))
                {
                    _ListofProspettoVano[indexProspettoVano] = coeff.Descrizione;
                    indexProspettoVano++;
                    if (_prospettoVano.Equals("(non assegnato)") && coeff.Valore == 1)
                        _prospettoVano = coeff.Descrizione;
                }
                else if (coeff.Tipo.Equals("Altezza"))
                {
                    _ListofAltezzaInternaVano[indexAltezzaInternaVano] = coeff.Descrizione;
                    indexAltezzaInternaVano++;
                    if (_altezzaVano.Equals("(non assegnato)") && coeff.Valore == 1)
                        _altezzaVano = coeff.Descrizione;
                }
                else if (coeff.Tipo.Equals("Luminosità"))
                {
                    _ListofLuminositaVano[indexLuminositaVano] = coeff.Descrizione;
                    indexLuminositaVano++;
                    if (_luminositaVano.Equals("(non assegnato)") && coeff.Valore == 1)
                        _luminositaVano = coeff.Descrizione;
                }
                else if (coeff.Tipo.Equals("Utilizzazione"))
                {
                    _ListofUtilizzazioneVano[indexUtilizzazioneVano] = coeff.Descrizione;
                    indexUtilizzazioneVano++;
                    if (_utilizzazioneVano.Equals("(non assegnato)") && coeff.Valore == 1)
                        _utilizzazioneVano = coeff.Descrizione;
                }
            }
            //associo la variabile di classe alle liste
            csiVano._ListofAltezzaInterna = _ListofAltezzaInternaVano;
            csiVano._ListofLuminosita = _ListofLuminositaVano;
            csiVano._ListofOrientamento = _ListofOrientamentoVano;
            csiVano._ListofUtilizzazione = _ListofUtilizzazioneVano;
            csiVano._ListofProspetto = _ListofProspettoVano;

            // Outdoor areas only use the "Utilizzazione" type. Only the static list here is
            // filled; csiAreaEsterna is pointed at it from setDefaultMillesimi.
            int q = component.getDataCount((int)ObjectType.OBJECT_COEFFICIENTIAREAESTERNATM, "Tipo", "Utilizzazione");
            // The outdoor-area list has one slot per Utilizzazione record plus the placeholder;
            // records with other Tipo values never reach it.
            _ListofUtilizzazioneAreaEsterna = new string[q + 1];
            _ListofUtilizzazioneAreaEsterna[0] = "(non assegnato)";
            for (int i = 1, indexUtilizzazioneAreaEsterna = 1; i <= component.getDataCount((int)ObjectType.OBJECT_COEFFICIENTIAREAESTERNATM); i++)
            {
                csiCoefficienteAreaEsternaTabMil coeff = (csiCoefficienteAreaEsternaTabMil)component.getObject((int)ObjectType.OBJECT_COEFFICIENTIAREAESTERNATM, i);
                if (coeff.Tipo.Equals("Utilizzazione"))
                {
                    _ListofUtilizzazioneAreaEsterna[indexUtilizzazioneAreaEsterna] = coeff.Descrizione;
                    indexUtilizzazioneAreaEsterna++;
                    if (_utilizzazioneAreaEsterna.Equals("(non assegnato)") && coeff.Valore == 1)
                        _utilizzazioneAreaEsterna = coeff.Descrizione;
                }
            }
        }
        /// <summary>
        /// Creates a unit coefficient with the given description, type and value unless one with
        /// the same Descrizione and Tipo already exists; an existing record keeps its own Valore.
        /// The new object gets its data row and defaults before the three fields are set, and only
        /// then is it added to the component.
        /// </summary>
        public void checkCoefficienteUnitàMillesimi(string Descrizione, string Tipo, double value)
        {
            csiCoefficienteUnitaTabMil Coefficiente = (csiCoefficienteUnitaTabMil)component.getObject((int)ObjectType.OBJECT_COEFFICIENTIUNITATM, "Descrizione",
                                                                                                      Descrizione, "Tipo", Tipo);
            if (Object.Equals(Coefficiente, null))
            {
                Coefficiente = new csiCoefficienteUnitaTabMil(component);
                if (Coefficiente != null)
                {
                    // setDefault runs before the three assignments, so whatever defaults it writes
                    // cannot replace Descrizione, Tipo or Valore.
                    Coefficiente.createDataRow();
                    Coefficiente.setDefault();
                    Coefficiente.Descrizione = Descrizione;
                    Coefficiente.Tipo = Tipo;
                    Coefficiente.Valore = value;
                    component.addNewObject(Coefficiente);
                }
            }
        }
        /// <summary>
        /// Vano counterpart of the unit seeding method, working on the vano coefficient records; an
        /// existing pair is left as it is.
        /// </summary>
        public void checkCoefficienteVanoMillesimi(string Descrizione, string Tipo, double value)
        {
            //Select all data objects that have the same parameters as specified
            csiCoefficienteVanoTabMil Coefficiente = (csiCoefficienteVanoTabMil)component.getObject((int)ObjectType.OBJECT_COEFFICIENTIVANOTM, "Descrizione",
                                                                                                      Descrizione, "Tipo", Tipo);
            if (Object.Equals(Coefficiente, null))
            {
                //Create new coefficient if there are no coeff with same info
                Coefficiente = new csiCoefficienteVanoTabMil(component);
                Coefficiente.createDataRow();
                Coefficiente.setDefault();
                Coefficiente.Descrizione = Descrizione;
                Coefficiente.Tipo = Tipo;
                Coefficiente.Valore = value;
                component.addNewObject(Coefficiente);
            }
        }
        /// <summary>
        /// Outdoor-area counterpart. Here the seeded values include 0.0, which getCoeffAreaEsterna
        /// returns as is.
        /// </summary>
        public void checkCoefficienteAreaEsternaMillesimi(string Descrizione, string Tipo, double value)
        {
            //Select all data objects that have the same parameters as specified
            csiCoefficienteAreaEsternaTabMil Coefficiente = (csiCoefficienteAreaEsternaTabMil)component.getObject((int)ObjectType.OBJECT_COEFFICIENTIAREAESTERNATM,
                                                                                                                  "Descrizione", Descrizione, "Tipo", Tipo);
            if (Object.Equals(Coefficiente, null))
            {
                //Create new coefficient if there are no coeff with same info
                Coefficiente = new csiCoefficienteAreaEsternaTabMil(component);
                Coefficiente.createDataRow();
                Coefficiente.setDefault();
                Coefficiente.Descrizione = Descrizione;
                Coefficiente.Tipo = Tipo;
                Coefficiente.Valore = value;
                component.addNewObject(Coefficiente);
            }
        }
        /// <summary>
        /// Looks up the coefficient row by Tipo and Descrizione and returns its Valore. A missing
        /// row yields 0, so a description with no record, such as the placeholder when no record
        /// carries it, makes any product built from it 0.
        /// </summary>
        public double getCoeffAreaEsterna(string tipo, string descrizione)
        {
            csiDataRow row = component.getCsiDataRow((int)ObjectType.OBJECT_COEFFICIENTIAREAESTERNATM, "Tipo", tipo, "Descrizione", descrizione);
            if (!Object.Equals(row, null)) return row.getD("Valore");
            return 0;
        }

        public double getCoeffVano(string tipo, string descrizione)
        {
            csiDataRow row = component.getCsiDataRow((int)ObjectType.OBJECT_COEFFICIENTIVANOTM, "Tipo", tipo, "Descrizione", descrizione);
            if (!Object.Equals(row, null)) return row.getD("Valore");
            return 0;
        }
        /// <summary>
        /// Same lookup against the unit coefficients; like getCoeffVano, it returns 0 for an
        /// unknown pair.
        /// </summary>
        public double getCoeffUnità(string tipo, string descrizione)
        {
            csiDataRow row = component.getCsiDataRow((int)ObjectType.OBJECT_COEFFICIENTIUNITATM, "Tipo", tipo, "Descrizione", descrizione);
            if (!Object.Equals(row, null)) return row.getD("Valore");
            return 0;
        }
        public void calcCoeffAreaEsterna(csiAreaEsterna area)
        {
            // An area's global coefficient is its Utilizzazione coefficient alone. With the seeded
            // values, a Cortile gets CoeffGlobale 0 and an Area verde 0.1.
            area.CoeffUtilizzazione = getCoeffAreaEsterna("Utilizzazione", area.Utilizzazione);
            area.CoeffGlobale = area.CoeffUtilizzazione;
        }
        public void calcCoeffUnita(csiUnitaImmobiliare unità)
        {
            unità.CoeffFunzionalità = getCoeffUnità("Funzionalità", unità.Funzionalità);
            unità.CoeffDestinazione = getCoeffUnità("Destinazione", unità.Destinazione);
            unità.CoeffPiano = getCoeffUnità("Piano", unità.PosizionePiano);
            // The global unit coefficient is the product of the three factors. Worked case with
            // seeded values: buona 1.03, negozi 1.50 and piano alto 1.05 give 1.03 × 1.50 × 1.05 =
            // 1.62225. One unassigned factor looks up as 0 and makes the product 0.
            unità.CoeffGlobale = unità.CoeffFunzionalità * unità.CoeffDestinazione * unità.CoeffPiano;
        }

        public void calcCoeffVano(csiVano vano)
        {
            // The vano coefficients are written only when the unit coefficient table has at least
            // one record; otherwise the vano keeps whatever values it had.
            if (component.getDataCount((int)ObjectType.OBJECT_COEFFICIENTIUNITATM) > 0)
            {
                vano.CoeffOrientamento = getCoeffVano("Orientamento", vano.Orientamento);
                vano.CoeffAltezzaInterna = getCoeffVano("Altezza", vano.AltezzaInterna);
                vano.CoeffProspetto = getCoeffVano("Prospetto", vano.Prospetto);
                vano.CoeffLuminosità = getCoeffVano("Luminosità", vano.Luminosità);
                vano.CoeffUtilizzazione = getCoeffVano("Utilizzazione", vano.Utilizzazione);
                // Product of five factors. Worked case: N 0.95, da 270 a 300 cm 1.00, su strade
                // normali 1.00, vano con luce diretta 1.00 and Cantina 0.50 give 0.95 × 0.50 =
                // 0.475.
                vano.CoeffGlobale = vano.CoeffOrientamento * vano.CoeffAltezzaInterna * vano.CoeffProspetto * vano.CoeffLuminosità * vano.CoeffUtilizzazione;
            }
        }
        public bool isMultiModel()
        {
            // The test compares the runtime type name as a string, so only a component whose exact
            // class name is csiMultiComponent counts; a subclass with another name does not.
            return component.GetType().Name.Equals("csiMultiComponent");
        }
        /// <summary>
        /// Checks the model and, along the way, recomputes and stores the coefficients of every
        /// vano and every unit, so it changes data even when it only warns. A multi-model component
        /// passes at once with no work. Missing units or missing vani stop it with a message and
        /// false. Unassigned properties, zero surfaces and empty units only add warnings, and the
        /// method still returns true.
        /// </summary>
        public bool check()
        {
            if (isMultiModel())
                return true;

            // Synchronization is switched off for the coefficient rewrites and switched back on
            // just before the final return.
            component.setSyncronize(false);
            int num = component.getDataCount((int)ObjectType.OBJECT_UNITA_IMMOBILIARI);
            if (num == 0)
            {
                csiActionCommand.ShowMessage(component, this, "Non sono presenti unità immobiliari!");
                return false;
            }
            int nvani = component.getDataCount((int)ObjectType.OBJECT_VANO);
            if (nvani == 0)
            {
                csiActionCommand.ShowMessage(component, this, "Non sono presenti vani!");
                return false;
            }
            for (int i = 1; i <= nvani; i++)
            {
                csiVano v = (csiVano)component.getObject((int)ObjectType.OBJECT_VANO, i);
                calcCoeffVano(v);

                if (v.Luminosità.Equals("(non assegnato)"))
                    component.addWarning("Al vano " + v.Nome + " non è stata assegnata la luminosità", v.csiType(), v.ID);
                if (v.Orientamento.Equals("(non assegnato)"))
                    component.addWarning("Al vano " + v.Nome + " non è stato assegnato l'orientamento", v.csiType(), v.ID);
                if (v.Prospetto.Equals("(non assegnato)"))
                    component.addWarning("Al vano " + v.Nome + " non è stato assegnato il prospetto", v.csiType(), v.ID);
                if (v.AltezzaInterna.Equals("(non assegnato)"))
                    component.addWarning("Al vano " + v.Nome + " non è stato assegnato l'altezza interna", v.csiType(), v.ID);
                if (v.Utilizzazione.Equals("(non assegnato)"))
                    component.addWarning("Al vano " + v.Nome + " non è stata assegnata l'utilizzazione", v.csiType(), v.ID);
                if (v.getSuperficie() == 0)
                    component.addWarning("Il vano " + v.Nome + " ha una superficie nulla", v.csiType(), v.ID);

                // Progress runs over vani and units together. With 3 vani and 2 units, vano 2
                // shows 2/5 × 100 = 40 and unit 1 shows (3+1)/5 × 100 = 80; the last unit brings
                // it to 100.
                component.executeProcess = Convert.ToInt16((Convert.ToDouble(i) / ((double)nvani + (double)num)) * 100);
                component.executeProcessLabel = "Vano " + i.ToString() + "/" + nvani.ToString();
            }
            for (int i = 1; i <= num; i++)
            {
                csiUnitaImmobiliare u = (csiUnitaImmobiliare)component.getObject((int)ObjectType.OBJECT_UNITA_IMMOBILIARI, i);
                calcCoeffUnita(u);

                if (u.Funzionalità.Equals("(non assegnato)"))
                    component.addWarning("All'unità " + u.Nome + " non è stata assegnata la funzionalità", u.csiType(), u.ID);
                if (u.PosizionePiano.Equals("(non assegnato)"))
                    component.addWarning("All'unità " + u.Nome + " non è stata assegnata la posizione del piano", u.csiType(), u.ID);
                if (u.Destinazione.Equals("(non assegnato)"))
                    component.addWarning("All'unità " + u.Nome + " non è stata assegnata la destinazione", u.csiType(), u.ID);
                // A unit is flagged when it has no vani and no assigned outdoor areas.
                if (u.getNumVani() == 0 && (Object.Equals(u.AreeEsterne, null) || u.AreeEsterne.Equals("")))
                    component.addWarning("L'unità " + u.Nome + " non ha alcun vano o pertinenza assegnati", u.csiType(), u.ID);

                component.executeProcess = Convert.ToInt16((Convert.ToDouble(nvani + i) / ((double)nvani + (double)num)) * 100);
                component.executeProcessLabel = "Unità " + i.ToString() + "/" + num.ToString();
            }

            int nareeEsterne = component.getDataCount((int)ObjectType.OBJECT_AREAESTERNA);

            component.setSyncronize(true);
            return true;
        }
        /// <summary>
        /// Full calculation. It runs check again, which also refreshes all coefficients, then
        /// requires at least one building and one vano. It opens a log named after the active model
        /// in the temp folder and loads a fresh TabMil engine in a fixed order: tables, units with
        /// their outdoor areas, vani. After calc, the stored per-vano and per-unit millesimi are
        /// cleared and rebuilt from the engine's vaniM and unitaM lists. A false return leaves the
        /// previous results untouched.
        /// </summary>
        public bool calculate()
        {
            double errore = 0;
            List<string> table_names = new List<string>();
            if (!check())
            {
                csiActionCommand.ShowMessage(component, this, "Effettuare prima il check per verificare la correttezza del modello!");
                return false;
            }
            //
            int nallocatio = component.getDataCount((int)ObjectType.OBJECT_ALLOCATOIO);
            int nedifici = component.getDataCount((int)ObjectType.OBJECT_BUILDING);
            int nUI = component.getDataCount((int)ObjectType.OBJECT_UNITA_IMMOBILIARI);
            int nVani = component.getDataCount((int)ObjectType.OBJECT_VANO);
            int nüAreaEsterna = component.getDataCount((int)ObjectType.OBJECT_AREAESTERNA);

            if (nedifici == 0)
            {
                csiActionCommand.ShowMessage(component, this, "Non è presente alcun edificio!");
                return false;
            }
            if (nVani == 0)
            {
                csiActionCommand.ShowMessage(component, this, "Non sono presenti vani!");
                return false;
            }

            // The log collects the table, unit and vano lines added below. It is stopped and saved
            // only at the end of a completed run.
            Log.init(component.getTempPath() + component.getActiveFileName(2) + "_mill.dat", true);
            Log.start();

            TabMil tabmil = new TabMil();

            //Aggiunta delle tabelle
            component.executeProcess = 0;
            component.executeProcessLabel = "Aggiunta tabelle";
            // Only tables whose Attiva is "true" are sent. Null entries are skipped before their
            // name is recorded, so they take no position.
            csiObject[] C = component.getObjects((int)ObjectType.OBJECT_TABMIL_TABELLA, "Attiva", "true");
            if (C != null)
            {
                for (int i = 1; i <= C.Length; i++)
                {
                    if (Object.Equals(C[i - 1], null)) continue;
                    csiTabellaTabMil t = (csiTabellaTabMil)C[i - 1];

                    // table_names records every active table in order, whatever its type, giving
                    // each a 1-based position. A combined table refers to earlier tables by that
                    // position: with active tables A, B and then C combining A and B, the engine
                    // receives positions 1 and 2. A name not yet listed when C is reached gives
                    // IndexOf -1, which becomes 0.
                    table_names.Add(t.Nome);
                    if (t.Tipo.Equals("Proprietà"))
                    {
                        tabmil.addTabellaProprietà(t.Nome, t.CoeffUnità, t.CoeffVano);
                        Log.add("Tabella proprietà: " + t.Nome);
                    }
                    else if (t.Tipo.Equals("Scala/Ascensore"))
                    {

                        // Stair or lift tables also pass the share tied to the property table, the
                        // share tied to height above ground, an excluded floor, and errore, which
                        // stays 0.
                        tabmil.addTabellaScalaAscensore(t.Nome, t.CoeffUnità, t.CoeffVano, t.PercTabellaProprietà, t.PercAltezzaSuolo, t.PianoEscluso, errore);
                        Log.add("Tabella scala/ascensore: " + t.Nome);
                    }
                    else if (t.Tipo.Equals("Condizionamento"))
                    {
                        // The four conditioning percentages must add up to exactly 100, for
                        // example 40 + 30 + 20 + 10. Any other sum aborts the whole calculation
                        // before anything is written.
                        double check = t.PercSupRadiante + t.PercVolume + t.PercDistanzaImpianto + t.PercSupInterna;
                        if (check != 100)
                        {
                            csiActionCommand.ShowMessage(component, this, "La tabella di condizionamento deve avere una percentuale totale pari a 100");
                            return false;
                        }
                        tabmil.addTabellaCondizionamento(t.Nome, t.PercSupRadiante, t.PercVolume, t.PercDistanzaImpianto, t.PercSupInterna);
                        Log.add("Tabella condizionamento: " + t.Nome);
                    }
                    else if (t.Tipo.Equals("Combinazione"))
                    {
                        // A combined table needs its two shares to total exactly 100, such as 60
                        // and 40.
                        double check = t.PercTabella1 + t.PercTabella2;
                        if (check != 100)
                        {
                            csiActionCommand.ShowMessage(component, this, "La tabella combinata deve avere una percentuale totale pari a 100");
                            return false;
                        }
                        tabmil.addTabellaCombinata(t.Nome, table_names.IndexOf(t.Tabella1) + 1, t.PercTabella1, table_names.IndexOf(t.Tabella2) + 1, t.PercTabella2);
                        Log.add("Tabella combinazione: " + t.Nome);
                    }
                }
            }
            else
            {
                csiActionCommand.ShowMessage(component, this, "Non è presente alcuna tabella");
                return false;
            }
            C = null;

            //Aggiunta unità immobiliari
            component.executeProcess = 5;
            component.executeProcessLabel = "Aggiunta unità";
            // Each unit is recalculated before its global coefficient and tables are read. The
            // index returned by addUnità links the unit's outdoor areas to it inside the engine.
            C = component.getObjects((int)ObjectType.OBJECT_UNITA_IMMOBILIARI);
            if (C != null)
            {
                for (int i = 1; i <= C.Length; i++)
                {
                    csiUnitaImmobiliare unit = (csiUnitaImmobiliare)C[i - 1];
                    unit.recalc("");

                    // Aggiungi unità
                    int index = tabmil.addUnità(unit.Nome, unit.CoeffGlobale, unit.Tabelle, unit.quota_pc, unit.Piano, unit.DistanzaImpianto);
                    Log.add("Unità: " + unit.Nome + " coeff=" + unit.CoeffGlobale + " tabelle=" + unit.Tabelle);
                    // Aggiungi aree esterne all'unità
                    if (!Object.Equals(unit.AreeEsterne, null))
                    {
                        for (int j = 1; j <= unit.AreeEsterne.Length; j++)
                        {
                            string name = unit.AreeEsterne[j - 1];
                            // Only entries prefixed with "AreaEsterna." are treated as areas. The
                            // prefix is 12 characters long, so "AreaEsterna.Giardino1" becomes
                            // "Giardino1". Other entries, and names with no matching area row, are
                            // skipped silently.
                            if (name.StartsWith("AreaEsterna.")) name = name.Substring(12);
                            else continue;

                            csiDataRow row = component.getCsiDataRow((int)ObjectType.OBJECT_AREAESTERNA, "AreaEsterna", "Nome", name);
                            if (Object.Equals(row, null)) continue;
                            string utilizzazione = row.get("Utilizzazione");
                            double superficie = 0;
                            double coeff = 1;
                            superficie = row.getD("SupArea");
                            coeff = row.getD("CoeffGlobale");
                            string tabelle = row.get("Tabelle");
                            tabmil.addAreaEsterna(name, utilizzazione, unit.Nome, index, coeff, superficie, tabelle);

                        }
                    }
                }
            }
            C = null;

            // Aggiunge i vani agli edifici
            component.executeProcess = 30;
            component.executeProcessLabel = "Aggiunta vani";
            for (int i = 1; i <= nVani; i++)
            {
                component.executeProcessLabel = "Aggiunta vano(" + i.ToString() + ")";

                // Legge i dati del vano
                csiVano vano = (csiVano)component.getObject((int)ObjectType.OBJECT_VANO, i, true);
                vano.recalc("");

                csiDataRow row = component.getCsiDataRow((int)ObjectType.OBJECT_VANO, i, "Vano");
                string vname = row.get("Nome");
                string vtipo = row.get("Tipo");
                string uname = row.get("Unita");
                string plname = row.get("Piano");

                // A vano is sent to the engine only when its Unita names an existing unit and its
                // Piano names an existing floor. Otherwise a warning carrying the vano row ID is
                // added and the vano is skipped.
                csiDataRow UInRow = component.getCsiDataRow((int)ObjectType.OBJECT_UNITA_IMMOBILIARI, "UnitaImmobiliare", "Nome", uname);
                if (Object.Equals(UInRow, null))
                {
                    component.addWarning("Il vano: " + vname + " non appartiene ad una unità immobiliare", (int)ObjectType.OBJECT_VANO, row.getI("ID"));
                    continue;
                }

                csiDataRow plRow = component.getCsiDataRow((int)ObjectType.OBJECT_BUILD_PIANO, "Piano", "Nome", plname);
                // Controlla che il vano possegga un piano
                if (Object.Equals(plRow, null))
                {
                    component.addWarning("Il vano: " + vname + " non appartiene ad un piano", (int)ObjectType.OBJECT_VANO, row.getI("ID"));
                    continue;
                }
                double quotaPiano = plRow.getD("quota_pc");


                // Calcola i parametri necessari
                string uiName = UInRow.get("Nome");
                int uiIndex = UInRow.getI("ID");

                double supVano = 0;
                double vol = 0;
                double supRad = 0;
                double coeff = 1.0;

                supVano = row.getD("SupVano");
                vol = row.getD("VolumeVano"); ;
                supRad = row.getD("SupRadiante");
                coeff = row.getD("CoeffGlobale");
                string tabelle = row.get("Tabelle");

                // The unit index passed to the engine is the unit's position inside TabMil, as
                // returned by findUnità; it replaces the row ID read just above.
                uiIndex = tabmil.findUnità(uiName);
                tabmil.addVano(vname, vtipo, uiName, uiIndex, coeff, supVano, vol, supRad, tabelle, plname);
                Log.add("Vano: " + vname + " unità=" + uiName + " tabelle=" + tabelle);
            }

            // Aggiunta delle aree esterne

            component.executeProcessLabel = "Aggiunta aree esterne";
            component.executeProcess = 9;

            component.executeProcess = 10;
            component.executeProcessLabel = "Calcolo tabelle";
            Log.add("#CALCOLO MILLESIMI");
            // An engine failure is recorded as an error rather than aborting. The method still
            // rebuilds both result tables from whatever vaniM and unitaM hold and returns true.
            try
            {
                tabmil.calc();
            }
            catch (Exception ex)
            {
                component.addError("Impossibile calcolare: " + ex.Message);
            }
            component.executeProcess = 90;
            component.executeProcessLabel = "Millesimi vani";
            // Old per-vano results are cleared first, so each run replaces them completely. Each
            // engine entry becomes one new csiVanoTabMil carrying its table name.
            component.clearData((int)ObjectType.OBJECT_TABMIL_MILLESIMI_VANO);
            Log.add("#TABELLA MILLESIMI VANI");
            for (int i = 1; i <= tabmil.vaniM.Count; i++)
            {
                csiVanoTabMil vm = new csiVanoTabMil(component);
                vm.createDataRow();
                vm.setDefault();
                vm.Nome = tabmil.vaniM[i - 1].name;
                vm.Tipo = tabmil.vaniM[i - 1].tipo;
                vm.Unita = tabmil.vaniM[i - 1].uname;
                vm.Sup = tabmil.vaniM[i - 1].sup;
                vm.SupVirtuale = tabmil.vaniM[i - 1].getSupVirtuale();
                vm.SupRadiante = tabmil.vaniM[i - 1].supRad;
                vm.Volume = tabmil.vaniM[i - 1].volume;
                vm.Millesimi = tabmil.vaniM[i - 1].millesimi;
                vm.Tabella = tabmil.vaniM[i - 1].tab;

                component.addNewObject(vm);
            }
            component.executeProcess = 95;
            component.executeProcessLabel = "Millesimi unità";
            component.clearData((int)ObjectType.OBJECT_TABMIL_MILLESIMI_UNITA);
            Log.add("#TABELLA MILLESIMI UNITA'");
            // Same replacement for the per-unit results: one object per unitaM entry, tagged with
            // its table name, which printMillesimi later filters on.
            for (int i = 1; i <= tabmil.unitaM.Count; i++)
            {
                csiUnitaTabMil u = new csiUnitaTabMil(component);
                u.createDataRow();
                u.setDefault();
                u.Nome = tabmil.unitaM[i - 1].name;
                u.SupInterna = tabmil.unitaM[i - 1].SupInterna;
                u.SupVirtuale = tabmil.unitaM[i - 1].SupVirtuale;
                u.SupRadiante = tabmil.unitaM[i - 1].SupRadiante;
                u.Volume = tabmil.unitaM[i - 1].Volume;
                u.quota_pc = tabmil.unitaM[i - 1].quota_pc;
                u.DistanzaImpianto = tabmil.unitaM[i - 1].dist_impianto;
                u.Millesimi = tabmil.unitaM[i - 1].millesimi;
                u.Tabella = tabmil.unitaM[i - 1].tab;
                component.addNewObject(u);
            }

            component.executeProcess = 100;
            Log.stop();
            Log.save();
            return true;
        }

        #region attributi

        /// <summary>
        /// Stored through getVarS and setVar under "Tecnico", the same name find checks for before
        /// opening the anagrafica selection.
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Tecnico")]
        [Category("A) Generale")]
        public string Tecnico
        {
            get
            {
                return getVarS("Tecnico");
            }
            set
            {
                setVar("Tecnico", value);
            }
        }

        /// <summary>
        /// Written by find when a Tecnico is picked; it can also be edited directly.
        /// </summary>
        [DisplayName("OrdineProfessionale")]
        [Description("Ordine professionale del tecnico")]
        [Category("A) Generale")]
        public string OrdineProfessionale
        {
            get
            {
                return getVarS("OrdineProfessionale");
            }
            set
            {
                setVar("OrdineProfessionale", value);
            }
        }

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Json(true)]
        [Description("Incarico")]
        [Category("A) Generale")]
        public string Incarico
        {
            set
            {
                setVar("Incarico", value);
            }
            get
            {
                return getVarS("Incarico");
            }
        }

        /// <summary>
        /// The statistics are read live from the component counts on every get and returned as
        /// double. They have no setter.
        /// </summary>
        [DisplayName("Numero di edifici")]
        [Description("Numero di edifici presenti nel condominio")]
        [Category("S) Statistiche")]
        public double NumEdifici
        {
            get
            {
                return component.getDataCount((int)ObjectType.OBJECT_BUILDING);
            }
        }
        [DisplayName("Numero di unità")]
        [Description("Numero di unità immobiliari")]
        [Category("S) Statistiche")]
        public double NumUnita
        {
            get
            {
                return component.getDataCount((int)ObjectType.OBJECT_UNITA_IMMOBILIARI);
            }
        }
        [DisplayName("Numero di vani")]
        [Description("Numero di vani")]
        [Category("S) Statistiche")]
        public double NumVani
        {
            get
            {
                return component.getDataCount((int)ObjectType.OBJECT_VANO);
            }
        }
        [DisplayName("Numero di tabelle millesimali")]
        [Description("Numero di tabelle millesimali")]
        [Category("S) Statistiche")]
        public double NumTabelle
        {
            get
            {
                return component.getDataCount((int)ObjectType.OBJECT_TABMIL_TABELLA);
            }
        }

        #endregion

        /// <summary>
        /// Builds the template path from the output folder, the model extension without its first
        /// character and the document index: an extension ".xyz" with index 2 gives the output path
        /// + "xyz\object.Template.2.docx". Index 1 prints the calculation report. Indexes 2 and 3
        /// first regenerate the per-table files with printMillesimi, then print from their own
        /// templates. Any other index prints nothing, and the method always returns "".
        /// </summary>
        public override string printDocument(int index, string title, int mode)
        {
            string rootPath = component.getOutputPath();
            string template = rootPath + component.getModelExt().Substring(1) + "\\object.Template." + index.ToString() + ".docx";
            csiActionCommand cmd = new csiActionCommand(component, this);

            switch (index)
            {
                case 1:
                    cmd.PrintProcess(title, printRelazioneCalcoloTabelle, template, mode);
                    break;
                case 2:
                    printMillesimi();
                    cmd.PrintProcess(title, printDocumentTabelleMillesimali, template, mode);
                    break;
                case 3:
                    printMillesimi();
                    cmd.PrintProcess(title, printDocumentTabelleMillesimaliR, template, mode);
                    break;
            }
            return "";
        }
        /// <summary>
        /// The output format comes from configuration: the view format, "pdf" by default, unless
        /// mode is 1, when the edit format, "docx" by default, is used. A template that fails to
        /// open gives "". The steps then run in the order conditional blocks, blocks, tables, text
        /// conversion, with progress at 20, 40, 60, 80 and 100. The result is the path from
        /// getOutput.
        /// </summary>
        public string printDocumentDescrizioneUnitàImmobiliari(string template, int mode)
        {
            // Crea il documento di output
            csiPrintDocument pd = new csiPrintDocument(component, "UnitàImmobiliare", 1);
            pd.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            if (mode == 1) pd.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            if (pd.open(template) == false) return "";
            //Espande i blocchi
            pd.open(template);
            //Controllo sui blocchi
            pd.testConditionalBlocks();
            //A)
            pd.setProcess(20);
            pd.expandBlocks();
            //B)
            pd.setProcess(40);
            pd.expandTables(true);
            //C)
            pd.setProcess(60);
            pd.convertText();

            pd.setProcess(80);

            pd.setProcess(100);
            //Chiude e rende disponibile il nuovo documento
            pd.close();

            return pd.getOutput();
        }

        /// <summary>
        /// Regenerates one Word file per active table. All tables share the data-list template of
        /// the first per-unit result object. With no such object, or an empty template, no table is
        /// printed.
        /// </summary>
        public bool printMillesimi()
        {
            string path = component.getOutputPath() + component.getModelExt().Substring(1) + "\\";
            System.IO.DirectoryInfo d = new System.IO.DirectoryInfo(path);
            // Every tabella*.docx in the model's output folder is deleted first. This lets
            // File.Copy, which does not overwrite in this form, succeed on a rerun.
            foreach (System.IO.FileInfo fileToDel in d.EnumerateFiles("tabella*.docx"))
            {
                fileToDel.Delete();
            }

            // Ripercorri le tabelle delle singole unità
            csiObject[] C;
            C = component.getObjects((int)ObjectType.OBJECT_TABMIL_TABELLA);
            if (C != null && C.Length != 0)
            {
                for (int i = 1, n = 1; i <= C.Length; i++)
                {
                    csiTabellaTabMil t = (csiTabellaTabMil)C[i - 1] as csiTabellaTabMil;
                    if (t.Attiva == true)
                    {
                        csiUnitaTabMil unitaTemp = (csiUnitaTabMil)(component.getObject((int)ObjectType.OBJECT_TABMIL_MILLESIMI_UNITA));
                        if (unitaTemp == null) continue;
                        string template = unitaTemp.getDataListTemplate(0);
                        if (template == "") continue;

                        // Crea il documento di output
                        csiPrintDocument pd = new csiPrintDocument(component, "UnitaTabMil", 1);
                        pd.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
                        // Each document is filtered to the per-unit result rows whose Tabella
                        // equals this table's name. Single quotes are doubled for the filter
                        // expression, so l'ascensore becomes 'l''ascensore', and a null name
                        // matches ''.
                        pd.Filters.Add((int)ObjectType.OBJECT_TABMIL_MILLESIMI_UNITA, "Tabella='" + (t.Nome ?? "").Replace("'", "''") + "'");
                        if (pd.open(template) == false) continue;

                        // Stampa
                        pd.checkInclude();
                        pd.expandTables(true);
                        pd.convertText();

                        pd.close();
                        string tempdoc_path = pd.getOutput();
                        // n counts only the documents actually produced, so the numbering has no
                        // gaps: with three active tables where the second yields no output, the
                        // files are tabella1 and tabella2.
                        if (tempdoc_path != "")
                        {
                            System.IO.File.Copy(tempdoc_path, path + "tabella" + n.ToString() + ".docx");
                            n++;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Uses checkInclude instead of the conditional-block and block expansion of the report
        /// printers, then expands tables and converts text. Format choice and the "" return on a
        /// failed open work as in the other printers.
        /// </summary>
        public string printDocumentTabelleMillesimali(string template, int mode)
        {
            // Crea il documento di output
            csiPrintDocument pd = new csiPrintDocument(component, "UnitàImmobiliare", 1);
            pd.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            if (mode == 1) pd.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            if (pd.open(template) == false) return "";
            //Espande i blocchi
            pd.setProcess(20);
            pd.checkInclude();

            pd.setProcess(40);
            pd.expandTables(true);
            //C)
            pd.setProcess(60);
            pd.convertText();

            pd.setProcess(80);

            pd.setProcess(100);
            //Chiude e rende disponibile il nuovo documento
            pd.close();

            return pd.getOutput();
        }

        /// <summary>
        /// Runs exactly the same steps as printDocumentTabelleMillesimali; the two differ only by
        /// the template index printDocument chooses, 3 for this one.
        /// </summary>
        public string printDocumentTabelleMillesimaliR(string template, int mode)
        {
            // Crea il documento di output
            csiPrintDocument pd = new csiPrintDocument(component, "UnitàImmobiliare", 1);
            pd.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            if (mode == 1) pd.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            if (pd.open(template) == false) return "";
            //Espande i blocchi
            pd.setProcess(20);
            pd.checkInclude();

            pd.setProcess(40);
            pd.expandTables(true);
            //C)
            pd.setProcess(60);
            pd.convertText();

            pd.setProcess(80);

            pd.setProcess(100);
            //Chiude e rende disponibile il nuovo documento
            pd.close();

            return pd.getOutput();
        }

        //Funzione per la stampa del documento relazione calcolo tabelle executeProcess
        public string printRelazioneCalcoloTabelle(string template, int mode)
        {
            // The document's source name comes from the first calculation object in the model, not
            // necessarily this instance. This report expands tables with true.
            csiCalcoloTabMil csiObj = (csiCalcoloTabMil)component.getObject((int)ObjectType.OBJECT_TABMIL_CALCOLO, 1);
            csiPrintDocument pd = new csiPrintDocument(component, csiObj.objectName(), 1);
            pd.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            if (mode == 1) pd.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            if (pd.open(template) == false) return "";
            //Espande i blocchi
            pd.open(template);
            //Controllo sui blocchi
            pd.testConditionalBlocks();
            //A)
            pd.setProcess(30);
            pd.expandBlocks();
            //B)
            pd.setProcess(60);
            pd.expandTables(true);
            //C)
            pd.setProcess(80);
            pd.convertText();
            //D)
            pd.setProcess(100);
            //Chiude e rende disponibile il nuovo documento
            pd.close();

            return pd.getOutput();
        }
        //Funione per la stampa del documento definizione tabelle millesimi
        public string printDefinizioneTabelleMillesimi(string template, int mode)
        {
            csiCalcoloTabMil csiObj = (csiCalcoloTabMil)component.getObject((int)ObjectType.OBJECT_TABMIL_CALCOLO, 1);
            csiPrintDocument pd = new csiPrintDocument(component, csiObj.objectName(), 1);
            pd.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            if (mode == 1) pd.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            if (pd.open(template) == false) return "";
            //Espande i blocchi
            pd.open(template);
            //Controllo sui blocchi
            pd.testConditionalBlocks();
            //A)
            pd.setProcess(30);
            pd.expandBlocks();
            //B)
            pd.setProcess(60);
            // Unlike the calculation report, the definition and surface reports call expandTables
            // with false. Otherwise their steps and progress points of 30, 60, 80 and 100 are the
            // same.
            pd.expandTables(false);
            //C)
            pd.setProcess(80);
            pd.convertText();
            //D)
            pd.setProcess(100);
            //Chiude e rende disponibile il nuovo documento
            pd.close();

            return pd.getOutput();
        }
        //Funzione per la stampa del documento definiziona coefficienti
        public string printDefinizioneCoefficienti(string template, int mode)
        {
            csiCalcoloTabMil csiObj = (csiCalcoloTabMil)component.getObject((int)ObjectType.OBJECT_TABMIL_CALCOLO, 1);
            csiPrintDocument pd = new csiPrintDocument(component, csiObj.objectName(), 1);
            pd.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            if (mode == 1) pd.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            if (pd.open(template) == false) return "";
            //Espande i blocchi
            pd.open(template);
            //Controllo sui blocchi
            pd.testConditionalBlocks();
            //A)
            pd.setProcess(30);
            pd.expandBlocks();
            //B)
            pd.setProcess(60);
            pd.expandTables(false);
            //C)
            pd.setProcess(80);
            pd.convertText();
            //D)
            pd.setProcess(100);
            //Chiude e rende disponibile il nuovo documento
            pd.close();

            return pd.getOutput();
        }
        //Funzione per la stampa del documento relazione calcolo superfici virtuali
        public string printRelazioneCalcoloSuperficiVirtuali(string template, int mode)
        {
            csiCalcoloTabMil csiObj = (csiCalcoloTabMil)component.getObject((int)ObjectType.OBJECT_TABMIL_CALCOLO, 1);
            csiPrintDocument pd = new csiPrintDocument(component, csiObj.objectName(), 1);
            pd.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            if (mode == 1) pd.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            if (pd.open(template) == false) return "";
            //Espande i blocchi
            pd.open(template);
            //Controllo sui blocchi
            pd.testConditionalBlocks();
            //A)
            pd.setProcess(30);
            pd.expandBlocks();
            //B)
            pd.setProcess(60);
            pd.expandTables(false);
            //C)
            pd.setProcess(80);
            pd.convertText();
            //D)
            pd.setProcess(100);
            //Chiude e rende disponibile il nuovo documento
            pd.close();

            return pd.getOutput();

        }

        /// <summary>
        /// Property-grid converter with exclusive standard values, so only entries from its list
        /// can be chosen. For a property named Tecnico it offers the shared _ListofAnagrafica; for
        /// any other property it returns no list.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // The list is the static array filled in init, so the choices are those of the
                // most recently initialised instance, in the row order of the Nominativo column.
                if (context.PropertyDescriptor.Name.Equals("Tecnico")) return new TypeConverter.StandardValuesCollection(_ListofAnagrafica);
                else return null;
            }
        }
    }
}
