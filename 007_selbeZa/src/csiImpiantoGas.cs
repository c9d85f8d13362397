/*
 * Holds the settings of a gas system and calculates its network. Wizard data clears the floors and
 * gas elements and builds new ones. check validates every gas element and sets a progress value.
 * calculate stores the component's object lists in the array fields, turns condotte, montanti and
 * diramazioni into nodes and stretches of an ImpGasNet, runs it, then writes the per-stretch
 * values and terminal pressures back and compares each terminal's total loss with dpmax.
 * printDocument sends each report index to one of three print methods, which share one template
 * pipeline and copy the result to a name built from the active file.
 */
using DocumentFormat.OpenXml;
using Google.Maps.Direction;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Xml.Serialization;

namespace selbeZa
{
    /// <summary>
    /// Derived from csiImpianto; besides the overridden hooks it keeps the object arrays of the
    /// last calculation, which initRisultati reuses, and gas properties that are read again from
    /// the selected gas type on every get.
    /// </summary>
    public class csiImpiantoGas : csiImpianto
    {

        /// <summary>
        /// Categoria gas
        /// </summary>
        private const string catGas = "G) Gas";

        /// <summary>
        /// Categoria risultati
        /// </summary>
        private const string catRisultati = "R) Risultati";


        /// <summary>
        /// elenco dei piani
        /// </summary>
        private csiObject[] piani = null;

        /// <summary>
        /// elenco dei generatori
        /// </summary>
        private csiObject[] generatori = null;

        /// <summary>
        /// elenco dei terminali
        /// </summary>
        private csiObject[] utenze = null;

        /// <summary>
        /// elenco delle condotte
        /// </summary>
        private csiObject[] condotte = null;

        /// <summary>
        /// elenco delle montanti
        /// </summary>
        private csiObject[] montanti = null;

        /// <summary>
        /// elenco dei pozzetti
        /// </summary>
        private csiObject[] pozzetti = null;

        /// <summary>
        /// elenco delle diramazioni
        /// </summary>
        private csiObject[] diramazioni = null;


        /// <summary>
        ///     Tipo di oggetto
        /// </summary>
        /// <param name="component">Oggetto component</param>
        public csiImpiantoGas(csiComponent component) : base(component, 0)
        {
            // non fa niente
        }
        /// <summary>
        ///     tipo di oggetto idraulico
        /// </summary>
        /// <param name="component">Oggetto component</param>
        /// <param name="index">indice dell'oggetto</param>
        public csiImpiantoGas(csiComponent component, int index) : base(component, index)
        {
            // Only this constructor and the three-argument one with bInit true run init; the
            // single-argument one passes index 0 to the base and never calls init, so dpmax keeps
            // whatever the base holds.
            init();

        }

        /// <summary>
        ///     tipo di oggetto idraulico
        /// </summary>
        /// <param name="component">Oggetto component</param>
        /// <param name="index">indice dell'oggetto</param>
        /// <param name="bInit">Inizializza</param>
        public csiImpiantoGas(csiComponent component, int index, bool bInit) : base(component, index)
        {
            // With bInit false neither the dpmax default nor the csiEMTrasporto flag below is
            // applied.
            if (bInit) init();
        }

        /// <summary>
        /// Inizializza l'oggetto
        /// </summary>
        public override void init()
        {
            // caso standard
            base.init();
            // A stored dpmax of exactly 0 counts as unset and becomes 2; any other value, negative
            // ones included, is kept. The following assignment goes through the class name
            // csiEMTrasporto, so it changes a static member seen by every user of that class, not
            // only this object.
            if (this.dpmax == 0)
                this.dpmax = 2;
            // lunghezze calcolate tra gli oggetti
            csiEMTrasporto.bLengthAutom = false;
        }

        /// <summary>
        /// Recupera gli eventuali dati dalla creazione wizard di oggetti
        /// </summary>
        /// <returns></returns>
        public override object getWizardData()
        {
            // The wizard data is built from the component alone; no field of this object is copied
            // into it.
            csiWizardDataImpianto wizardData = new csiWizardDataImpianto(component);
            return wizardData;
        }

        /// <summary>
        /// Imposta i dati provenienti dalla creazione wizard di oggetti
        /// </summary>
        /// <param name="data"></param>
        public override void setWizardData(object data)
        {
            // The cast throws if data is some other type; a null data passes the cast and then
            // fails on wizardData.mode.
            csiWizardDataImpianto wizardData = (csiWizardDataImpianto)data;
            // Only mode 0 gives "Schema"; every other value gives "Modello". Modalita is read
            // again further down, so this variable must be set before that test.
            if (wizardData.mode == 0)
                setVar("Modalita", "Schema");
            else
                setVar("Modalita", "Modello");
            // cancella i dati
            component.clearData(AllObject.csiPiano);
            // All these lists are emptied before any floor or schema element is added, so running
            // the wizard again replaces them instead of appending to them.
            component.clearData(AllObject.csiPozzettoGas);
            component.clearData(AllObject.colonnaMontanteGas);
            component.clearData(AllObject.csiCondottaGas);
            component.clearData(AllObject.csiGeneratoreCalore);
            component.clearData(AllObject.csiDiramazioneGas);
            component.clearData(AllObject.utenzaGas);
            // Type code 284 is cleared with the named gas types and comes back in check and
            // calculate as an endpoint type for condotte, montanti and diramazioni.
            component.clearData(284);
            // aggiunge i piani
            for (int i = 1; i <= wizardData.NumPiani; i++)
            {
                // Names are zero-based, with the first one renamed: NumPiani = 3 gives
                // "PianoTerra", "Piano1", "Piano2". NumPiani of 0 or less adds no floor, and
                // calculate then builds no montante stretch.
                string nome = "Piano" + (i - 1).ToString();
                if (i == 1)
                    nome = "PianoTerra";
                // Floors are added in loop order, one per iteration, with the same fixed trailing
                // arguments for each.
                csiPiano.add(component, nome, null, -1, 0, 0);

            }
            // aggiunge le montanti e i pozzetti se impianto in modalità schema
            if (Modalita.Equals("Schema"))
            {
                // aggiunte montanti
                for (int i = 1; i <= wizardData.NumMontantiGas; i++)
                    csiColonnaMontanteGas.addToSchema(component, "");
                // aggiunge i pozzetti
                csiPozzettoGas.addsToSchema(component);
            }
        }

        /// <summary>
        ///     Nome dell'oggetto
        /// </summary>
        /// <returns>Nome</returns>
        public override string objectName() { return "ImpiantoGas"; }
        /// <summary>
        ///     Nome della lista dell'oggetto
        /// </summary>
        /// <returns>Nome</returns>
        public override string objectListName() { return "ImpiantiGas"; }
        /// <summary>
        ///     Tipo di oggetto
        /// </summary>
        /// <returns>Identificativo del tipo di oggetto</returns>
        public override int csiType() { return (int)AllObject.csiImpiantoESGas; }

        ///<summary>
        /// Icona di oggetto
        ///</summary>
        ///<param name="mode">Modalità</param>
        /// <returns>Numero immagine</returns>
        public override int getIcon(int mode)
        {
            // Every mode gets the same image number.
            return 451;
        }

        /// <summary>
        /// Utilizzata per modificare o visualizzare una finestra di dialogo
        /// su un oggetto "attivo" di progetto
        /// </summary>
        /// <remarks>
        ///  Il parametro opCode può assumere i seguenti valori:
        ///     "Title"  per ottenere il titolo di uno o più elementi
        /// </remarks>
        /// <param name="sender">Applicazione richiedente</param>
        /// <param name="varname">Codice richiesta</param>
        /// <param name="value">Valore attuale verifica</param>
        /// <returns>Valore restituito assunto dall'oggetto onCheck</returns>
        public override string find(object sender, string varname, string value)
        {
            // tipo di gas
            if (varname.Equals("Gas"))
            {
                // The list editor over cmpTipiBase is filtered to Categoria='Gas'. The chosen
                // type's name becomes the new value. Cancelling returns null, which gives an empty
                // string and so clears the gas rather than keeping the old one.
                csiTipo tipo = (csiTipo)csiActionCommand.SelectByListEditor(this.component.cmpTipiBase, this, "Seleziona tipo di gas", (int)AllObject.csiTipoIdrico, "Categoria='Gas'", true);
                if (tipo != null)
                    return tipo.getName();
                else
                    return "";
            }
            // Any varname other than "Gas" returns the current value unchanged.
            return value;
        }

        /// <summary>
        /// metodo set per stampa della relazione
        /// </summary>
        /// <param name="index">indice del documento</param>
        /// <param name="title">titolo</param>
        public override string printDocument(int index, string title, int mode)
        {
            // PrintProcess receives one of the three print methods below as a delegate, along with
            // the template path and mode.
            csiActionCommand action = new csiActionCommand(component, this);
            string outpath = component.getOutputPath();
            // Path is output path, then the model extension without its first character, then a
            // backslash and "object.Template.<index>.docx". For example, extension ".abc" with
            // index 2 gives "<outpath>abc\object.Template.2.docx". The extension needs at least
            // one character or Substring throws.
            string template = outpath + component.getModelExt().Substring(1) + "\\" + "object.Template." + index.ToString() + ".docx";
            // Only indexes 1, 2 and 3 start a print; any other index does nothing.
            switch (index)
            {
                case 1: // relazione di calcolo
                    action.PrintProcess(title, printRelazioneCalcolo, template, mode);
                    break;
                case 2: // relazione dei materiali
                    // aggirna i dati
                    component.UpdateUtilizzoTipologie();
                    // The materials report refreshes tipologie usage here, before PrintProcess.
                    // The calculation report does its own refresh inside printRelazioneCalcolo.
                    action.PrintProcess(title, printRelazioneMateriali, template, mode);
                    break;
                case 3: // dichiarazione di conformità
                    action.PrintProcess(title, printDichiarazioneConformità, template, mode);
                    break;
            }
            // Always returns an empty string; the path of the produced file stays with the print
            // method run by PrintProcess.
            return "";
        }

        /// <summary>
        /// Stampa della relazione di calcolo
        /// </summary>
        /// <param name="template">Documento template</param>
        /// <param name="mode">Modo di conversione</param>
        /// <returns>Documento creato</returns>
        public string printRelazioneCalcolo(string template, int mode)
        {
            // The report always describes the component's gas system at index 1, and its Calcolato
            // flag decides the question below, not this instance's flag. If that object is missing
            // or of another type, the cast or the property access fails.
            csiImpiantoGas impianto = (csiImpiantoGas)component.getObject(AllObject.csiImpiantoESGas, 1);
            if (!impianto.Calcolato)
            {
                // Answering no ends the report with an empty string and no document.
                if (!csiActionCommand.ShowQueryYesNo(component, this, "Impianto non calcolato. Proseguire?"))
                    return "";
            }
            // aggiora l'utilizzo delle tipologie
            component.UpdateUtilizzoTipologie();
            // External tipologie are refreshed only when the component has cmpTipologie; otherwise
            // only the local refresh above runs.
            if (component.cmpTipologie != null)
            {
                // aggiorna le tipologie dell'utenas esterna
                component.cmpTipologie.UpdateUtilizzoTipologie();
            }
            csiPrintDocument print = new csiPrintDocument(component, impianto.objectName(), 1);
            // Mode 0 takes the config value "Document.ViewFormat" (default "pdf"). Every other
            // mode takes "Document.EditFormat" (default "docx"). The chosen extension also ends
            // nomefile.
            if (mode == 0)
                print.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            else
                print.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            // Final name is the two parts of the active file name (codes 3 then 2), then
            // ".Relazione di calcolo.", then the format extension. With parts "dir\" and "prog"
            // and pdf this gives "dir\prog.Relazione di calcolo.pdf".
            string nomefile = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione di calcolo." + print.formatExt;
            // output
            print.open(template);
            // The document steps run in a fixed order: open, conditional blocks, block expansion,
            // tables, text conversion, trim, close. setProcess gets 30, 50, 60, 80 and 100 between
            // them.
            print.setProcess(30);
            // espande i blocchi condizionali
            print.testConditionalBlocks();
            print.setProcess(50);
            print.expandBlocks();
            print.setProcess(60);
            // tabelle
            print.expandTables(true);
            print.setProcess(80);
            print.convertText();
            print.trim();
            print.setProcess(100);
            // chiude il documento
            print.close();
            // apre il documento
            try
            {
                // The temporary output is copied over nomefile, overwriting it, and then deleted.
                // If either call throws, the exception is ignored and the temporary path is
                // returned. If the copy succeeded but the delete failed, a copy exists at nomefile
                // yet the temporary path is still returned.
                File.Copy(print.getOutput(), nomefile, true);
                File.Delete(print.getOutput());
                return nomefile;
            }
            catch (Exception) { }

            return print.getOutput();
        }

        /// <summary>
        /// Stampa della relazione dei materiali
        /// </summary>
        /// <param name="template">Documento template</param>
        /// <param name="mode">Modo di conversione</param>
        /// <returns>Documento creato</returns>
        public string printRelazioneMateriali(string template, int mode)
        {
            // Same pipeline as printRelazioneCalcolo but with no "not calculated" question and no
            // tipologie refresh; the print is named with the literal "ImpiantoGas", the string
            // objectName() also returns.
            csiPrintDocument print = new csiPrintDocument(component, "ImpiantoGas", 1);
            if (mode == 0)
                print.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            else
                print.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            // Built like the calculation report's name, ending in ".Relazione dei materiali." and
            // the chosen extension.
            string nomefile = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione dei materiali." + print.formatExt;
            // output
            print.open(template);
            print.setProcess(30);
            // espande i blocchi condizionali
            print.testConditionalBlocks();
            print.setProcess(50);
            print.expandBlocks();
            print.setProcess(60);
            // tabelle
            print.expandTables(true);
            print.setProcess(80);
            print.convertText();
            print.trim();
            print.setProcess(100);
            // chiude il documento
            print.close();
            // apre il documento
            try
            {
                // Same copy, delete and fallback behaviour as in printRelazioneCalcolo.
                File.Copy(print.getOutput(), nomefile, true);
                File.Delete(print.getOutput());
                return nomefile;
            }
            catch (Exception) { }

            return print.getOutput();
        }

        /// <summary>
        /// Stampa della dichiarazione di conformità
        /// </summary>
        /// <param name="template">Documento template</param>
        /// <param name="mode">Modo di conversione</param>
        /// <returns>Documento creato</returns>
        public string printDichiarazioneConformità(string template, int mode)
        {
            // The conformity declaration has no expandBlocks step: it goes from conditional blocks
            // straight to tables, and setProcess never gets 60.
            csiPrintDocument print = new csiPrintDocument(component, "DichiarazioneConformità", 1);
            if (mode == 0)
                print.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            else
                print.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            // Ends in ".Dichiarazione di conformità." and the format extension; same two-part file
            // prefix as the other reports.
            string nomefile = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Dichiarazione di conformità." + print.formatExt;
            // output
            print.open(template);
            print.setProcess(30);
            // espande i blocchi condizionali
            print.testConditionalBlocks();
            print.setProcess(50);
            // tabelle
            print.expandTables(true);
            print.setProcess(80);
            print.convertText();
            print.trim();
            print.setProcess(100);
            // chiude il documento
            print.close();
            // apre il documento
            try
            {
                // On any exception from copy or delete the temporary output path is returned
                // instead of nomefile.
                File.Copy(print.getOutput(), nomefile, true);
                File.Delete(print.getOutput());
                return nomefile;
            }
            catch (Exception) { }
            return print.getOutput();
        }

        /// <summary>
        /// Controllo
        /// </summary>
        /// <param name="mode">Modo di controllo</param>
        /// <returns>Verifica superata</returns>
        public override List<csiObjectMsgLink> check(int mode)
        {
            // Type codes checked, in this order. Feed types come first and the endpoint type 284
            // sits between condotte and generators. Every object of these types is cast to
            // csiProduct below, so each type must derive from it.
            int[] linengas = { AllObject.csiConsegnaGas, AllObject.serbatoioGas, AllObject.csiDiramazioneGas, AllObject.colonnaMontanteGas, AllObject.csiCondottaGas, 284, AllObject.csiGeneratoreCalore, AllObject.utenzaGas };
            component.executeProcessLabel = "Check elementi";
            // Progress starts at 10 and the element loop moves it up to 80; the end of the method
            // sets 100.
            component.executeProcess = 10;
            // Clearing first means the returned list holds only this check's messages.
            component.clearMessages();
            int i;
            int totElem = 0;
            // First pass only counts objects, disabled ones included, to get the denominator for
            // the progress figure.
            for (i = 1; i <= linengas.Length; i++)
                totElem = totElem + component.getDataCount(linengas[i - 1]);
            csiDrawMode drawMode = new csiDrawMode();
            // verifica le proprietà 
            int nElem = 0;
            for (i = 1; i <= linengas.Length; i++)
            {
                int nObjects = component.getDataCount(linengas[i - 1]);
                for (int k = 1; k <= nObjects; k++)
                {
                    // Indexes are 1-based, from 1 to the count returned by getDataCount.
                    csiProduct elem = (csiProduct)component.getObject(linengas[i - 1], k, true);
                    // Disabled elements are skipped for checks and progress, but they stay in
                    // totElem. So with disabled elements present, progress stops below 80.
                    if (!elem.Disabilitato)
                    {
                        // A null check result adds nothing; only a result whose bResult is false
                        // adds a warning made from the element's tooltip and status.
                        csiCheck check = elem.getCheck(csiObject.checkMode.verify);
                        if (!Object.Equals(check, null))
                            if (!check.bResult)
                                component.addWarning("Warning: " + elem.getTooltip(drawMode) + " " + check.status, elem.csiType(), elem.ID);

                        // Only condotte and diramazioni get this extra rule. Equal "Origine" and
                        // "Recapito" strings (case-sensitive comparison) are an error, not a
                        // warning.
                        if (linengas[i - 1] == (int)AllObject.csiCondottaGas)
                        {
                            csiCondottaGas C = (csiCondottaGas)elem;
                            if (C.getVarS("Origine").Equals(C.getVarS("Recapito")))
                                component.addError(new csiObjectMsgLink("La condotta " + elem.getName() + " ha origine e recapito coincidenti", elem.csiType(), elem.ID));
                        }
                        else if (linengas[i - 1] == (int)AllObject.csiDiramazioneGas)
                        {
                            csiDiramazioneGas C = (csiDiramazioneGas)elem;
                            if (C.getVarS("Origine").Equals(C.getVarS("Recapito")))
                                component.addError(new csiObjectMsgLink("La diramazione " + elem.getName() + " ha origine e recapito coincidenti", elem.csiType(), elem.ID));
                        }
                        // Progress is 10 + round(nElem / totElem × 70). Five of 20 elements gives
                        // 17.5, which Convert.ToInt16 rounds to the even 18, so progress is 28.
                        nElem++;
                        component.executeProcessLabel = "Check elementi (" + nElem.ToString() + "/" + totElem.ToString() + ")";
                        component.executeProcess = 10 + Convert.ToInt16((Convert.ToDouble(nElem) / totElem * 100) * 0.7);
                    }
                }
                // The summary count per type includes disabled objects, because it uses nObjects
                // and not nElem.
                if (nObjects > 0)
                    component.addMessage(component.getObject(linengas[i - 1]).objectListName() + " n." + nObjects.ToString());
            }
            // Only csiConsegnaGas objects are counted, and anything other than exactly one, zero
            // or two alike, adds the warning.
            int np = component.getDataCount(AllObject.csiConsegnaGas);
            component.executeProcessLabel = "Check consegna(" + np.ToString() + ")";
            if (np != 1)
                component.addWarning("Warning: deve esistere una consegna o un serbatoio");
            // The totals include every warning and error added above, so this consegna warning
            // alone is enough to give the failure message.
            int nwarnings = component.getCountMessages(csiObjectMsgLink.Tipo.warning);
            int nerrors = component.getCountMessages(csiObjectMsgLink.Tipo.error);
            // Both outcomes go through addWarning, so the pass message is itself stored as a
            // warning.
            if (nwarnings > 0 || nerrors > 0)
                component.addWarning("WARNING(" + nwarnings.ToString() + ") ERROR(" + nerrors.ToString() + "): prima di effettuare il calcolo modificare gli elementi di progetto");
            else
                component.addWarning("Controllo elementi di progetto superato");

            component.executeProcessLabel = "Controllo effettuato";
            component.executeProcess = 100;
            // Returns the component's shared message list; a later clearMessages on the component
            // affects it.
            return component.messages;
        }

        // inizializza i risultati
        public void initRisultati()
        {
            // Each array stays null until calculate has filled it, and a null array is skipped.
            // Only "Qo" is reset, and only on condotte, diramazioni and montanti.
            if (this.condotte != null)
                for (int i = 1; i <= this.condotte.Length; i++)
                    this.condotte[i - 1].setVar("Qo", 0);
            if (this.diramazioni != null)
                for (int i = 1; i <= this.diramazioni.Length; i++)
                    this.diramazioni[i - 1].setVar("Qo", 0);
            if (this.montanti != null)
                for (int i = 1; i <= this.montanti.Length; i++)
                    this.montanti[i - 1].setVar("Qo", 0);
        }

        // calcola la rete e determina il fabbisogno in ogni sottorete
        /// <summary>
        ///     Calcolo
        /// </summary>
        /// <param name="mode">Modo di calcolo</param>
        /// <returns>Ok verifica superata</returns>
        public override List<csiObjectMsgLink> calculate(int mode)
        {
            // Calcolato stays false if an exception escapes before the end. The last step sets it
            // true whatever the message counts.
            this.Calcolato = false;
            component.clearMessages();
            component.addMessage("#GAS");
            // Reading Gas, ro, Hs, Hi and nic here also stores each value, because those getters
            // write the looked-up parameter through setVarD.
            component.addMessage(this.Gas);
            component.addMessage("Densità: " + this.ro.ToString());
            component.addMessage("Potere calorifico superiore: " + this.Hs.ToString());
            component.addMessage("Potere calorifico inferiore: " + this.Hi.ToString());
            component.addMessage("Viscosità cinematica: " + this.nic.ToString());
            component.addMessage("#CALCOLO FABBISOGNO PORTATE DI GAS");
            component.executeProcessLabel = "Calcolo fabbisogno portate di gas";
            component.executeProcess = 10;
            // rete di teste
            double dz = 0.1;
            int nlines = 0;
            string verificaOK = "OK";
            // icone dei punti
            point3D p3d = null;
            // caso schema
            int iconpoint = 0;
            // In "Schema" mode every getPoint call below gets the toponimoCamino code as its
            // argument; otherwise it gets 0.
            if (Modalita.Equals("Schema"))
                iconpoint = (int)AllObject.toponimoCamino;
            // These arrays are stored in fields, so initRisultati can reach the objects of this
            // run after it ends.
            this.piani = component.getObjects(AllObject.csiPiano, false);
            this.condotte = component.getObjects(AllObject.csiCondottaGas, true);
            this.diramazioni = component.getObjects(AllObject.csiDiramazioneGas, true);
            this.montanti = component.getObjects(AllObject.colonnaMontanteGas, false);
            this.generatori = component.getObjects(AllObject.csiGeneratoreCalore, false);
            this.utenze = component.getObjects(AllObject.utenzaGas, false);

            // file di log
            Log.init(component.getTempPath() + component.getActiveFileName(2) + "_gas.dat", true);
            // Logging starts before the network is built. It stops and saves right after
            // net.Calculate, so the result write-back below is not logged.
            Log.start();


            // crea la rete
            ImpGasNet net = new ImpGasNet();
            ImpGasNet.Nodo np = null;
            ImpGasNet.Nodo nv = null;
            csiTerritorio t = (csiTerritorio)this.component.getTerritorio();
            // These are set through the type name, so they are static values shared by every
            // ImpGasNet; they must be set before Calculate runs.
            ImpGasNet.Hs_gas = this.Hs;
            ImpGasNet.Hi_gas = this.Hi;
            ImpGasNet.nic_gas = this.nic;
            ImpGasNet.ro_gas = this.ro;

            // condotte
            if (this.condotte != null)
            {
                // A condotta may start at a consegna, a serbatoio or a type-284 element, but it
                // may only end at a type-284 element.
                foreach (csiCondottaGas condotta in this.condotte)
                {
                    // trova l'origine nella rete
                    csiProduct origine = (csiProduct)this.component.getElementoByLinkName(new int[] { AllObject.csiConsegnaGas, AllObject.serbatoioGas, 284 }, condotta.Origine);
                    // A missing origin or recapito only adds a warning and skips this condotta;
                    // the network is still built from the rest.
                    if (Object.Equals(origine, null))
                        component.addWarning("Non esiste: <" + condotta.Origine + "> nella condotta: " + condotta.Nome);
                    else
                    {
                        csiProduct recapito = (csiProduct)this.component.getElementoByLinkName(new int[] { 284 }, condotta.Recapito);
                        if (Object.Equals(recapito, null))
                            component.addWarning("Non esiste: <" + condotta.Recapito + "> nella condotta: " + condotta.Nome);
                        else
                        {
                            // aggiunge i nodi per origine e recapito già inseriti
                            // determina se è una teste 
                            if (origine.csiType() == AllObject.csiConsegnaGas || origine.csiType() == AllObject.serbatoioGas)
                            {
                                // A feed node takes the origin's "H" value. nlines counts feed
                                // nodes added, so one consegna that feeds two condotte counts
                                // twice.
                                np = net.addNodoAlimentazione(origine.getPoint(iconpoint), origine.getVarD("H"), dz, origine.getLinkName());
                                nlines++;
                            }
                            else if (origine.csiType() == 284)
                                np = net.addNodoInterno(origine.getPoint(iconpoint), dz, origine.getLinkName());

                            // nodo di recapito
                            nv = net.addNodoInterno(recapito.getPoint(iconpoint), dz, recapito.getLinkName());
                            // Stretch length is lunghezza_calc plus Leq. Results are looked up
                            // later by the same link name.
                            if (!Object.Equals(np, null) && !Object.Equals(nv, null))
                                net.addTratto(np.num, nv.num, condotta.lunghezza_calc + condotta.Leq, condotta.diametro, condotta.getLinkName());
                            else
                                component.addWarning("Impossibile inserire la condotta: " + condotta.Nome);
                        }
                    }
                }
            }
            // montanti
            if (this.montanti != null)
            {
                // A montante may start only at a type-284 element. It becomes one stretch per
                // floor, in piani order.
                foreach (csiColonnaMontanteGas montante in this.montanti)
                {
                    // trova l'origine nella rete
                    csiProduct origine = (csiProduct)this.component.getElementoByLinkName(new int[] { 284 }, montante.Origine);
                    if (Object.Equals(origine, null))
                        component.addWarning("Non esiste: <" + montante.Origine + "> nella montante: " + montante.Nome);
                    else
                    {
                        // p3d is the montante's base point, and dz_s holds the previous floor's
                        // quota_pc, starting at 0.
                        p3d = montante.getPoint(iconpoint);
                        double dz_s = 0;
                        for (int i = 1; i <= this.piani.Length; i++)
                        {
                            csiPiano piano = (csiPiano)this.piani[i - 1];
                            // ricerca del nodo alla base / nodo alla quota
                            if (i == 1)
                                np = net.addNodoInterno(origine.getPoint(iconpoint), dz, origine.getLinkName());
                            else
                                np = net.addNodoInterno(p3d.toTranslate(0, 0, dz_s), dz, montante.getLinkName());

                            // Floors with quota_pc 0, 3 and 6 give these stretches: origin to
                            // base+0, then base+0 to base+3, then base+3 to base+6. Each length is
                            // the floor's h + hSolaio + Leq, not the difference in quota.
                            nv = net.addNodoInterno(p3d.toTranslate(0, 0, piano.quota_pc), dz, montante.getLinkName());
                            if (!Object.Equals(np, null) && !Object.Equals(nv, null))
                            {
                                // When addNodoInterno returns the same node number for both ends,
                                // no stretch is added and an error is logged. Each stretch is
                                // named with the montante's link name plus "_i" ("_1", "_2"…), so
                                // the link-name lookups below never match montante stretches.
                                if (np.num != nv.num)
                                    net.addTratto(np.num, nv.num, piano.h + piano.hSolaio + montante.Leq, montante.diametro, montante.getLinkName() + "_" + i.ToString());
                                else
                                    // montante lunga 0 m
                                    component.addError("Impossibile schematizzare la montante: " + montante.Nome);
                            }
                            else
                            {
                                // continue skips the dz_s update, so the next floor starts again
                                // from the last level that was reached.
                                component.addWarning("Impossibile inserire la montante: " + montante.Nome);
                                continue;
                            }
                            // dz_s also moves on after the zero-length error case, so later floors
                            // still climb from this level.
                            dz_s = piano.quota_pc;
                        }
                    }
                }
            }
            // diramazioni
            if (this.diramazioni != null)
            {
                // A diramazione may start at a montante, a type-284 element or a csiRecapitoGas.
                // It may end at a csiRecapitoGas, a generator or a utenza.
                foreach (csiDiramazioneGas diramazione in diramazioni)
                {
                    // trova l'origine nella rete
                    csiProduct origine = (csiProduct)this.component.getElementoByLinkName(new int[] { AllObject.colonnaMontanteGas, 284, AllObject.csiRecapitoGas }, diramazione.Origine);
                    if (Object.Equals(origine, null))
                        component.addWarning("Non esiste: <" + diramazione.Origine + "> nella diramazione: " + diramazione.Nome);
                    else
                    {
                        // aggiunge i nodi per origine e recapito già inseriti
                        if (origine.csiType() == AllObject.colonnaMontanteGas)
                        {
                            // For a montante origin the node is raised by the quota_pc of the
                            // diramazione's own floor. This matches the height of the montante
                            // node made for that floor, so the branch attaches at that level.
                            csiPiano piano = (csiPiano)diramazione.getObjPiano();
                            p3d = origine.getPoint(iconpoint);
                            p3d.z = p3d.z + piano.quota_pc;
                            np = net.addNodoInterno(p3d, dz, origine.getLinkName());
                        }
                        else
                            np = net.addNodoInterno(origine.getPoint(iconpoint), dz, origine.getLinkName());
                        // nodo di recapito
                        csiProduct recapito = (csiProduct)this.component.getElementoByLinkName(new int[] { AllObject.csiRecapitoGas, AllObject.csiGeneratoreCalore, AllObject.utenzaGas }, diramazione.Recapito);
                        // A missing recapito is an error linked to the diramazione, while a
                        // missing origin only warns. Any error stops the result write-back below.
                        if (Object.Equals(recapito, null))
                            component.addError("Non esiste: <" + diramazione.Recapito + "> nella diramazione: " + diramazione.Nome, diramazione.csiType(), diramazione.ID);
                        else
                        {
                            // A csiRecapitoGas end becomes an internal node. Generator and utenza
                            // ends become utenza nodes carrying their "Qn" value.
                            if (recapito.csiType() == AllObject.csiRecapitoGas)
                                nv = net.addNodoInterno(recapito.getPoint(iconpoint), dz, recapito.getLinkName());
                            else if (recapito.csiType() == AllObject.csiGeneratoreCalore || recapito.csiType() == AllObject.utenzaGas)
                                nv = net.addNodoUtenza(recapito.getPoint(iconpoint), recapito.getVarD("Qn"), dz, recapito.getLinkName());

                            if (!Object.Equals(np, null) && !Object.Equals(nv, null))
                                net.addTratto(np.num, nv.num, diramazione.lunghezza_calc + diramazione.Leq, diramazione.diametro, diramazione.getLinkName());
                            else
                                component.addWarning("Impossibile inserire la diramazione: " + diramazione.Nome);
                        }
                    }
                }
            }
            // Reports the feed-node count kept in nlines.
            component.addMessage(nlines + " linee di gas");

            // esegue calcolo sulla rete
            try
            {
                // Any exception from Calculate is logged and turned into an error, which then
                // skips all result write-back.
                net.Calculate();
            }
            catch (Exception ex)
            {
                Log.add("Errore nel calcolo: " + ex.Message);
                component.addError("Errore interno: " + ex.Message);
            }

            // Log
            int nerrors = component.getCountMessages(csiObjectMsgLink.Tipo.error);
            Log.stop();
            Log.save();
            // se non ci sono errori di connessione tra i componenti
            if (nerrors == 0)
            {
                // aggiorna i dati delle condotte
                component.executeProcessLabel = "Calcolo perdite di carico nelle tubazioni";
                // Results are written only when no error exists at all; otherwise objects keep
                // their earlier values and Verifica is not touched.
                component.addMessage("#ELENCO CONDOTTE");
                if (this.condotte != null)
                {
                    foreach (csiObject o in this.condotte)
                    {
                        csiCondottaGas cmp = (csiCondottaGas)o;
                        // Stretches are matched by link name. A condotta skipped while building
                        // has no stretch and gets nothing.
                        ImpGasNet.Tratto t1 = net.findTrattoByLinkName(cmp.getLinkName());
                        if (!Object.Equals(t1, null))
                        {
                            // A stretch whose t1.Qv is 0 is reported as disconnected and its
                            // object keeps its earlier values. Otherwise DH_m is t1.dp / t1.L:
                            // t1.dp 0.6 over t1.L 12 gives 0.05.
                            if (t1.Qv != 0)
                            {
                                // messaggio 
                                component.addMessage(t1.linkName + " D[mm]=" + t1.di.ToString() + " V[m/s]=" + t1.V.ToString("0.##") + " DH[mbar]=" + t1.dp.ToString("0.####"));
                                cmp.V = t1.V;
                                cmp.setVar("DH_m", t1.dp / t1.L);
                                cmp.setVar("DH", t1.dp);
                                // For condotte the value goes into Qo, the same variable
                                // initRisultati resets.
                                cmp.Qo = t1.Qv;
                            }
                            else
                                component.addWarning("Attenzione " + t1.linkName + " ha una portata nulla => il tratto è scollegato");
                        }
                    }
                }
                // aggiorna i dati delle diramazioni
                component.addMessage("#ELENCO DIRAMAZIONI");
                if (this.diramazioni != null)
                {
                    foreach (csiObject o in this.diramazioni)
                    {
                        csiDiramazioneGas cmp = (csiDiramazioneGas)o;
                        ImpGasNet.Tratto t1 = net.findTrattoByLinkName(cmp.getLinkName());
                        if (!Object.Equals(t1, null))
                        {
                            if (t1.Qv != 0)
                            {
                                // messaggio 
                                component.addMessage(t1.linkName + " D[mm]=" + t1.di.ToString() + " V[m/s]=" + t1.V.ToString("0.##") + " DH[mbar]=" + t1.dp.ToString("0.####"));
                                // Diramazioni get V through setVar and t1.Qv through Qv, while
                                // condotte use the V and Qo properties.
                                cmp.setVar("V", t1.V);
                                cmp.setVar("DH_m", t1.dp / t1.L);
                                cmp.setVar("DH", t1.dp);
                                cmp.Qv = t1.Qv;
                            }
                            else
                                component.addWarning("Attenzione " + t1.linkName + " ha una portata nulla => il tratto è scollegato");
                        }
                    }
                }
                // aggiorna i dati delle utenze
                component.executeProcessLabel = "Verifica pressioni alle utenze";
                component.addMessage("#PRESSIONI ALLE UTENZE");
                // verifica
                if (this.generatori != null)
                {
                    foreach (csiObject cmp in this.generatori)
                    {
                        csiGeneratoreCalore U = (csiGeneratoreCalore)cmp;
                        // Generators are matched to nodes by link name; one with no node only
                        // warns.
                        ImpGasNet.Nodo nodo = net.findNodoByLinkName(U.getLinkName());
                        if (Object.Equals(nodo, null))
                            component.addWarning("Nodo non trovato: " + U.getLinkName());
                        else
                        {
                            // calcDHtot for the node is compared with dpmax, and nodo.H is stored
                            // as "Pr". With dpmax 2 and a total of 2.3 a warning is added. Only
                            // the first terminal over the limit is named in verificaOK, because
                            // later ones find it no longer "OK".
                            double dHtot = net.calcDHtot(nodo);
                            U.setVar("Pr", nodo.H);
                            component.addMessage(U.getLinkName() + " P[mbar]=" + nodo.H.ToString("0.##") + " dpmax=" + dHtot.ToString("0.####"));
                            if (dHtot > this.dpmax)
                            {
                                component.addWarning("Perdita di carico superiore a quella ammissibile: " + dpmax.ToString());
                                if (verificaOK.Equals("OK"))
                                {
                                    verificaOK = "";
                                    verificaOK = "dp>dpmax in: " + U.getLinkName();
                                }
                            }
                        }
                    }
                }
                // utenze
                if (this.utenze != null)
                {
                    // Utenze follow the same rules as generators and share the same verificaOK, so
                    // with both over the limit the generator found first is the one named.
                    foreach (csiObject cmp in this.utenze)
                    {
                        csiUtenzaGas utenza = (csiUtenzaGas)cmp;
                        ImpGasNet.Nodo nodo = net.findNodoByLinkName(utenza.getLinkName());
                        if (Object.Equals(nodo, null))
                            component.addWarning("Nodo non trovato: " + utenza.getLinkName());
                        else
                        {
                            double dHtot = net.calcDHtot(nodo);
                            utenza.setVar("Pr", nodo.H);
                            component.addMessage(utenza.getLinkName() + " P[mbar]=" + nodo.H.ToString("0.##") + " dpmax=" + dHtot.ToString("0.####"));
                            if (dHtot > this.dpmax)
                            {
                                component.addWarning("Perdita di carico superiore a quella ammissibile: " + dpmax.ToString());
                                if (verificaOK.Equals("OK"))
                                {
                                    verificaOK = "";
                                    verificaOK = "dp>dpmax in: " + utenza.getLinkName();
                                }
                            }
                        }
                    }
                }
                // Verifica is written only in this no-error branch; with errors it keeps the
                // previous run's value.
                setVar("Verifica", verificaOK);
            }

            component.executeProcess = 100;
            component.executeProcessLabel = "";
            // Both counts include messages added during this run. The earlier nerrors value is
            // re-read because warnings and errors may have been added since.
            int nwarnings = component.getCountMessages(csiObjectMsgLink.Tipo.warning);
            nerrors = component.getCountMessages(csiObjectMsgLink.Tipo.error);
            if (nwarnings > 0 || nerrors > 0)
                component.addWarning("WARNING(" + nwarnings.ToString() + ") ERROR(" + nerrors.ToString() + "): sono presenti warning/errori");
            else
                component.addWarning("Verifica eseguita: " + verificaOK);
            // Set after the messages, so printRelazioneCalcolo will not ask again even when this
            // run produced errors.
            this.Calcolato = true;
            return component.messages;
        }

        /// <summary>
        /// Gas
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("Gas")]
        [Description("Tipologia di gas")]
        [Category(catGas)]
        public string Gas
        {
            get
            {
                // Stored under the variable "Gas"; find supplies the value chosen in the list
                // editor.
                return getVarS("Gas");
            }
            set
            {
                setVar("Gas", value);
            }
        }

        /// <summary>
        /// Densità del gas
        /// </summary>
        [SdMAttribute(uSdM.kg_mc, uSdM.kg_mc)]
        [System.ComponentModel.DisplayName("Densità")]
        [System.ComponentModel.Description("Densità")]
        [System.ComponentModel.Category(catGas)]
        public double ro
        {
            get
            {
                double ro = 0;
                // The type is looked up in the "Gas" category by the current Gas name; a missing
                // type gives 0. The getter returns what setVarD gives back, so every read also
                // writes "ro".
                csiTipo tipo = component.getTipo("Gas", Gas);
                if (tipo != null)
                    ro = tipo.getParameter("ro");
                return setVarD("ro", ro);
            }
        }
        /// <summary>
        /// Potere calorifico superiore
        /// </summary>
        [SdMAttribute(uSdM.kJ_mc, uSdM.kJ_mc)]
        [System.ComponentModel.DisplayName("Potere calorifico superiore")]
        [System.ComponentModel.Description("Potere calorifico superiore")]
        [System.ComponentModel.Category(catGas)]
        public double Hs
        {
            get
            {
                double Hs = 0;
                // Same lookup as ro, using parameter "Hs"; every read stores "Hs".
                csiTipo tipo = component.getTipo("Gas", Gas);
                if (tipo != null)
                    Hs = tipo.getParameter("Hs");
                return setVarD("Hs", Hs);
            }
        }
        /// <summary>
        /// Potere calorifico inferiore
        /// </summary>
        [SdMAttribute(uSdM.kJ_mc, uSdM.kJ_mc)]
        [System.ComponentModel.DisplayName("Potere calorifico inferiore")]
        [System.ComponentModel.Description("Potere calorifico inferiore")]
        [System.ComponentModel.Category(catGas)]
        public double Hi
        {
            get
            {
                double Hi = 0;
                // Same lookup as ro, using parameter "Hi"; every read stores "Hi".
                csiTipo tipo = component.getTipo("Gas", Gas);
                if (tipo != null)
                    Hi = tipo.getParameter("Hi");
                return setVarD("Hi", Hi);
            }
        }
        /// <summary>
        /// Viscosità cinematica
        /// </summary>
        [SdMAttribute(uSdM.mq_sec, uSdM.mq_sec)]
        [System.ComponentModel.DisplayName("Viscosità cinematica")]
        [System.ComponentModel.Description("Viscosità cinematica")]
        [System.ComponentModel.Category(catGas)]
        public double nic
        {
            get
            {
                double nic = 0;
                // Same lookup as ro, using parameter "nic"; every read stores "nic".
                csiTipo tipo = component.getTipo("Gas", Gas);
                if (tipo != null)
                    nic = tipo.getParameter("nic");
                return setVarD("nic", nic);
            }
        }
        /// <summary>
        /// Perdita di carico massima
        /// </summary>
        [SdMAttribute(uSdM.mbar, uSdM.mbar)]
        [DisplayName("Massima perdita ammissibile")]
        [Description("Massima perdita ammissibile nella linea:\r\n" +
                      "-0.5 gas manifatturato\r\n" +
                      "-1.0 gas naturale\r\n" +
                      "-2.0 miscele di GPL\r\n" +
                      "-valori raddoppiati in presenza di regol.pressione a monte")]
        [Category("A) Generale")]
        public double dpmax
        {
            get
            {
                // Stored as a plain variable; init replaces a stored 0 with 2, and calculate
                // compares each terminal's total loss against it.
                return getVarD("dpmax");
            }
            set
            {
                setVar("dpmax", value);
            }
        }
        /// <summary>
        /// Verifica
        /// </summary>
        [Description("Verifica")]
        [Category(catRisultati)]
        public string Verifica
        {
            get
            {
                // Read-only here; calculate writes "Verifica" through setVar.
                return getVarS("Verifica");
            }
        }

        /// <summary>
        /// Lista per il treeview delle tipologie
        /// </summary>
        private static List<string> _listTree = new List<string>();

        private class objStringConverter : StringConverter
        {
            /// <summary>
            /// Returning true tells a property grid that a list of standard values is offered.
            /// </summary>
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                // Returning true limits the property grid to values from that list.
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return null;
            }
        }
    }
}
