/*
 * Runs the millesimal-table calculation for a building model held in a csiComponent. It seeds
 * default coefficient rows and turns them into the option lists and default choices used by rooms,
 * units and external areas. init fills the technician list and calls LoadCoefficientiMillesimi,
 * which publishes static option arrays onto csiVano, csiUnitaImmobiliare and csiAreaEsterna;
 * setDefaultMillesimi then applies the chosen defaults to single objects. The Check and Calcola
 * commands reach check and calculate through ExecuteAction, and calculate calls check first, feeds
 * tables, units, external areas and rooms into TabMil, then rewrites the per-room and per-unit
 * result tables. The print methods render Word templates, and printMillesimi writes one tabella
 * document per active table before the table reports print.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using System.Drawing.Design;
using System.Data;

namespace selbeZa
{
    /// <summary>
    /// One object per model, since isSingle returns true. Its properties hold the technician data
    /// and live statistics, and its methods own the coefficient lists and the whole calculation
    /// run. Most state lives in the component's data tables. The static arrays below are shared by
    /// every instance and by the room and unit classes that receive them.
    /// </summary>
    public class csiCalcoloTabMil : csiObject
    {
        #region membri privati
        /// <summary>
        /// Names from the Nominativo column of the registry table, rebuilt by init. It feeds the
        /// drop-down that the nested objStringConverter offers for Tecnico, and it stays null until
        /// init has run with a registry table present.
        /// </summary>
        internal static String[] _ListofAnagrafica;

        /// <summary>
        /// Option arrays rebuilt by LoadCoefficientiMillesimi, one per coefficient Tipo. Slot 0
        /// always holds "(non assegnato)" and the later slots hold Descrizione values in the order
        /// the coefficient objects are enumerated. Because they are static, a reload from any
        /// instance replaces the lists seen by all the others.
        /// </summary>
        public static String[] _ListofDestinazioneUI;
        public static String[] _ListofPosizionePianoUI;
        public static String[] _ListofFunzionalitaUI;
        public static String[] _ListofOrientamentoVano;
        public static String[] _ListofLuminositaVano;
        public static String[] _ListofProspettoVano;
        public static String[] _ListofAltezzaInternaVano;
        public static String[] _ListofUtilizzazioneVano;
        public static String[] _ListofUtilizzazioneAreaEsterna;

        /// <summary>
        /// Default choice per category. It stays at "(non assegnato)" until
        /// LoadCoefficientiMillesimi meets the first coefficient of that Tipo whose Valore equals
        /// 1, and setDefaultMillesimi copies it into objects that still hold the placeholder. Each
        /// one is only overwritten while it still holds the placeholder, so a later reload on the
        /// same instance keeps the first default found.
        /// </summary>
        public String _destinazioneUI = "(non assegnato)";
        public String _posizionePianoUI = "(non assegnato)";
        public String _funzionalitaUI = "(non assegnato)";
        public String _orientamentoVano = "(non assegnato)";
        public String _luminositaVano = "(non assegnato)";
        public String _prospettoVano = "(non assegnato)";
        public String _altezzaVano = "(non assegnato)";
        public String _utilizzazioneVano = "(non assegnato)";
        public String _utilizzazioneAreaEsterna = "(non assegnato)";
        #endregion

        #region membri privati ridefiniti
        /// <summary>
        /// Restituisce o imposta il tecnico
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Tecnico"), Category("A) Generale")]
        public String Tecnico
        {
            // Stored in the object's variable bag under the key "Tecnico"; find fills it from a
            // registry selection.
            get { return (String)this.getVarS("Tecnico"); }
            set { this.setVar("Tecnico", value); }
        }

        //---------
        /// <summary>
        /// Restituisce o imposta l'ordine professionale del tecnico
        /// </summary>
        [DisplayName("OrdineProfessionale"), Description("Ordine professionale del tecnico"), Category("A) Generale")]
        public String OrdineProfessionale
        {
            // find also writes this value when the selected registry entry has a non-empty
            // professional order, replacing whatever was typed here.
            get { return (String)this.getVarS("OrdineProfessionale"); }
            set { this.setVar("OrdineProfessionale", value); }
        }

        //---------
        /// <summary>
        /// Restituisce o imposta l'incarico
        /// </summary>
        [Editor(typeof(edsTextEditor), typeof(UITypeEditor)), TypeConverter(typeof(edsMultilineStringConverter))]
        [Json(true)]
        [Description("Incarico"), Category("A) Generale")]
        public String Incarico
        {
            // Stored under the key "Incarico", edited through a multiline text editor and flagged
            // with Json(true).
            get { return (String)this.getVarS("Incarico"); }
            set { this.setVar("Incarico", value); }
        }

        //---------
        /// <summary>
        /// Restituisce il numero di edifici
        /// </summary>
        [DisplayName("Numero di edifici"), Description("Numero di edifici presenti nel condominio"), Category("S) Statistiche")]
        public double NumEdifici
        {
            // These statistics are never stored. Each count is read live from the component's
            // table for that type and widened to double, so it follows objects as they are added
            // or removed.
            get { return (double)component.getDataCount(csimil4Type.CSIEDIFICIO); }
        }

        //---------
        /// <summary>
        /// Restituisce il numero di unità immobiliari
        /// </summary>
        [DisplayName("Numero di unità"), Description("Numero di unità immobiliari"), Category("S) Statistiche")]
        public double NumUnita
        {
            get { return (double)component.getDataCount(csimil4Type.CSIUNITAIMMOBILIARE); }
        }

        //---------
        /// <summary>
        /// Restituisce il numero di vani
        /// </summary>
        [DisplayName("Numero di vani"), Description("Numero di vani"), Category("S) Statistiche")]
        public double NumVani
        {
            get { return (double)component.getDataCount(csimil4Type.CSIVANO); }
        }

        //---------
        /// <summary>
        /// Restituisce il numero di tabelle millesimali
        /// </summary>
        [DisplayName("Numero di tabelle millesimali"), Description("Numero di tabelle millesimali"), Category("S) Statistiche")]
        public double NumTabelle
        {
            get { return (double)component.getDataCount(csimil4Type.CSITABELLATABMIL); }
        }
        #endregion

        #region categorie
        #endregion

        #region overrideable
        public csiCalcoloTabMil(csiComponent component) : base(component, 0)
        {
        }

        //--------
        public csiCalcoloTabMil(csiComponent component, int index)
            : base(component, index)
        {
            // Constructing by index runs init at once, which also rebuilds the shared static
            // option arrays as a side effect.
            init();
        }

        //--------
        public csiCalcoloTabMil(csiComponent component, int index, Boolean bInit)
            : base(component, index)
        {
            // Passing false skips init and leaves the shared static lists as they are.
            if (bInit)
                init();
        }

        //--------
        public override void setDefault()
        {
            base.setDefault();
        }

        //-------
        public override void init()
        {
            // Rebuilds the registry name list, lets the component apply its defaults to this
            // object, then loads the coefficient lists. If the registry table is missing, the
            // earlier static list, or null, is kept.
            DataTable anagraficaTable = component.getDataTable(csimil4Type.CSIANAGRAFICA);
            if (anagraficaTable != null)
            {
                _ListofAnagrafica = new string[anagraficaTable.Rows.Count];
                // The counter is one-based and the rows are zero-based: i runs from 1 to Count and
                // writes slot i-1, so a table with 3 rows fills slots 0, 1 and 2.
                for (int i = 1; i <= anagraficaTable.Rows.Count; i++)
                    _ListofAnagrafica[i - 1] = (String)anagraficaTable.Rows[i - 1]["Nominativo"];
            }
            component.setDefault(this);

            // The lists are only non-empty if coefficient rows already exist.
            // CheckCoefficientiMillesimi is what seeds those rows, and init does not call it.
            LoadCoefficientiMillesimi();
        }

        //-------
        public override string objectName()
        {
            // Document key used by the print methods, which pass item.objectName() to
            // csiPrintDocument.
            return "CalcoloTabMil";
        }

        //---------
        public override int csiType()
        {
            // Type code that getCommands stamps on the Properties command and that the print
            // methods use to fetch this object as item 1.
            return (csimil4Type.CSICALCOLOTABMIL);
        }

        //---------
        public override bool isSingle()
        {
            return true;
        }

        //--------
        public override string find(object sender, string varname, string value)
        {
            // Only Tecnico has a lookup; any other variable returns the incoming value unchanged.
            if (varname.Equals("Tecnico"))
            {
                // Opens a list selector over the registry archive; the result is null when nothing
                // is chosen.
                csiAnagrafica obj = (csiAnagrafica)csiActionCommand.SelectByListEditor(component.getCmpBase("anagrafica"), this, "Seleziona da lista anagrafica", csimil4Type.CSIANAGRAFICA, "", true, component.getCmpArchivio("anagrafica"), false);
                if (obj != null)
                {
                    // The professional order is copied only when the chosen person has one, so an
                    // existing value survives otherwise. The returned Nominativo becomes the new
                    // Tecnico value; when the selection is cancelled, the empty string is returned
                    // instead.
                    if (!obj.OrdineProfessionale.Equals(""))
                        this.OrdineProfessionale = obj.OrdineProfessionale.descrizione;
                    return (String)obj.Nominativo;
                }
                else
                    return "";
            }
            else
                return value;
        }

        //---------
        public override int getIcon(int mode)
        {
            return (270);
        }

        //----------
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Commands are keyed by title, so every title must differ from the base set, because
            // Dictionary.Add throws ArgumentException on a duplicate key. ExecuteAction later maps
            // an action number back to one of these titles through getCommandKey.
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            csiActionCommand command = null;

            // Properties command, shown in the CAD, data-list and GIS views.
            command = new csiActionCommand(this.component, this);
            command.cmd = CMD_SHOWPROPERTIES;
            command.ot_type = this.csiType();
            command.objID = this.ID;
            command.title = "Proprietà";
            command.icon = ICN_PROPERTIES;
            command.bCADView = true;
            command.bDataListView = true;
            command.bGISView = true;
            commands.Add(command.title, command);

            // Opens the editor for the CSITABELLATABMIL table definitions.
            command = new csiActionCommand(this.component, this);
            command.cmd = csiActionCommand.CMD_EDIT;
            command.ot_type = csimil4Type.CSITABELLATABMIL;
            command.title = "Definizione tabelle";
            command.icon = ICN_TABMIL;
            command.bDataEditView = true;
            commands.Add(command.title, command);

            command = new csiActionCommand(this.component, this);
            // Check and Calcola take their action number from the dictionary size at the moment
            // they are added. If the base returns 5 commands, the two earlier adds make 7 entries,
            // so Check gets 8 and then Calcola gets 9. Reordering these blocks changes those
            // numbers.
            command.cmd = commands.Count + 1;
            command.bSend2obj = true;
            command.title = "Check";
            command.icon = ICN_CHECK;
            command.bDataEditView = true;
            commands.Add(command.title, command);

            command = new csiActionCommand(this.component, this);
            command.cmd = commands.Count + 1;
            command.bSend2obj = true;
            command.title = "Calcola";
            command.icon = ICN_CALCOLA;
            command.bDataEditView = true;
            commands.Add(command.title, command);

            // Editors for the two result tables that calculate rewrites: millesimi per unit here
            // and millesimi per room below.
            command = new csiActionCommand(this.component, this);
            command.cmd = csiActionCommand.CMD_EDIT;
            command.ot_type = csimil4Type.CSIUNITATABMIL;
            command.title = "Millesimi per unità";
            command.icon = ICN_RUPO;
            command.bDataEditView = true;
            commands.Add(command.title, command);

            command = new csiActionCommand(this.component, this);
            command.cmd = csiActionCommand.CMD_EDIT;
            command.ot_type = csimil4Type.CSIVANOTABMIL;
            command.title = "Millesimi per vano";
            command.icon = ICN_SPAZIO;
            command.bDataEditView = true;
            commands.Add(command.title, command);
            return commands;
        }

        //-------
        public override Boolean ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            //esegue comandi base
            if (base.ExecuteAction(sender, action, param1, param2, param3))
                return true;

            // The action number is turned back into a command title through a fresh getCommands
            // list, so Check and Calcola are matched by title text rather than by a fixed number.
            // The search-and-replace action is consumed here with no work done.
            string command = this.component.getCommandKey(getCommands(), action);
            if (action == csiActionCommand.CMD_CSI_SEARCH_REPLACE)
                return true;

            // The match uses Contains on the title, so any title that merely includes "Check" also
            // selects this branch.
            if (command.Contains("Check"))
            {
                csiActionCommand cmd = new csiActionCommand(this.component, sender);
                try
                {
                    // check runs as a process delegate. Any exception that escapes ExecuteProcess
                    // is shown with its message, and the action is still reported as handled.
                    cmd.ExecuteProcess("Check", new executeProcessDelegate(this.check));
                }
                catch (Exception error)
                {
                    cmd.ShowError("Impossibile eseguire il check: " + error.Message);
                }
                return true;
            }
            else if (command.Contains("Calcola"))
            {
                csiActionCommand cmd = new csiActionCommand(this.component, sender);
                try
                {
                    // Same pattern for calculate, which itself calls check before computing
                    // anything.
                    cmd.ExecuteProcess("Calcolo tabelle", new executeProcessDelegate(this.calculate));
                }
                catch (Exception error)
                {
                    cmd.ShowError("Impossibile calcolare le tabelle: " + error.Message);
                }
                return true;
            }

            // Commands not recognised here return false, reporting the action as not handled by
            // this object.
            return false;
        }
        #endregion

        #region Metodi
        //--------------------------------
        // funzioni per il calcolo degli elaborati di base
        //--------------------------------
        /// <summary>
        /// Controllo della definizione dei coefficienti millesimali
        /// </summary>
        public void CheckCoefficientiMillesimi()
        {
            // Seeds the default coefficient rows, one call per Descrizione/Tipo pair. Each helper
            // creates a row only when that pair is missing, so edited values are never overwritten
            // and a second run adds nothing. The values are multipliers that the calcCoeff methods
            // multiply together, so 1.00 is the neutral entry of each group.
            checkCoefficienteUnitàMillesimi("buona", "Funzionalità", 1.03);
            checkCoefficienteUnitàMillesimi("normale", "Funzionalità", 1.00);
            checkCoefficienteUnitàMillesimi("ottima", "Funzionalità", 1.05);
            checkCoefficienteUnitàMillesimi("pessima", "Funzionalità", 0.90);
            checkCoefficienteUnitàMillesimi("scadente", "Funzionalità", 0.95);

            // Floor position factors. "piano basso" and "piano intermedio" are both 1.00, so
            // LoadCoefficientiMillesimi takes whichever of them is enumerated first as the default
            // floor.
            checkCoefficienteUnitàMillesimi("piano interrato", "Piano", 0.95);
            checkCoefficienteUnitàMillesimi("piano terra", "Piano", 0.98);
            checkCoefficienteUnitàMillesimi("piano basso", "Piano", 1.00);
            checkCoefficienteUnitàMillesimi("piano intermedio", "Piano", 1.00);
            checkCoefficienteUnitàMillesimi("piano alto", "Piano", 1.05);
            checkCoefficienteUnitàMillesimi("piano attico", "Piano", 1.10);

            // Intended-use factors for the unit. Among these seeded rows, "abitazioni
            // residenziali" is the only 1.00 entry, so it is the default destination unless
            // another row with Valore 1 comes earlier.
            checkCoefficienteUnitàMillesimi("abitazioni residenziali", "Destinazione", 1.00);
            checkCoefficienteUnitàMillesimi("autorimesse comuni", "Destinazione", 0.30);
            checkCoefficienteUnitàMillesimi("magazzini", "Destinazione", 0.80);
            checkCoefficienteUnitàMillesimi("negozi", "Destinazione", 1.50);
            checkCoefficienteUnitàMillesimi("laboratori", "Destinazione", 0.90);
            checkCoefficienteUnitàMillesimi("uffici", "Destinazione", 1.20);
            checkCoefficienteUnitàMillesimi("autorimessa", "Destinazione", 0.60);
            checkCoefficienteUnitàMillesimi("giardino", "Destinazione", 0.60);
            checkCoefficienteUnitàMillesimi("spazio comune", "Destinazione", 0.60);

            // Room orientation factors keyed by compass abbreviation. S is the highest value and
            // the only 1.00 in this group, so it becomes the default orientation.
            checkCoefficienteVanoMillesimi("N", "Orientamento", 0.95);
            checkCoefficienteVanoMillesimi("NW", "Orientamento", 0.96);
            checkCoefficienteVanoMillesimi("NE", "Orientamento", 0.96);
            checkCoefficienteVanoMillesimi("S", "Orientamento", 1.00);  //sud è il migliore
            checkCoefficienteVanoMillesimi("SW", "Orientamento", 0.99);
            checkCoefficienteVanoMillesimi("SE", "Orientamento", 0.99);
            checkCoefficienteVanoMillesimi("E", "Orientamento", 0.99);
            checkCoefficienteVanoMillesimi("W", "Orientamento", 0.99);

            // Room-use factors. Several entries equal 1.00, so the default use is whichever of
            // them is enumerated first, not a fixed one.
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

            // Brightness factors, where both "vano con luce diretta" and "spazio esterno" are
            // 1.00. "autorimessa" also exists under Destinazione in the unit table, but each
            // lookup pairs Descrizione with Tipo and the table type, so the two never collide.
            checkCoefficienteVanoMillesimi("vano con luce diretta", "Luminosità", 1.00);
            checkCoefficienteVanoMillesimi("vano senza finestre", "Luminosità", 0.70);
            checkCoefficienteVanoMillesimi("vano interno", "Luminosità", 0.70);
            checkCoefficienteVanoMillesimi("autorimessa", "Luminosità", 0.80);
            checkCoefficienteVanoMillesimi("spazio esterno", "Luminosità", 1.00);

            // View factors around the 1.00 baseline of "su strade normali", from 0.75 up to 1.20.
            checkCoefficienteVanoMillesimi("molto panoramica", "Prospetto", 1.20);
            checkCoefficienteVanoMillesimi("panoramica", "Prospetto", 1.10);
            checkCoefficienteVanoMillesimi("su strade normali", "Prospetto", 1.00);
            checkCoefficienteVanoMillesimi("su strade strette", "Prospetto", 0.99);
            checkCoefficienteVanoMillesimi("senza vedute o luci", "Prospetto", 0.75);

            // Ceiling-height bands stored as plain labels. The ranges are never parsed, so a
            // room's band is selected by its description text.
            checkCoefficienteVanoMillesimi("inferiore a 200 cm", "Altezza", 0.70);
            checkCoefficienteVanoMillesimi("da 200 a 270 cm", "Altezza", 0.80);
            checkCoefficienteVanoMillesimi("da 270 a 300 cm", "Altezza", 1.00);
            checkCoefficienteVanoMillesimi("oltre 300 cm", "Altezza", 1.05);

            //area esterna
            checkCoefficienteAreaEsternaMillesimi("Area verde", "Utilizzazione", 0.1);
            // External-area use factors. None of them equals 1, so _utilizzazioneAreaEsterna stays
            // at "(non assegnato)" unless a row with Valore 1 is added. The 0.0 entries give those
            // areas a global coefficient of 0 through calcCoeffAreaEsterna.
            checkCoefficienteAreaEsternaMillesimi("Cortile", "Utilizzazione", 0.0);
            checkCoefficienteAreaEsternaMillesimi("Parcheggio", "Utilizzazione", 0.0);
            checkCoefficienteAreaEsternaMillesimi("Strada", "Utilizzazione", 0.0);
            checkCoefficienteAreaEsternaMillesimi("Porticato", "Utilizzazione", 0.1);
            checkCoefficienteAreaEsternaMillesimi("Marciapiedi", "Utilizzazione", 0);
        }

        //--------
        public void setDefaultMillesimi(csiObject csiObj)
        {

            // Prepares one model object: it republishes the current option arrays onto the
            // object's class and replaces each field that still holds "(non assegnato)" with the
            // default loaded by LoadCoefficientiMillesimi. Fields that already have a choice are
            // left alone.
            if (!Equals(csiObj, null))
            {
                if (csiObj.csiType() == csimil4Type.CSIVANO) //CSIVANO
                {
                    csiVano._ListofOrientamento = _ListofOrientamentoVano;
                    csiVano._ListofProspetto = _ListofProspettoVano;
                    csiVano._ListofAltezzaInterna = _ListofAltezzaInternaVano;
                    csiVano._ListofLuminosita = _ListofLuminositaVano;
                    csiVano._ListofUtilizzazione = _ListofUtilizzazioneVano;

                    csiVano vano = (csiVano)csiObj;
                    // Only the exact placeholder text counts as unassigned; any other value,
                    // including an empty string, is kept.
                    if (Convert.ToString(vano.Orientamento).Equals("(non assegnato)"))
                        vano.Orientamento = _orientamentoVano;
                    if (Convert.ToString(vano.Prospetto).Equals("(non assegnato)"))
                        vano.Prospetto = _prospettoVano;
                    if (Convert.ToString(vano.AltezzaInterna).Equals("(non assegnato)"))
                        vano.AltezzaInterna = _altezzaVano;
                    if (Convert.ToString(vano.Luminosità).Equals("(non assegnato)"))
                        vano.Luminosità = _luminositaVano;
                    if (Convert.ToString(vano.Utilizzazione).Equals("(non assegnato)"))
                        vano.Utilizzazione = _utilizzazioneVano;
                }
                else if (csiObj.csiType() == csimil4Type.CSIUNITAIMMOBILIARE) //CSIUNITAIMMOBILIARE
                {
                    csiUnitaImmobiliare._ListofDestinazione = _ListofDestinazioneUI;
                    csiUnitaImmobiliare._ListofPosizionePiano = _ListofPosizionePianoUI;
                    csiUnitaImmobiliare._ListofFunzionalita = _ListofFunzionalitaUI;

                    csiUnitaImmobiliare unità = (csiUnitaImmobiliare)csiObj;
                    if (Convert.ToString(unità.Destinazione).Equals("(non assegnato)"))
                        unità.Destinazione = _destinazioneUI;
                    if (Convert.ToString(unità.PosizionePiano).Equals("(non assegnato)"))
                        unità.PosizionePiano = _posizionePianoUI;
                    if (Convert.ToString(unità.Funzionalità).Equals("(non assegnato)"))
                        unità.Funzionalità = _funzionalitaUI;
                }
            }
            // External areas only receive the current option list; no default use is written into
            // them.
            if (csiObj.csiType() == csimil4Type.CSIAREAESTERNA) //CSIAREAESTERNA
            {
                csiAreaEsterna._ListofUtilizzazione = _ListofUtilizzazioneAreaEsterna;

                csiAreaEsterna areaEsterna = (csiAreaEsterna)csiObj;
            }
        }

        //--------
        public void LoadCoefficientiMillesimi()
        {
            // Rebuilds every option array and default from the coefficient tables. Each array is
            // sized from the number of rows with that Tipo plus one slot for the placeholder, so
            // the five seeded Funzionalità rows give an array of 6.
            int numC_UI_Funzionalità = component.getDataCount(csimil4Type.CSICOEFFICIENTEUNITATABMIL, "Tipo", "Funzionalità");
            int numC_UI_Destinazione = component.getDataCount(csimil4Type.CSICOEFFICIENTEUNITATABMIL, "Tipo", "Destinazione");
            int numC_UI_Piano = component.getDataCount(csimil4Type.CSICOEFFICIENTEUNITATABMIL, "Tipo", "Piano");

            _ListofFunzionalitaUI = new String[numC_UI_Funzionalità + 1];
            _ListofFunzionalitaUI[0] = "(non assegnato)";

            _ListofDestinazioneUI = new String[numC_UI_Destinazione + 1];
            _ListofDestinazioneUI[0] = "(non assegnato)";

            _ListofPosizionePianoUI = new String[numC_UI_Piano + 1];
            _ListofPosizionePianoUI[0] = "(non assegnato)";

            // Each category has its own fill cursor starting at 1, which keeps slot 0 for the
            // placeholder. A cursor advances only when a row of its Tipo is met.
            int i = 1;
            int iFunzionalità = 1;
            int iDestinazione = 1;
            int iPiano = 1;

            // Objects are fetched by a one-based index up to the total row count of the table,
            // which is evaluated again on every pass.
            for (; i <= component.getDataCount(csimil4Type.CSICOEFFICIENTEUNITATABMIL); i++)
            {
                csiCoefficienteUnitaTabMil objC = (csiCoefficienteUnitaTabMil)component.getObject(csimil4Type.CSICOEFFICIENTEUNITATABMIL, i);
                if (objC.Tipo.Equals("Funzionalità"))
                {
                    _ListofFunzionalitaUI[iFunzionalità] = objC.Descrizione;
                    iFunzionalità++;
                    // The first row with Valore exactly 1 becomes the default. With the seeded
                    // rows, buona (1.03) is passed over and normale (1.00) is taken. Rows whose
                    // Tipo matches none of the three branches are ignored.
                    if (_funzionalitaUI.Equals("(non assegnato)"))
                        if (objC.Valore == 1)
                            _funzionalitaUI = objC.Descrizione;
                }
                else if (objC.Tipo.Equals("Destinazione"))
                {
                    _ListofDestinazioneUI[iDestinazione] = objC.Descrizione;
                    iDestinazione++;
                    if (_destinazioneUI.Equals("(non assegnato)"))
                        if (objC.Valore == 1)
                            _destinazioneUI = objC.Descrizione;
                }
                else if (objC.Tipo.Equals("Piano"))
                {
                    _ListofPosizionePianoUI[iPiano] = objC.Descrizione;
                    iPiano++;
                    if (_posizionePianoUI.Equals("(non assegnato)"))
                        if (objC.Valore == 1)
                            _posizionePianoUI = objC.Descrizione;
                }
            }

            // Publishes the unit lists onto csiUnitaImmobiliare so it sees the freshly loaded
            // descriptions.
            csiUnitaImmobiliare._ListofDestinazione = _ListofDestinazioneUI;
            csiUnitaImmobiliare._ListofFunzionalita = _ListofFunzionalitaUI;
            csiUnitaImmobiliare._ListofPosizionePiano = _ListofPosizionePianoUI;

            // Same procedure for the five room categories. The interior-height category is looked
            // up with Tipo "Altezza", while the array and the room property carry the name
            // AltezzaInterna.
            int numC_Vano_Or = component.getDataCount(csimil4Type.CSICOEFFICIENTEVANOTABMIL, "Tipo", "Orientamento");
            int numC_Vano_Pr = component.getDataCount(csimil4Type.CSICOEFFICIENTEVANOTABMIL, "Tipo", "Prospetto");
            int numC_Vano_Al = component.getDataCount(csimil4Type.CSICOEFFICIENTEVANOTABMIL, "Tipo", "Altezza");
            int numC_Vano_Lu = component.getDataCount(csimil4Type.CSICOEFFICIENTEVANOTABMIL, "Tipo", "Luminosità");
            int numC_Vano_Ut = component.getDataCount(csimil4Type.CSICOEFFICIENTEVANOTABMIL, "Tipo", "Utilizzazione");

            _ListofOrientamentoVano = new String[numC_Vano_Or + 1];
            _ListofOrientamentoVano[0] = "(non assegnato)";
            _ListofProspettoVano = new String[numC_Vano_Pr + 1];
            _ListofProspettoVano[0] = "(non assegnato)";
            _ListofAltezzaInternaVano = new String[numC_Vano_Al + 1];
            _ListofAltezzaInternaVano[0] = "(non assegnato)";
            _ListofLuminositaVano = new String[numC_Vano_Lu + 1];
            _ListofLuminositaVano[0] = "(non assegnato)";
            _ListofUtilizzazioneVano = new String[numC_Vano_Ut + 1];
            _ListofUtilizzazioneVano[0] = "(non assegnato)";

            int iVano = 1;
            int iOrientamento = 1;
            int iProspetto = 1;
            int iAltezza = 1;
            int iLuminosità = 1;
            int iUtilizzazione = 1;

            // Same default rule: the first row of each Tipo with Valore 1 wins, so among the
            // seeded Orientamento rows only S qualifies.
            for (; iVano <= component.getDataCount(csimil4Type.CSICOEFFICIENTEVANOTABMIL); iVano++)
            {
                csiCoefficienteVanoTabMil objC = (csiCoefficienteVanoTabMil)component.getObject(csimil4Type.CSICOEFFICIENTEVANOTABMIL, iVano);
                if (objC.Tipo.Equals("Orientamento"))
                {
                    _ListofOrientamentoVano[iOrientamento] = objC.Descrizione;
                    iOrientamento++;
                    if (_orientamentoVano.Equals("(non assegnato)"))
                        if (objC.Valore == 1)
                            _orientamentoVano = objC.Descrizione;
                }
                else if (objC.Tipo.Equals("Prospetto"))
                {
                    _ListofProspettoVano[iProspetto] = objC.Descrizione;
                    iProspetto++;
                    if (_prospettoVano.Equals("(non assegnato)"))
                        if (objC.Valore == 1)
                            _prospettoVano = objC.Descrizione;
                }
                else if (objC.Tipo.Equals("Altezza"))
                {
                    _ListofAltezzaInternaVano[iAltezza] = objC.Descrizione;
                    iAltezza++;
                    if (_altezzaVano.Equals("(non assegnato)"))
                        if (objC.Valore == 1)
                            _altezzaVano = objC.Descrizione;
                }
                else if (objC.Tipo.Equals("Luminosità"))
                {
                    _ListofLuminositaVano[iLuminosità] = objC.Descrizione;
                    iLuminosità++;
                    if (_luminositaVano.Equals("(non assegnato)"))
                        if (objC.Valore == 1)
                            _luminositaVano = objC.Descrizione;
                }
                else if (objC.Tipo.Equals("Utilizzazione"))
                {
                    _ListofUtilizzazioneVano[iUtilizzazione] = objC.Descrizione;
                    iUtilizzazione++;
                    if (_utilizzazioneVano.Equals("(non assegnato)"))
                        if (objC.Valore == 1)
                            _utilizzazioneVano = objC.Descrizione;
                }
            }

            // Publishes the five room lists onto csiVano.
            csiVano._ListofAltezzaInterna = _ListofAltezzaInternaVano;
            csiVano._ListofLuminosita = _ListofLuminositaVano;
            csiVano._ListofOrientamento = _ListofOrientamentoVano;
            csiVano._ListofUtilizzazione = _ListofUtilizzazioneVano;
            csiVano._ListofProspetto = _ListofProspettoVano;

            // External areas have only the Utilizzazione category; sizing and filling follow the
            // unit and room loops.
            _ListofUtilizzazioneAreaEsterna = new String[component.getDataCount(csimil4Type.CSICOEFFICIENTEAREAESTERNATABMIL, "Tipo", "Utilizzazione") + 1];
            _ListofUtilizzazioneAreaEsterna[0] = "(non assegnato)";

            int iArea = 1;
            int iUtilizzazioneArea = 1;

            for (; iArea <= component.getDataCount(csimil4Type.CSICOEFFICIENTEAREAESTERNATABMIL); iArea++)
            {
                csiCoefficienteAreaEsternaTabMil objC = (csiCoefficienteAreaEsternaTabMil)component.getObject(csimil4Type.CSICOEFFICIENTEAREAESTERNATABMIL, iArea);
                if (objC.Tipo.Equals("Utilizzazione"))
                {
                    _ListofUtilizzazioneAreaEsterna[iUtilizzazioneArea] = objC.Descrizione;
                    iUtilizzazioneArea++;
                    if (_utilizzazioneAreaEsterna.Equals("(non assegnato)"))
                        if (objC.Valore == 1)
                            _utilizzazioneAreaEsterna = objC.Descrizione;
                }
            }
        }

        //---------
        public void checkCoefficienteUnitàMillesimi(String Descrizione, String Tipo, double value)
        {
            // Looks up an existing unit coefficient by both Descrizione and Tipo. A new row is
            // created only when none exists, so an edited Valore survives repeated checks.
            csiCoefficienteUnitaTabMil coeff = (csiCoefficienteUnitaTabMil)component.getObject(csimil4Type.CSICOEFFICIENTEUNITATABMIL, "Descrizione", Descrizione, "Tipo", Tipo);
            if (Equals(coeff, null))
            {
                coeff = new csiCoefficienteUnitaTabMil(component);
                if (coeff != null)
                {
                    // The row is created and defaulted first; then Descrizione, Tipo and Valore
                    // are written over the defaults before the object is added to the component.
                    coeff.createDataRow();
                    coeff.setDefault();
                    coeff.Descrizione = Descrizione;
                    coeff.Tipo = Tipo;
                    coeff.Valore = value;

                    component.addNewObject(coeff);
                }
            }
        }

        //---------
        public void checkCoefficienteVanoMillesimi(String Descrizione, String Tipo, double value)
        {
            // Room counterpart of checkCoefficienteUnitàMillesimi, working against the room
            // coefficient table.
            csiCoefficienteVanoTabMil coeff = (csiCoefficienteVanoTabMil)component.getObject(csimil4Type.CSICOEFFICIENTEVANOTABMIL, "Descrizione", Descrizione, "Tipo", Tipo);
            if (Equals(coeff, null))
            {
                coeff = new csiCoefficienteVanoTabMil(component);
                coeff.createDataRow();
                coeff.setDefault();
                coeff.Descrizione = Descrizione;
                coeff.Tipo = Tipo;
                coeff.Valore = value;

                component.addNewObject(coeff);
            }
        }

        //---------
        public void checkCoefficienteAreaEsternaMillesimi(String Descrizione, String Tipo, double value)
        {
            // External-area counterpart of checkCoefficienteUnitàMillesimi, working against the
            // external-area coefficient table.
            csiCoefficienteAreaEsternaTabMil coeff = (csiCoefficienteAreaEsternaTabMil)component.getObject(csimil4Type.CSICOEFFICIENTEAREAESTERNATABMIL, "Descrizione", Descrizione, "Tipo", Tipo);
            if (Equals(coeff, null))
            {
                coeff = new csiCoefficienteAreaEsternaTabMil(component);
                coeff.createDataRow();
                coeff.setDefault();
                coeff.Descrizione = Descrizione;
                coeff.Tipo = Tipo;
                coeff.Valore = value;

                component.addNewObject(coeff);
            }
        }

        //computa i coefficienti
        //-------
        public double getCoeffAreaEsterna(String tipo, String descrizione)
        {
            // Returns the Valore of the row matching Tipo and Descrizione, or 0 when nothing
            // matches. Callers multiply these values, so an unmatched description such as "(non
            // assegnato)" drives the product to 0.
            csiDataRow dr = (csiDataRow)component.getCsiDataRow(csimil4Type.CSICOEFFICIENTEAREAESTERNATABMIL, "Tipo", tipo, "Descrizione", descrizione);
            if (!Equals(dr, null))
                return dr.getD("Valore");
            else
                return 0;
        }

        //-------
        public double getCoeffVano(String tipo, String descrizione)
        {
            // Same lookup on the room coefficient table, also returning 0 when no row matches.
            csiDataRow dr = (csiDataRow)component.getCsiDataRow(csimil4Type.CSICOEFFICIENTEVANOTABMIL, "Tipo", tipo, "Descrizione", descrizione);
            if (!Equals(dr, null))
                return dr.getD("Valore");
            else
                return 0;
        }

        //-------
        public double getCoeffUnità(String tipo, String descrizione)
        {
            // Same lookup on the unit coefficient table, also returning 0 when no row matches.
            csiDataRow dr = (csiDataRow)component.getCsiDataRow(csimil4Type.CSICOEFFICIENTEUNITATABMIL, "Tipo", tipo, "Descrizione", descrizione);
            if (!Equals(dr, null))
                return dr.getD("Valore");
            else
                return 0;
        }

        //-------
        public void calcCoeffAreaEsterna(csiAreaEsterna area)
        {
            // An external area's global coefficient is just its use factor: "Area verde" gives 0.1
            // and "Cortile" gives 0.
            area.CoeffUtilizzazione = this.getCoeffAreaEsterna("Utilizzazione", area.Utilizzazione);
            area.CoeffGlobale = area.CoeffUtilizzazione;
        }

        //--------
        public void calcCoeffUnita(csiUnitaImmobiliare unità)
        {
            // The global unit coefficient is the product of three factors. For example, ottima
            // 1.05, negozi 1.50 and piano alto 1.05 give 1.05 × 1.50 × 1.05 = 1.65375. Any factor
            // that finds no row returns 0 and makes the whole product 0.
            unità.CoeffFunzionalità = this.getCoeffUnità("Funzionalità", unità.Funzionalità);
            unità.CoeffDestinazione = this.getCoeffUnità("Destinazione", unità.Destinazione);
            unità.CoeffPiano = this.getCoeffUnità("Piano", unità.PosizionePiano);
            unità.CoeffGlobale = unità.CoeffFunzionalità * unità.CoeffDestinazione * unità.CoeffPiano;
        }

        //--------
        public void calcCoeffVano(csiVano vano)
        {
            // Runs only when the unit coefficient table holds at least one row; otherwise the room
            // keeps whatever coefficients it already had.
            if (component.getDataCount(csimil4Type.CSICOEFFICIENTEUNITATABMIL) > 0)
            {
                // Five factors are multiplied together. For example, S 1.00, da 270 a 300 cm 1.00,
                // panoramica 1.10, vano con luce diretta 1.00 and Balcone 0.60 give 0.66.
                vano.CoeffOrientamento = this.getCoeffVano("Orientamento", vano.Orientamento);
                vano.CoeffAltezzaInterna = this.getCoeffVano("Altezza", vano.AltezzaInterna);
                vano.CoeffProspetto = this.getCoeffVano("Prospetto", vano.Prospetto);
                vano.CoeffLuminosità = this.getCoeffVano("Luminosità", vano.Luminosità);
                vano.CoeffUtilizzazione = this.getCoeffVano("Utilizzazione", vano.Utilizzazione);
                vano.CoeffGlobale = vano.CoeffOrientamento * vano.CoeffAltezzaInterna * vano.CoeffProspetto * vano.CoeffLuminosità * vano.CoeffUtilizzazione;
            }
        }

        //-------
        /// <summary>
        /// restituisce true se si sta navigando in una istanza di csiMultiComponent
        /// </summary>
        public Boolean isMultiModel()
        {
            // Compares only the runtime type name, so a subclass of csiMultiComponent would not
            // count as multi-model.
            return component.GetType().Name.Equals("csiMultiComponent");
        }

        //--------
        public Boolean check()
        {
            // On a multi-model component the check is skipped and reported as passed, so calculate
            // goes on without it.
            if (isMultiModel())
                return true;

            // Synchronisation is turned off while coefficients and warnings are produced, and
            // turned back on at the end of a full run.
            component.setSyncronize(false); //Aggiorno l'elenco degli errori
            int numUI = component.getDataCount(csimil4Type.CSIUNITAIMMOBILIARE);
            int numV = component.getDataCount(csimil4Type.CSIVANO);
            // Both units and rooms are required. Either one missing shows a message and fails the
            // check, which also stops calculate.
            if (numUI == 0)
            {
                csiActionCommand.ShowMessage(this.component, this, "Non sono presenti unità immobiliari!");
                return false;
            }
            if (numV == 0)
            {
                csiActionCommand.ShowMessage(this.component, this, "Non sono presenti vani!");
                return false;
            }

            // Each room first gets its coefficients recomputed, then one warning for each category
            // still at the placeholder and one for a zero surface. Warnings never fail the check.
            for (int i = 1; i <= numV; i++)
            {
                csiVano vano = (csiVano)component.getObject(csimil4Type.CSIVANO, i);
                calcCoeffVano(vano);
                if (vano.Luminosità.Equals("(non assegnato)"))
                    component.addWarning("Al vano " + vano.Nome + " non è stata assegnata la luminosità", vano.csiType(), vano.ID);
                if (vano.Orientamento.Equals("(non assegnato)"))
                    component.addWarning("Al vano " + vano.Nome + " non è stato assegnato l'orientamento", vano.csiType(), vano.ID);
                if (vano.Prospetto.Equals("(non assegnato)"))
                    component.addWarning("Al vano " + vano.Nome + " non è stato assegnato il prospetto", vano.csiType(), vano.ID);
                if (vano.AltezzaInterna.Equals("(non assegnato)"))
                    component.addWarning("Al vano " + vano.Nome + " non è stato assegnato l'altezza interna", vano.csiType(), vano.ID);
                if (vano.Utilizzazione.Equals("(non assegnato)"))
                    component.addWarning("Al vano " + vano.Nome + " non è stata assegnata l'utilizzazione", vano.csiType(), vano.ID);
                if (vano.getSuperficie() == 0)
                    component.addWarning("Il vano " + vano.Nome + " ha una superficie nulla", vano.csiType(), vano.ID);
                // Rooms and units share one progress range. With 30 rooms and 10 units, room 10
                // reports 10/40 × 100 = 25.
                component.executeProcess = Convert.ToInt16((Convert.ToDouble(i) / (numV + numUI)) * 100);
                component.executeProcessLabel = "Vano " + i.ToString() + "/" + numV.ToString();
            }
            for (int i = 1; i <= numUI; i++)
            {
                csiUnitaImmobiliare unità = (csiUnitaImmobiliare)component.getObject(csimil4Type.CSIUNITAIMMOBILIARE, i);
                calcCoeffUnita(unità);
                if (unità.Funzionalità.Equals("(non assegnato)"))
                    component.addWarning("All'unità " + unità.Nome + " non è stata assegnata la funzionalità", unità.csiType(), unità.ID);
                if (unità.PosizionePiano.Equals("(non assegnato)"))
                    component.addWarning("All'unità " + unità.Nome + " non è stata assegnata la posizione del piano", unità.csiType(), unità.ID);
                if (unità.Destinazione.Equals("(non assegnato)"))
                    component.addWarning("All'unità " + unità.Nome + " non è stata assegnata la destinazione", unità.csiType(), unità.ID);
                // A unit with no rooms is warned about only when AreeEsterne is also null or equal
                // to the empty string.
                if (unità.getNumVani() == 0)
                {
                    if (Equals(unità.AreeEsterne, null) || unità.AreeEsterne.Equals(""))
                        component.addWarning("L'unità " + unità.Nome + " non ha alcun vano o pertinenza assegnati", unità.csiType(), unità.ID);
                }
                // Units continue the progress after the rooms. With 30 rooms and 10 units, unit 5
                // reports 35/40 × 100 = 87.5, which Convert.ToInt16 rounds to 88.
                component.executeProcess = Convert.ToInt16((Convert.ToDouble(numV + i) / (numV + numUI)) * 100);
                component.executeProcessLabel = "Unità " + i.ToString() + "/" + numUI.ToString();
            }

            component.setSyncronize(true); //restituisco il controllo alla interfaccia
            return true;
        }

        //--------
        public Boolean calculate()
        {
            //controllo modello
            if (!check())
            {
                // A failed check stops the run here. Warnings alone do not, because check still
                // returns true when it has only added warnings.
                csiActionCommand.ShowMessage(this.component, this, "Effettuare prima il check per verificare la correttezza del modello!");
                return false;
            }
            // The unit count is not tested again below; the no-unit case is already rejected
            // inside check.
            int numEd = component.getDataCount(csimil4Type.CSIEDIFICIO);
            int numUI = component.getDataCount(csimil4Type.CSIUNITAIMMOBILIARE);
            int numV = component.getDataCount(csimil4Type.CSIVANO);
            int numAreaE = component.getDataCount(csimil4Type.CSIAREAESTERNA);
            // Passed unchanged to every stairs/lift table.
            double Linea = 0; //per ora non considero le superfici a linea
            // Names of the active tables in the order they are visited, used to turn a combined
            // table's component names into 1-based positions.
            List<String> _tabelle = new List<string>();

            if (numEd == 0)
            {
                csiActionCommand.ShowMessage(this.component, this, "Non è presente alcun edificio!");
                return false;
            }
            if (numV == 0)
            {
                csiActionCommand.ShowMessage(this.component, this, "Non sono presenti vani!");
                return false;
            }

            //inizializzo file di log
            Log.init((String)(component.getTempPath() + component.getActiveFileName(2) + "_mill.dat"), true);
            // Log.stop and Log.save are called only at the very end of a successful run.
            Log.start();

            //Calcolo tabelle millesimali
            TabMil mill = new TabMil();

            //1) creo le tabelle
            component.executeProcess = 0;
            component.executeProcessLabel = "Aggiunta tabelle";

            // Only tables whose Attiva field is "true" take part, and each is registered in TabMil
            // according to its Tipo.
            csiObject[] objs = component.getObjects(csimil4Type.CSITABELLATABMIL, "Attiva", "true");
            if (objs != null)
            {
                for (int i = 1; i <= objs.Length; i++)
                {
                    if (objs[i - 1] != null)
                    {
                        //aggiungo la tabella
                        csiTabellaTabMil tab = (csiTabellaTabMil)objs[i - 1];
                        // The name is recorded before the Tipo branch, so a table whose Tipo
                        // matches no branch still occupies a position that later combined tables
                        // count.
                        _tabelle.Add(tab.Nome);
                        if (tab.Tipo.Equals("Proprietà"))
                        {
                            // Property tables use the unit and room coefficient choices stored on
                            // the table definition.
                            mill.addTabellaProprietà(tab.Nome, tab.CoeffUnità, tab.CoeffVano);
                            Log.add("Tabella proprietà: " + tab.Nome);
                        }
                        else if (tab.Tipo.Equals("Scala/Ascensore"))
                        {
                            mill.addTabellaScalaAscensore(tab.Nome, tab.CoeffUnità, tab.CoeffVano, tab.PercTabellaProprietà, tab.PercAltezzaSuolo, tab.PianoEscluso, Linea);
                            Log.add("Tabella scala/ascensore: " + tab.Nome);
                        }
                        else if (tab.Tipo.Equals("Condizionamento"))
                        {
                            // The four shares must add up to exactly 100. For example, 40+30+20+10
                            // passes, while 40+30+20+9 stops the whole calculation before any
                            // result is written.
                            if ((tab.PercSupRadiante + tab.PercVolume + tab.PercDistanzaImpianto + tab.PercSupInterna) != 100)
                            {
                                csiActionCommand.ShowMessage(this.component, this, "La tabella di condizionamento deve avere una percentuale totale pari a 100");
                                return false;
                            }
                            mill.addTabellaCondizionamento(tab.Nome, tab.PercSupRadiante, tab.PercVolume, tab.PercDistanzaImpianto, tab.PercSupInterna);
                            Log.add("Tabella condizionamento: " + tab.Nome);
                        }
                        else if (tab.Tipo.Equals("Combinazione"))
                        {
                            if ((tab.PercTabella1 + tab.PercTabella2) != 100)
                            {
                                csiActionCommand.ShowMessage(this.component, this, "La tabella combinata deve avere una percentuale totale pari a 100");
                                return false;
                            }
                            // Components are referenced by 1-based position among the tables
                            // recorded earlier in this loop. With A, B and C already listed,
                            // Tabella1 = "B" passes 2; a name not yet listed gives IndexOf -1, so
                            // 0 is passed.
                            mill.addTabellaCombinata(tab.Nome, _tabelle.IndexOf(tab.Tabella1) + 1, tab.PercTabella1, _tabelle.IndexOf(tab.Tabella2) + 1, tab.PercTabella2);
                            Log.add("Tabella combinazione: " + tab.Nome);
                        }
                    }
                }
            }
            else
            {
                // A null result from getObjects ends the calculation with this message.
                csiActionCommand.ShowMessage(this.component, this, "Non è presente alcuna tabella");
                return false;
            }

            objs = null;

            //2) aggiungo le unità

            component.executeProcess = 5;
            component.executeProcessLabel = "Aggiunta unità";


            // Every unit is recalculated and added to TabMil with its global coefficient, table
            // list, quota_pc, floor and DistanzaImpianto. The id returned by addUnità links the
            // unit's external areas.
            objs = component.getObjects(csimil4Type.CSIUNITAIMMOBILIARE);
            if (objs != null)
            {
                for (int i = 1; i <= objs.Length; i++)
                {
                    csiUnitaImmobiliare unità = (csiUnitaImmobiliare)objs[i - 1];
                    unità.recalc("");
                    int uid = mill.addUnità(unità.Nome, unità.CoeffGlobale, unità.Tabelle, unità.quota_pc, unità.Piano, unità.DistanzaImpianto);
                    Log.add("Unità: " + unità.Nome + " coeff=" + unità.CoeffGlobale.ToString() + " tabelle=" + unità.Tabelle);
                    if (unità.AreeEsterne != null)
                    {
                        for (int j = 1; j <= unità.AreeEsterne.Length; j++)
                        {
                            string istr = unità.AreeEsterne[j - 1];
                            // Only entries with the "AreaEsterna." prefix are followed.
                            // Substring(12) drops exactly those 12 characters, so
                            // "AreaEsterna.Giardino1" becomes "Giardino1". An entry that names no
                            // existing area is skipped without a warning.
                            if (istr.StartsWith("AreaEsterna."))
                            {
                                istr = istr.Substring(12);
                                csiDataRow dr = (csiDataRow)component.getCsiDataRow(csimil4Type.CSIAREAESTERNA, "AreaEsterna", "Nome", istr);
                                if (!Object.Equals(dr, null))
                                {
                                    string utilizzazione = (String)dr.get("Utilizzazione");
                                    // Use, surface, coefficient and table list come from the
                                    // stored area row, so the area's CoeffGlobale there must
                                    // already be current. The initial 0 and 1 are replaced by the
                                    // getD reads.
                                    Double supArea = 0; Double coeffglob = 1;
                                    supArea = dr.getD("SupArea");
                                    coeffglob = dr.getD("CoeffGlobale");
                                    string tabelle = (String)dr.get("Tabelle");

                                    mill.addAreaEsterna(istr, utilizzazione, unità.Nome, uid, coeffglob, supArea, tabelle);
                                }
                            }
                        }
                    }
                }
            }

            objs = null;

            //3) aggiungo i vani
            component.executeProcess = 30;
            component.executeProcessLabel = "Aggiunta vani";
            // Each room is fetched and recalculated before its stored row is read for names,
            // geometry and coefficient.
            for (int i = 1; i <= numV; i++)
            {
                component.executeProcessLabel = "Aggiunta vano(" + i.ToString() + ")";
                csiVano vano = (csiVano)component.getObject(csimil4Type.CSIVANO, i, true);
                vano.recalc("");
                csiDataRow dr = (csiDataRow)component.getCsiDataRow(csimil4Type.CSIVANO, i, "Vano");
                //recupero proprietà del vano
                string name = (String)dr.get("Nome");
                string tipo = (String)dr.get("Tipo");
                string uname = (String)dr.get("Unita");
                string pnome = (String)dr.get("Piano");

                //cerco unità per ottenere quota ed eventualmente salto i vani orfani
                csiDataRow drU = (csiDataRow)component.getCsiDataRow(406, "UnitaImmobiliare", "Nome", uname);
                if (Equals(drU, null))
                {
                    component.addWarning("Il vano: " + name + " non appartiene ad una unità immobiliare", csimil4Type.CSIVANO, dr.getI("ID"));
                    continue;
                }
                //cerco piano per proprietà di default
                csiDataRow drP = (csiDataRow)component.getCsiDataRow(400, "Piano", "Nome", pnome);
                if (Equals(drP, null))
                {
                    component.addWarning("Il vano: " + name + " non appartiene ad un piano", csimil4Type.CSIVANO, dr.getI("ID"));
                    continue;
                }
                // quota_pc and uid are read here, but addVano receives the floor name pnome and
                // the uid that findUnità returns below.
                double quota_pc = drP.getD("quota_pc");
                string uName = (String)(drU.get("Nome"));
                int uid = drU.getI("ID");


                //recupero proprietà geometriche
                double sup = 0; double vol = 0; double supRad = 0; double coeffglob = 1;
                sup = dr.getD("SupVano");
                vol = dr.getD("VolumeVano");
                supRad = dr.getD("SupRadiante");
                coeffglob = dr.getD("CoeffGlobale");
                string _tabelle2 = (String)dr.get("Tabelle");

                // The id comes from TabMil by unit name and replaces the row ID read above, so the
                // room links to the record that addUnità created.
                uid = mill.findUnità((String)uName);
                mill.addVano(name, tipo, uName, uid, coeffglob, sup, vol, supRad, _tabelle2, pnome);
                Log.add("Vano: " + name + " unità=" + uName + " tabelle=" + _tabelle2);
            }

            //aggiungo le aree esterne
            component.executeProcessLabel = "Aggiunta aree esterne";
            // Progress goes to 9 and then straight to 10; external areas were already added
            // together with their units.
            component.executeProcess = 9;

            component.executeProcess = 10;
            
            //4) calcolo le tabelle
            component.executeProcessLabel = "Calcolo tabelle";
            Log.add("#CALCOLO MILLESIMI");

            try
            {
                // A failure inside the engine is recorded as a component error and the run
                // continues, so the result tables below are still cleared and rebuilt from what
                // TabMil holds.
                mill.calc();
            }
            catch (Exception e)
            {
                component.addError("Impossibile calcolare: " + e.Message);
            }

            //5) salvo le tabelle
            component.executeProcess = 90;
            component.executeProcessLabel = "Millesimi vani";


            // Old room results are cleared before writing, so each run replaces them rather than
            // appending. One row is written per entry in mill.vaniM, including its virtual surface
            // and table name.
            component.clearData(csimil4Type.CSIVANOTABMIL);
            Log.add("#TABELLA MILLESIMI VANI");
            for (int i = 1; i <= mill.vaniM.Count; i++)
            {
                csiVanoTabMil vanoTabMil = new csiVanoTabMil(component);
                vanoTabMil.createDataRow();
                vanoTabMil.setDefault();
                vanoTabMil.Nome = mill.vaniM[i - 1].name;
                vanoTabMil.Tipo = mill.vaniM[i - 1].tipo;
                vanoTabMil.Unita = mill.vaniM[i - 1].uname;
                vanoTabMil.Sup = mill.vaniM[i - 1].sup;
                vanoTabMil.SupVirtuale = mill.vaniM[i - 1].getSupVirtuale();
                vanoTabMil.SupRadiante = mill.vaniM[i - 1].supRad;
                vanoTabMil.Volume = mill.vaniM[i - 1].volume;
                vanoTabMil.Millesimi = mill.vaniM[i - 1].millesimi;
                vanoTabMil.Tabella = mill.vaniM[i - 1].tab;

                component.addNewObject(vanoTabMil);
            }

            component.executeProcess = 95;
            component.executeProcessLabel = "Millesimi unità";

            // Same replace-then-write pattern for units, one row per entry in mill.unitaM.
            component.clearData(csimil4Type.CSIUNITATABMIL);
            Log.add("#TABELLA MILLESIMI UNITA'");
            for (int i = 1; i <= mill.unitaM.Count; i++)
            {
                csiUnitaTabMil unita = new csiUnitaTabMil(component);
                unita.createDataRow();
                unita.setDefault();
                unita.Nome = mill.unitaM[i - 1].name;
                unita.SupInterna = mill.unitaM[i - 1].SupInterna;
                unita.SupVirtuale = mill.unitaM[i - 1].SupVirtuale;
                unita.SupRadiante = mill.unitaM[i - 1].SupRadiante;
                unita.Volume = mill.unitaM[i - 1].Volume;
                unita.quota_pc = mill.unitaM[i - 1].quota_pc;
                unita.DistanzaImpianto = mill.unitaM[i - 1].dist_impianto;
                unita.Millesimi = mill.unitaM[i - 1].millesimi;
                unita.Tabella = mill.unitaM[i - 1].tab;
                component.addNewObject(unita);
            }

            // Progress reaches 100, and the log is stopped and saved, only on this success path.
            component.executeProcess = 100;
            Log.stop();
            Log.save();
            return true;
        }


        //---------
        public override string printDocument(int index, string title, int mode)
        {
            // Templates sit in a folder under the output path named after the model extension
            // minus its first character, so an extension ".xyz" gives folder "xyz\". The file is
            // object.Template.<index>.docx.
            string path = component.getOutputPath(); path += component.getModelExt().Substring(1) + "\\";
            String template = path + "object.Template." + index.ToString() + ".docx";
            csiActionCommand cAction = new csiActionCommand(this.component, this);
            switch (index)
            {
                case TABMIL_RELAZIONE_TABELLE:
                    cAction.PrintProcess(title, new csiPrintDocument.printDocDelegate(this.printRelazioneCalcoloTabelle), template, mode);
                    break;
                // Both table reports first regenerate the tabellaN.docx files through
                // printMillesimi, then print the chosen template. An index matching no case prints
                // nothing.
                case TABMIL_TABELLE:
                    printMillesimi();
                    cAction.PrintProcess(title, new csiPrintDocument.printDocDelegate(this.printDocumentTabelleMillesimali), template, mode);
                    break;
                case TABMIL_TABELLE_RIDOTTA:
                    printMillesimi();
                    cAction.PrintProcess(title, new csiPrintDocument.printDocDelegate(this.printDocumentTabelleMillesimaliR), template, mode);
                    break;
            }
            // Always returns the empty string; the document itself goes through PrintProcess.
            return "";
        }

        /// <summary>
        /// Prints a document keyed "UnitàImmobiliare" in the view format, pdf by default, or in the
        /// edit format, docx by default, when printing to Word.
        /// </summary>
        public string printDocumentDescrizioneUnitàImmobiliari(String template, int mode)
        {
            csiPrintDocument printer = new csiPrintDocument(this.component, "UnitàImmobiliare", 1);
            printer.setFormatExt((String)csiConfig.getValue("Document.ViewFormat", "pdf"));
            if (mode == csiPrintDocument.PRINT_TO_WORD)
                printer.setFormatExt((String)csiConfig.getValue("Document.EditFormat", "docx"));
            // A template that cannot be opened yields the empty string.
            if (!printer.open(template))
                return "";

            //elaborazione
            printer.open(template);
            // Conditional blocks are tested first, then blocks and tables are expanded, and text
            // is converted last.
            printer.testConditionalBlocks();
            printer.setProcess(20);
            printer.expandBlocks();
            printer.setProcess(40);
            printer.expandTables();
            printer.setProcess(60);
            printer.convertText();
            printer.setProcess(80);
            printer.setProcess(100);

            printer.close();
            return printer.getOutput();
        }

        /// <summary>
        /// Stampa l'elenco delle tabelle millesimali
        /// </summary>
        public Boolean printMillesimi()
        {
            // Writes one Word document per active table listing its per-unit millesimi, into the
            // same folder printDocument reads templates from.
            string pathMill = component.getOutputPath() + component.getModelExt().Substring(1) + "\\";
            csiObject[] objs;

            // Old tabella*.docx files are deleted first, because File.Copy without overwrite
            // throws IOException when the target exists. Deleting them also removes files left
            // from tables that have since been deactivated.
            DirectoryInfo di = new DirectoryInfo(pathMill);
            foreach (FileInfo fi in di.EnumerateFiles("tabella*.docx"))
            {
                fi.Delete();
            }

            //1) creo i documenti di stampa tabelle millesimali
            objs = component.getObjects(csimil4Type.CSITABELLATABMIL);
            if (objs != null)
            {
                // j numbers the output files consecutively and advances only when a document was
                // produced. With three active tables where the second yields no output, the files
                // are tabella1 and tabella2.
                int j = 1;
                for (int i = 1; i <= objs.Length; i++)
                {
                    if (objs[i - 1] is csiTabellaTabMil tab)
                    {
                        // Inactive tables are skipped, which matches calculate, where only active
                        // tables produce results.
                        if (tab.Attiva)
                        {
                            //1.1) recupero documento per stampa elenco tabelle millesimali unità
                            csiUnitaTabMil u = (csiUnitaTabMil)component.getObject(csimil4Type.CSIUNITATABMIL);
                            if (u != null)
                            {
                                // An empty template name produces no file for this table, and j is
                                // not advanced.
                                string template = u.getDataListTemplate(0);
                                if (template != "")
                                {
                                    csiPrintDocument printer = new csiPrintDocument(component, "UnitaTabMil", 1);
                                    printer.setFormatExt((String)csiConfig.getValue("Document.EditFormat", "docx"));
                                    // Limits the unit results to rows of the current table by
                                    // name, so each file shows the millesimi of one table.
                                    printer.Filters.Add(csimil4Type.CSIUNITATABMIL, "Tabella='" + tab.Nome + "'");
                                    if (printer.open(template))
                                    {
                                        printer.checkInclude();
                                        printer.expandTables();
                                        printer.convertText();
                                        printer.close();
                                        string outFile = printer.getOutput();
                                        if (outFile != "")
                                        {
                                            System.IO.File.Copy(outFile, pathMill + "tabella" + j.ToString() + ".docx");
                                            j++;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return true;
        }

        //--------
        public string printDocumentTabelleMillesimali(string template, int mode)
        {
            // Full table report. printDocument calls printMillesimi just before this, so the
            // tabellaN.docx files are current when checkInclude runs on the template.
            csiPrintDocument printer = new csiPrintDocument(this.component, "UnitàImmobiliare", 1);
            printer.setFormatExt((String)csiConfig.getValue("Document.ViewFormat", "pdf"));
            if (mode == csiPrintDocument.PRINT_TO_WORD)
                printer.setFormatExt((String)csiConfig.getValue("Document.EditFormat", "docx"));
            if (!printer.open(template))
                return "";

            //elaborazione
            printer.setProcess(20);
            printer.checkInclude();
            printer.setProcess(40);
            printer.expandTables();
            printer.setProcess(60);
            printer.convertText();
            printer.setProcess(80);
            printer.setProcess(100);

            printer.close();
            return printer.getOutput();
        }

        //-------
        public string printDocumentTabelleMillesimaliR(string template, int mode)
        {
            // Same steps as printDocumentTabelleMillesimali; only the template that printDocument
            // passes differs.
            csiPrintDocument printer = new csiPrintDocument(this.component, "UnitàImmobiliare", 1);
            printer.setFormatExt((String)csiConfig.getValue("Document.ViewFormat", "pdf"));
            if (mode == csiPrintDocument.PRINT_TO_WORD)
                printer.setFormatExt((String)csiConfig.getValue("Document.EditFormat", "docx"));
            if (!printer.open(template))
                return "";

            //elaborazione
            printer.setProcess(20);
            printer.checkInclude();
            printer.setProcess(40);
            printer.expandTables();
            printer.setProcess(60);
            printer.convertText();
            printer.setProcess(80);
            printer.setProcess(100);

            printer.close();
            return printer.getOutput();
        }

        public string printRelazioneCalcoloTabelle(String template, int mode)
        {
            // The calculation object is fetched as item 1 of its type and only its objectName is
            // used, which gives the document key "CalcoloTabMil".
            csiCalcoloTabMil item = (csiCalcoloTabMil)component.getObject(csimil4Type.CSICALCOLOTABMIL, 1);
            csiPrintDocument printer = new csiPrintDocument(this.component, item.objectName(), 1 );
            printer.setFormatExt((String)csiConfig.getValue("Document.ViewFormat", "pdf"));
            if (mode == csiPrintDocument.PRINT_TO_WORD)
                printer.setFormatExt((String)csiConfig.getValue("Document.EditFormat", "docx"));
            if (!printer.open(template))
                return "";

            //elaborazione
            printer.open(template);
            printer.testConditionalBlocks();
            printer.setProcess(30);
            printer.expandBlocks();
            printer.setProcess(60);
            printer.expandTables();
            printer.setProcess(80);
            printer.convertText();
            printer.setProcess(100);

            printer.close();
            return printer.getOutput();
        }

        /// <summary>
        /// Same sequence as printRelazioneCalcoloTabelle except that tables are expanded with
        /// expandTables(false).
        /// </summary>
        public string printDefinizioneTabelleMillesimi(String template, int mode)
        {
            csiCalcoloTabMil item = (csiCalcoloTabMil)component.getObject(csimil4Type.CSICALCOLOTABMIL, 1);
            csiPrintDocument printer = new csiPrintDocument(this.component, item.objectName(), 1);
            printer.setFormatExt((String)csiConfig.getValue("Document.ViewFormat", "pdf"));
            if (mode == csiPrintDocument.PRINT_TO_WORD)
                printer.setFormatExt((String)csiConfig.getValue("Document.EditFormat", "docx"));
            if (!printer.open(template))
                return "";

            //elaborazione
            printer.open(template);
            printer.testConditionalBlocks();
            printer.setProcess(30);
            printer.expandBlocks();
            printer.setProcess(60);
            printer.expandTables(false);
            printer.setProcess(80);
            printer.convertText();
            printer.setProcess(100);

            printer.close();
            return printer.getOutput();
        }

        /// <summary>
        /// Same body as printDefinizioneTabelleMillesimi; the output differs only through the
        /// template the caller supplies.
        /// </summary>
        public string printDefinizioneCoefficienti(String template, int mode)
        {
            csiCalcoloTabMil item = (csiCalcoloTabMil)component.getObject(csimil4Type.CSICALCOLOTABMIL, 1);
            csiPrintDocument printer = new csiPrintDocument(this.component, item.objectName(), 1);
            printer.setFormatExt((String)csiConfig.getValue("Document.ViewFormat", "pdf"));
            if (mode == csiPrintDocument.PRINT_TO_WORD)
                printer.setFormatExt((String)csiConfig.getValue("Document.EditFormat", "docx"));
            if (!printer.open(template))
                return "";

            //elaborazione
            printer.open(template);
            printer.testConditionalBlocks();
            printer.setProcess(30);
            printer.expandBlocks();
            printer.setProcess(60);
            printer.expandTables(false);
            printer.setProcess(80);
            printer.convertText();
            printer.setProcess(100);

            printer.close();
            return printer.getOutput();
        }
        
        /// <summary>
        /// Same body as printDefinizioneTabelleMillesimi, driven by the caller's template.
        /// </summary>
        public string printRelazioneCalcoloSuperficiVirtuali(String template, int mode)
        {
            csiCalcoloTabMil item = (csiCalcoloTabMil)component.getObject(csimil4Type.CSICALCOLOTABMIL, 1);
            csiPrintDocument printer = new csiPrintDocument(this.component, item.objectName(), 1);
            printer.setFormatExt((String)csiConfig.getValue("Document.ViewFormat", "pdf"));
            if (mode == csiPrintDocument.PRINT_TO_WORD)
                printer.setFormatExt((String)csiConfig.getValue("Document.EditFormat", "docx"));
            if (!printer.open(template))
                return "";

            //elaborazione
            printer.open(template);
            printer.testConditionalBlocks();
            printer.setProcess(30);
            printer.expandBlocks();
            printer.setProcess(60);
            printer.expandTables(false);
            printer.setProcess(80);
            printer.convertText();
            printer.setProcess(100);

            printer.close();
            return printer.getOutput();
        }
        #endregion

        #region classi annidate
        //classe stringConverter con caratteristiche modificate
        private class objStringConverter : StringConverter
        {
            /// <summary>
            /// Returning true from both methods makes the standard values a closed list, so only
            /// listed entries can be chosen.
            /// </summary>
            public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            /// <summary>
            /// Only the Tecnico property gets values, taken from _ListofAnagrafica as filled by
            /// init; any other property gets null.
            /// </summary>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                //completamento automatico dei campi interessati (rimpiazzato find-on-demand)
                if (context.PropertyDescriptor.Name.Equals("Tecnico"))
                {
                    return new
                            StandardValuesCollection((ICollection)csiCalcoloTabMil._ListofAnagrafica);
                }
                return null;
            }
        }
        #endregion
    }
}
