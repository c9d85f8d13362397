/*
 * Represents a flue-gas system inside a document-bound object framework, and also acts as the
 * factory and registrar for its heat sources, flues, channels and calculation conditions. The
 * wizard wipes and rebuilds floors and, in schema mode, flues. check walks all products and
 * reports warnings with progress. calculate turns the document's objects into a solver network (a
 * single chimney, or a collective stack with one segment per floor), runs it, and writes
 * per-condition results back as records and tabular messages. Printing reads the Calcolato flag
 * that calculate sets, and writes per-condition documents that ExecuteAction later appends. The
 * static _ListofCondizioni, refilled by init, feeds CondizioneCorrente and the drop-down
 * converter.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Oggetto Impianto di Smaltimento Fumi
    /// </summary>
    public class csiImpiantoSmaltimentoFumi : csiImpianto
    {
        /// <summary>
        /// Lista delle condizioni selezionabili
        /// </summary>
        static public string[] _ListofCondizioni;

        /// <summary>
        /// costruttore nuovo
        /// </summary>
        /// <param name="component">componente di connessione al documento corrente</param>
        public csiImpiantoSmaltimentoFumi(csiComponent component) : base(component, 0)
        {
        }

        /// <summary>
        /// costruttore dato l'indice
        /// </summary>
        /// <param name="component">componente di connessione al documento corrente</param>
        /// <param name="index">indice dell'oggetto</param>
        public csiImpiantoSmaltimentoFumi(csiComponent component, int index) : base(component, index)
        {
            // Unlike the single-argument constructor used for registration, this one runs init,
            // which refreshes the static condition name list shared by every instance.
            init();
        }

        /// <summary>
        /// costruttore dato l'indice con parametro ausiliario di inizializzazione
        /// </summary>
        /// <param name="component">componente di connessione al documento corrente</param>
        /// <param name="index">indice dell'oggetto</param>
        /// <param name="bInit">parametro ausiliario con valore fisso false</param>
        public csiImpiantoSmaltimentoFumi(csiComponent component, int index, bool bInit) : base(component, index)
        {
            // bInit is not read; this overload behaves exactly like the two-argument one,
            // including the init call.
            init();
        }

        /// <summary>
        /// inizializza l'oggetto
        /// </summary>
        public override void init()
        {
            // The base initialisation runs first so the object is fully bound before the shared
            // list is rebuilt.
            base.init();
            // The list is static, so each init on any instance replaces the names seen by
            // CondizioneCorrente and by objStringConverter for all of them. Names come from the
            // "Nome" field of the condition objects in the document.
            _ListofCondizioni = component.fillStringList(_ListofCondizioni, csiObjectType.csiConditionSFType, "Nome", true);
        }
        
        /// <summary>
        /// prepara la presentazione del wizard
        /// </summary>
        /// <returns>oggetto dati contenente i valori iniziali del wizard</returns>
        public override object getWizardData()
        {
            // A fresh default data object is handed to the wizard UI; setWizardData later reads
            // its mode, NumPiani and NumCamini back.
            return new csiWizardDataImpianto(component);
        }

        /// <summary>
        /// esegue il wizard per l'oggetto impianto di smaltimento fumi
        /// </summary>
        /// <param name="data">dati in uscita dal wizard</param>
        public override void setWizardData(object data)
        {
            // The cast throws InvalidCastException if the wizard returns anything other than
            // csiWizardDataImpianto.
            csiWizardDataImpianto wizard = (csiWizardDataImpianto)data;
            // Only mode 0 selects "Schema"; every other mode value selects "Modello".
            if (wizard.mode == 0)
                setVar("Modalita", "Schema");
            else
                setVar("Modalita", "Modello");
            // Running the wizard discards all existing floors, flues, channels, generators and
            // fireplaces before rebuilding. Condition objects are not cleared here.
            component.clearData(csiObjectType.csiPianoType);
            component.clearData(csiObjectType.csiCondottoImpiantoFumiType);
            component.clearData(csiObjectType.csiCanaleImpiantoFumiType);
            component.clearData(csiObjectType.csiGeneratoreType);
            component.clearData(csiObjectType.csiCaminettoType);

            // One floor per NumPiani. Zero or a negative count creates none.
            for (int i = 1; i <= wizard.NumPiani; i++)
            {
                // Floor names are shifted by one: i=1 becomes "PianoTerra", i=2 becomes "Piano1",
                // i=3 becomes "Piano2".
                string sPianoName = "Piano" + (i-1).ToString();
                if (i == 1) sPianoName = "PianoTerra";
                csiPiano.add(component, sPianoName);
            }
            // Modalita is read back after the setVar above, so the branch follows the mode just
            // chosen.
            if (Modalita.Equals("Schema"))
            {
                // In schema mode one unnamed flue is added per requested chimney. Model mode
                // creates no flues.
                for (int i = 1; i <= wizard.NumCamini; i++)
                {
                    csiCondottoImpiantoFumi.addToSchema(component, "");
                }
            }
        }

        /// <summary>
        /// registra gli oggetti della classe
        /// </summary>
        /// <param name="component">componente di connessione al documento corrente</param>
        public static void registerObjects(csiComponent component)
        {
            // Registers one prototype per object type handled by getObject. The system itself and
            // the condition type are registered without the extra arguments.
            component.registerObject(new csiImpiantoSmaltimentoFumi(component));
            // The four product types pass two more strings, a dotted section path and an entry
            // name. Flue and channel share the same pair.
            component.registerObject(new csiGeneratoreCalore(component), "Materiali.generatoricalore","CaldaiaMurale");
            component.registerObject(new csiCaminetto(component), "Materiali.caminetti","Caminetto1");
            component.registerObject(new csiCondottoImpiantoFumi(component), "Materiali.cannefumarie","inoxMono-100");
            component.registerObject(new csiCanaleImpiantoFumi(component), "Materiali.cannefumarie","inoxMono-100");
            component.registerObject(new csiCondizioneImpiantoSF(component));
        }

        /// <summary>
        /// crea l'oggetto del tipo richiesto
        /// </summary>
        /// <param name="component">componente di connessione al documento corrente</param>
        /// <param name="ot_type">tipo dell'oggetto</param>
        /// <param name="index">indice all'interno dell'oggetto</param>
        /// <param name="bInit">parametro ausiliario contenente di default il valore false</param>
        public static csiObject getObject(csiComponent component, int ot_type, int index, bool bInit)
        {
            // Maps a type code to a constructor. Only flue and channel receive bInit; the other
            // types ignore it.
            csiObject obj;
            switch (ot_type)
            {
                // Building the system object through this path calls init, which refreshes the
                // shared condition list.
                case csiObjectType.csiImpiantoScaricoFumiType:
                    obj = new csiImpiantoSmaltimentoFumi(component, index);
                    break;
                case csiObjectType.csiGeneratoreType:
                    obj = new csiGeneratoreCalore(component, index);
                    break;
                case csiObjectType.csiCaminettoType:
                    obj = new csiCaminetto(component, index);
                    break;
                case csiObjectType.csiCondottoImpiantoFumiType:
                    obj = new csiCondottoImpiantoFumi(component, index, bInit);
                    break;
                case csiObjectType.csiCanaleImpiantoFumiType:
                    obj = new csiCanaleImpiantoFumi(component, index, bInit);
                    break;
                case csiObjectType.csiConditionSFType:
                    obj = new csiCondizioneImpiantoSF(component, index);
                    break;
                // Unknown type codes return null straight away, before any data row is created.
                default:
                    return null;
            }
            // Every case that reaches this point has assigned a newly constructed object, so
            // createDataRow runs for each recognised type.
            if (!obj.Equals(null))
                obj.createDataRow();
            return obj;
        }
        /// <summary>
        /// nome della classe oggetto
        /// </summary>
        public override string objectName()
        {
            // This string is also passed as the document name when the calculation report is
            // printed.
            return "ImpiantoSmaltimentoFumi";
        }

        /// <summary>
        /// nome della lista degli oggetti nel database
        /// </summary>
        public override string objectListName()
        {
            // check uses the list name of each product type, not this one, in its per-type count
            // messages.
            return "ImpiantiSmaltimentoFumi";
        }

        /// <summary>
        /// tipo del'impianto di smaltimento fumi
        /// </summary>
        public override int csiType()
        {
            // Same code that getObject maps back to this class. The print methods fetch index 1 of
            // it.
            return csiObjectType.csiImpiantoScaricoFumiType;
        }

        /// <summary>
        /// icona per la visualizzazione della struttura
        /// </summary>
        public override int getIcon(int mode)
        {
            // The mode argument is ignored; the same icon is returned in every display mode.
            return (1258);                // 1258 = icona impianto scarico fumi
        }

        /// <summary>
        /// elenca le proprietà da nascondere
        /// </summary>
        /// <returns>ritorna un vettore contenente la lista delle proprietà da NON visualizzare</returns>
        public override string[] getHideProperties()
        {
            // Only "Elementi" is hidden from the property view of this object.
            System.Collections.Generic.List<string> properties = new System.Collections.Generic.List<string>();
            properties.AddRange(new string[] { "Elementi" });
            return properties.ToArray();
        }

        /// <summary>
        /// definisce i comandi dell'oggetto
        /// </summary>
        public override System.Collections.Generic.Dictionary<string, csiActionCommand> getCommands()
        {
            // Starts from the inherited commands and adds a single insert action for condition
            // objects.
            System.Collections.Generic.Dictionary<string, csiActionCommand> cmds = base.getCommands();
            csiActionCommand action = new csiActionCommand(component, this);
            action.cmd = csiComponent._CSI_INSERT;
            action.ot_type = csiObjectType.csiConditionSFType;
            action.icon = 1135;
            action.bDataEditView = true;
            action.title = "Condizioni";

            // Commands are keyed by title. Dictionary.Add throws ArgumentException if the
            // inherited set already holds a "Condizioni" key.
            cmds.Add(action.title, action);
            return cmds;
        }

        /// <summary>
        /// esegue il comando
        /// </summary>
        /// <param name="action">vedi tipo azioni</param>
        /// <param name="param1">parametro dell'azione</param>
        /// <param name="param2">secondo parametro dell'azione</param>
        /// <param name="param3">nome del parametro dell'azione</param>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            component.getCommandKey(getCommands(), action);
            // Handles only the print-on-edit hook named "calcCond". param3 is compared only after
            // the action matches, so it must be non-null for that action.
            if (action == csiComponent._CSI_PRINT_ON_EDIT && param3.Equals("calcCond"))
            {
                // For this hook the sender is expected to be the document being expanded; any
                // other sender type makes the cast throw.
                csiPrintDocument doc = (csiPrintDocument)sender;
                csiObject[] condizioni = component.getObjects(csiObjectType.csiConditionSFType);
                if (condizioni != null)
                {
                    // Conditions are counted from 1 so the file names match the calc.condN.docx
                    // files printCondCalcolo writes, one per condition in the same order.
                    for (int c = 1; c <= condizioni.Length; c++)
                    {
                        // The model extension minus its first character names a subfolder of the
                        // output path. For c=2 the file is that folder's "calc.cond2.docx".
                        // Missing files are skipped silently.
                        string sPath = component.getOutputPath() + component.getModelExt().Substring(1) + "\\calc.cond" + c.ToString() + ".docx";
                        if (System.IO.File.Exists(sPath))
                            doc.appendDocument(sPath);
                    }
                }
                // The hook counts as handled even when there are no conditions or no files, so the
                // base class never sees it.
                return true;
            }
            // Every other action, including print-on-edit with a different name, goes to the base
            // implementation.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// verifica gli elementi
        /// </summary>
        /// <param name="mode">modo di verifica</param>
        /// <returns>Lista di messaggi</returns>
        public override System.Collections.Generic.List<csiObjectMsgLink> check(int mode)
        {
            // The four product types that are checked; their order here sets the order of warnings
            // and count messages.
            int[] impianti = {csiObjectType.csiGeneratoreType, 
                                csiObjectType.csiCaminettoType, 
                                csiObjectType.csiCanaleImpiantoFumiType, 
                                csiObjectType.csiCondottoImpiantoFumiType };

            component.executeProcessLabel = "Check elementi";
            // Progress starts at 10 and the element loop drives it toward 80.
            component.executeProcess = 10;
            // Earlier messages are cleared so the returned list reflects this check.
            component.clearMessages();
            int tot_elementi = 0;
            int i, count;
            // The first pass only sums the counts of all four types, to get the denominator for
            // the progress fraction.
            for (i = 1; i <= impianti.Length; i++)
            {
                tot_elementi = tot_elementi + component.getDataCount(impianti[i - 1]);
            }

            csiDrawMode drawmode = new csiDrawMode();
            int elementi_processati = 0;
            for (i = 1; i <= impianti.Length; i++)
            {
                count = component.getDataCount(impianti[i - 1]);
                for (int e = 1; e <= count; e++)
                {
                    // Every element of these four types must derive from csiProduct, or the cast
                    // throws.
                    csiProduct p = (csiProduct)component.getObject(impianti[i - 1], e, true);
                    // Disabled elements are neither verified nor counted as processed, so progress
                    // can stop short of 80 when some are disabled.
                    if (!p.Disabilitato)
                    {
                        csiCheck chk = p.getCheck(csiObject.checkMode.verify);
                        // object.Equals tolerates a null check result; only a non-null result with
                        // bResult false produces a warning linked to the element's type and ID.
                        if (!object.Equals(chk, null) && !chk.bResult)
                        {
                            component.addWarning("Warning: " + p.getLinkName() + " " + chk.status, p.csiType(), p.ID);
                        }
                        elementi_processati++;
                        component.executeProcessLabel = "Check elementi (" + elementi_processati.ToString() + "/" + tot_elementi.ToString() + ")";
                        // Progress is 10 + processed/total × 70. For example 3 of 6 gives 10 + 0.5
                        // × 70 = 45. When the total is 0 the inner loops never run, so there is no
                        // division by zero.
                        component.executeProcess = 10 + System.Convert.ToInt16((System.Convert.ToDouble(elementi_processati) / System.Convert.ToDouble(tot_elementi)) * 100 * 0.7);
                    }
                }
                // The per-type summary uses the raw count, disabled elements included, and is
                // omitted for types with no elements.
                if (count > 0)
                    component.addMessage(component.getObject(impianti[i - 1]).objectListName() + " n." + count.ToString());
            }

            component.addCommentMessage("Progetto: " + TipoProgetto + " con funzionamento camino in " + FunzionamentoCamino);
            // The combination of the second project type with the first chimney operating mode is
            // reported as an error. The list values themselves live in ImpiantoSmaltimentoFumi.
            if (TipoProgetto.Equals(ImpiantoSmaltimentoFumi._ListofTipoProgetto[1]))
            {
                if (FunzionamentoCamino.Equals(ImpiantoSmaltimentoFumi._ListofTipoFunzionamentoCamino[0]))
                {
                    component.addError("Funzionalità non prevista");
                }
            }

            // Reached on every path, so the progress always ends at 100 with the final label.
            component.executeProcessLabel = "Controllo effettuato";
            component.executeProcess = 100;
            return component.messages;
        }

        /// <summary>
        /// calcola gli elementi
        /// </summary>
        /// <param name="mode">modalità di calcolo</param>
        /// <returns>Lista di messaggi</returns>
        public override System.Collections.Generic.List<csiObjectMsgLink> calculate(int mode)
        {
            // Calcolato stays false on every early return. Only the success branch at the end sets
            // it back to true.
            Calcolato = false;

            component.clearMessages();
            component.executeProcessLabel = "Calcolo impianto";
            component.executeProcess = 10;

            // Holds the link name of the chosen heat source. The channel is later found by
            // matching its Origine against it.
            string nomepieno = "";
            csiCaminetto caminetto = null; csiGeneratoreCalore generatore = null; csiCanaleImpiantoFumi canale = null; csiCondottoImpiantoFumi condotto = null;
            csiObject[] camini = component.getObjects(csiObjectType.csiCaminettoType);
            csiObject[] generatori = component.getObjects(csiObjectType.csiGeneratoreType);

            // The first project type selects the single-chimney calculation; any other value falls
            // through to the collective-flue branch.
            if (TipoProgetto.Equals(ImpiantoSmaltimentoFumi._ListofTipoProgetto[0]))     // caso singolo camino
            {
                // Vertical mode is chosen when the chimney operating mode equals the second list
                // entry. It is passed to the solver and also sets the static Funzionamento.
                bool ramale_verticale = FunzionamentoCamino.Equals(ImpiantoSmaltimentoFumi._ListofTipoFunzionamentoCamino[1]);
                bool bVentilato = false;

                component.addMessage("#CALCOLO " + ImpiantoSmaltimentoFumi._ListofTipoProgetto[0]);
                component.addMessage("#CREAZIONE SCHEMA");
                // Only the first fireplace and the first generator are considered; additional ones
                // are ignored in this branch.
                if (camini != null)
                {
                    if (camini.Length > 0)
                    {
                        caminetto = (csiCaminetto)camini[0];
                        nomepieno = caminetto.getLinkName();
                    }
                }
                if (generatori != null)
                {
                    if (generatori.Length > 0)
                    {
                        generatore = (csiGeneratoreCalore)generatori[0];
                        // If both sources exist the generator's name overwrites the fireplace's,
                        // but that case is rejected just below anyway.
                        nomepieno = generatore.getLinkName();
                    }
                }
                // Decision table: fireplace only gives bVentilato false, generator only gives
                // true, neither is an error, both is a warning. Both rejecting cases return before
                // any network is built.
                if (caminetto != null && generatore == null) bVentilato = false;
                else if (caminetto == null && generatore != null) bVentilato = true;
                else if (caminetto == null && generatore == null)
                {
                    component.addError("Non sono presenti caminetti nè generatori -> impossibile calcolare l'impianto");
                    return component.messages;
                }
                else if (caminetto != null && generatore != null)
                {
                    component.addWarning("Sono presenti caminetti e generatori -> impossibile calcolare l'impianto");
                    return component.messages;
                }

                // The channel is located by its Origine field equal to the source's link name, so
                // it must be linked to that exact source.
                canale = ( csiCanaleImpiantoFumi)component.getObject ( csiObjectType.csiCanaleImpiantoFumiType , "Origine", nomepieno);
                if (canale == null)
                {
                    component.addWarning("Error: Non esiste un canale da fumo collegato al caminetto impossibile calcolare l'impianto");
                    return component.messages;
                }
                else if (canale.Recapito.Equals("(non assegnato)"))
                {
                    component.addWarning("Error: Il canale <" + canale.Nome + "> non ha un recapito assegnato");
                    return component.messages;
                }
                // The flue is resolved from the channel's Recapito, which holds a link name.
                condotto = (csiCondottoImpiantoFumi)component.getElementByLinkName(csiObjectType.csiCondottoImpiantoFumiType, canale.Recapito);
                if (condotto == null)
                {
                    component.addWarning("Error: Non esiste un condotto collegato al canale da fumo impossibile calcolare l'impianto");
                    return component.messages;
                }

                // TempeAria ends up holding the type's "CO2" parameter, falling back to 6.
                // Rugosità is a constant 100 passed to the solver generator.
                double TempeAria = 6;
                double Pressione = 0;
                double Rugosità = 100;

                if (!bVentilato)
                {
                    TempeAria = caminetto.getTipologia().getParameter("CO2");
                    Pressione = caminetto.getTipologia().getParameter("Pw");
                }
                else
                {
                    TempeAria = generatore.getTipologia().getParameter("CO2");
                    Pressione = generatore.getTipologia().getParameter("Pw");
                }

                // A missing or zero "CO2" parameter falls back to 6, the same as the initial
                // value.
                if (TempeAria == 0) TempeAria = 6;
                // A constant 4 is passed to the generator and echoed in the results as the
                // combustion-air resistance in Pa.
                double PressioneAria = 4;

                ImpiantoSmaltimentoFumi.Generatore gen1;
                string nometratto;
                if (bVentilato)
                {
                    // Generators use their maximum power and Twmax; fireplaces use their single Qf
                    // and Tw. The link name lets results be tied back to the document object.
                    gen1 = new ImpiantoSmaltimentoFumi.Generatore(generatore.Nome, ImpiantoSmaltimentoFumi.tGeneratore.generatore, generatore.Qfmax, TempeAria, generatore.Twmax, Pressione, PressioneAria, Rugosità, generatore.getLinkName());
                    nometratto = generatore.Nome;
                }
                else
                {
                    gen1 = new ImpiantoSmaltimentoFumi.Generatore(caminetto.Nome, ImpiantoSmaltimentoFumi.tGeneratore.caminetto, caminetto.Qf, TempeAria, caminetto.Tw, Pressione, PressioneAria, Rugosità, caminetto.getLinkName());
                    nometratto = caminetto.Nome;
                }

                ImpiantoSmaltimentoFumi.Tratto t1 = null;
                ImpiantoSmaltimentoFumi.Tratto t2 = null;
                ImpiantoSmaltimentoFumi.Tratto t3 = null;
                ImpiantoSmaltimentoFumi.Tratto t4 = null;
                // One outlet terminal, built with the maximum outdoor temperature.
                ImpiantoSmaltimentoFumi.Comignolo com1 = new ImpiantoSmaltimentoFumi.Comignolo("COM", TeMax);
                
                // t2 is still null when passed as t1's destination, because C# passes the current
                // value. The real link is set once t2 exists.
                t1 = new ImpiantoSmaltimentoFumi.Tratto(canale.Nome, ImpiantoSmaltimentoFumi.tElemento.canale_fumi, gen1, t2, canale.lunghezza_calc, canale.DH, canale.getLinkName(), "");
                t1.setFormaCircolare(canale.diametro_interno, canale.getTipologia().getParameter("iso-spess"));
                              
                // For the flue, the calculation length is passed for both length and height, so
                // the whole flue counts as vertical. The channel uses its own DH instead.
                t2 = new ImpiantoSmaltimentoFumi.Tratto(condotto.Nome, ImpiantoSmaltimentoFumi.tElemento.condotto_fumi, t1, com1, condotto.lunghezza_calc, condotto.lunghezza_calc, condotto.getLinkName(), "");                
                t2.setFormaCircolare(condotto.diametro_interno, condotto.getTipologia().getParameter("iso-spess"));
                // Without this assignment t1 would keep the null destination captured at
                // construction.
                t1.Destinazione = t2;
                
                // For a concentric channel an air tract runs toward the generator. Its origin t4
                // is still null here and is linked below only if the flue is concentric as well.
                if (canale.Tipo.Contains("concentrici")) 
                {
                    t3 = new ImpiantoSmaltimentoFumi.Tratto(canale.Nome, ImpiantoSmaltimentoFumi.tElemento.canale_aria, t4, gen1, canale.lunghezza_calc, canale.DH, canale.getLinkName(), "");
                    t3.setFormaCircolare(canale.diametro_interno, canale.getTipologia().getParameter("iso-spess"));
                }
                if (condotto.Tipo.Contains("concentrici"))
                {
                    // The flue's air tract starts at the outlet and feeds t3. If the channel is
                    // not concentric, t3 is null and t4 is built but never added.
                    t4 = new ImpiantoSmaltimentoFumi.Tratto(condotto.Nome, ImpiantoSmaltimentoFumi.tElemento.condotto_aria, com1, t3, condotto.lunghezza_calc, condotto.lunghezza_calc, condotto.getLinkName(), "");
                    t4.setFormaCircolare(condotto.diametro_interno, condotto.getTipologia().getParameter("iso-spess"));
                    if (t3 != null)
                        t3.Origine = t4;
                }

                // The network log goes to the temp path as <active file name>_rete.dat. Every exit
                // from the calculation below stops and saves it.
                Log.init( component.getTempPath() + component.getActiveFileName(2)+"_rete.dat", true);
                Log.start();

                ImpiantoSmaltimentoFumi impianto1 = new ImpiantoSmaltimentoFumi();
                
                impianto1.ambiente.QUOTA = Altitudine;
                // Funzionamento is static and is only ever assigned 1 in this class. A
                // non-vertical run does not reset it, so the value carries over between
                // calculations.
                if (ramale_verticale) ImpiantoSmaltimentoFumi.Funzionamento = 1;
                // Condition order matters: each tract's result arrays are indexed by position in
                // this list. Generators get four cases A–D; fireplaces only A and C, since they
                // have a single power.
                if (bVentilato)
                {
                    impianto1.addCondizione("A", "CASO A - Max potenza con temperatura esterna massima", TeMax, generatore.Qfmax, generatore.Twmax);
                    impianto1.addCondizione("B", "CASO B - Mmin potenza con temperatura esterna massima", TeMax, generatore.Qfmin, generatore.Twmin);
                    impianto1.addCondizione("C", "CASO C - Max potenza con temperatura esterna minima", TeMin, generatore.Qfmax, generatore.Twmax);
                    impianto1.addCondizione("D", "CASO D - Mmin potenza con temperatura esterna minima", TeMin, generatore.Qfmin, generatore.Twmin);
                }
                else
                {
                    impianto1.addCondizione("A", "CASO A - Max potenza con temperatura esterna massima", TeMax, caminetto.Qf, caminetto.Tw);
                    impianto1.addCondizione("C", "CASO C - Max potenza con temperatura esterna minima", TeMin, caminetto.Qf, caminetto.Tw);
                }
                impianto1.addGeneratore(gen1);
                impianto1.addComignolo(com1);
                // The flue is added before the channel, which sets the order of the result records
                // and the printed tract blocks.
                impianto1.addTratto(t2);
                impianto1.addTratto(t1);
                // Air tracts enter the network only when both channel and flue are concentric.
                if (t3 != null && t4 != null)
                {
                    impianto1.addTratto(t3);
                    impianto1.addTratto(t4);
                }
                component.addMessage("#CALCOLO IMPIANTO");
                // A false return and a thrown exception are both turned into an error message,
                // with the log closed before returning.
                try
                {
                    if (!impianto1.calculateCaminoSingolo(ramale_verticale))
                    {
                        component.addError("Errore interno di calcolo");
                        Log.stop();
                        Log.save();
                        return component.messages;
                    }
                }
                catch (Exception ex)
                {
                    component.addError("Errore interno di calcolo: " + ex.Message);
                    Log.stop();
                    Log.save();
                    return component.messages;
                }
                Log.stop();
                Log.save();
                // Condition objects are recreated in the same order and with the same names as the
                // solver conditions. Document condition i then matches impianto1.condizioni[i-1].
                component.clearData(csiObjectType.csiConditionSFType);

                if (bVentilato)
                {
                    csiCondizioneImpiantoSF.add(component, "A", "Potenza al focolare max/Temperatura esterna di progetto massima", generatore.Qfmax, generatore.Twmax, TeMax);
                    csiCondizioneImpiantoSF.add(component, "B", "Potenza al focolare min/Temperatura esterna di progetto massima", generatore.Qfmin, generatore.Twmin, TeMax);
                    csiCondizioneImpiantoSF.add(component, "C", "Potenza al focolare max/Temperatura esterna di progetto minima", generatore.Qfmax, generatore.Twmax, TeMin);
                    csiCondizioneImpiantoSF.add(component, "D", "Potenza al focolare min/Temperatura esterna di progetto minima", generatore.Qfmin, generatore.Twmin, TeMin);
                }
                else
                {
                    csiCondizioneImpiantoSF.add(component, "A", "Potenza al focolare max/Temperatura esterna di progetto massima", caminetto.Qf, caminetto.Tw, TeMax);
                    csiCondizioneImpiantoSF.add(component, "C", "Potenza al focolare max/Temperatura esterna di progetto minima", caminetto.Qf, caminetto.Tw, TeMin);
                }

                // Old result records are cleared, then each condition gets its Verifica and one
                // record per tract and quantity, keyed by condition name, tract link and variable
                // name.
                component.clearData(csiObjectType.csiConditionRecType);
                // The count is re-read on each pass. For a fireplace it is 2: i=1 reads A's
                // results from index 0, i=2 reads C's from index 1.
                for (int i = 1; i <= component.getDataCount(csiObjectType.csiConditionSFType); i++)
                {
                    csiObject obj = component.getObject(csiObjectType.csiConditionSFType, i);
                    obj.setVar("Verifica" , impianto1.condizioni[i-1].verifica);
                    for (int c = 1; c <= impianto1.tratti.Count; c++)
                    {
                        // Fume tracts store five values, including the inner-wall temperature
                        // Tiob. Air tracts store four. Values use the default ToString here, not a
                        // fixed format.
                        if (impianto1.tratti[c-1].tipo == ImpiantoSmaltimentoFumi.tElemento.canale_fumi || impianto1.tratti[c-1].tipo == ImpiantoSmaltimentoFumi.tElemento.condotto_fumi)
                        {
                            csiConditionRec.add(component, obj.getVarS("Nome"), impianto1.tratti[c-1].link, "V_fumi", impianto1.tratti[c-1].Vel[i-1].ToString());
                            csiConditionRec.add(component, obj.getVarS("Nome"), impianto1.tratti[c-1].link, "Ti_fumi", impianto1.tratti[c-1].Ti[i-1].ToString());
                            csiConditionRec.add(component, obj.getVarS("Nome"), impianto1.tratti[c-1].link, "T_fumi", impianto1.tratti[c-1].Tmedia[i-1].ToString());
                            csiConditionRec.add(component, obj.getVarS("Nome"), impianto1.tratti[c-1].link, "Tu_fumi", impianto1.tratti[c-1].Tu[i-1].ToString());
                            csiConditionRec.add(component, obj.getVarS("Nome"), impianto1.tratti[c-1].link, "Tiob_fumi", impianto1.tratti[c-1].Tiob[i-1].ToString());
                        }
                        else
                        {
                            csiConditionRec.add(component, obj.getVarS("Nome"), impianto1.tratti[c-1].link, "V_aria", impianto1.tratti[c-1].Vel[i-1].ToString());
                            csiConditionRec.add(component, obj.getVarS("Nome"), impianto1.tratti[c-1].link, "Ti_aria", impianto1.tratti[c-1].Ti[i-1].ToString());
                            csiConditionRec.add(component, obj.getVarS("Nome"), impianto1.tratti[c-1].link, "T_aria", impianto1.tratti[c-1].Tmedia[i-1].ToString());
                            csiConditionRec.add(component, obj.getVarS("Nome"), impianto1.tratti[c-1].link, "Tu_aria", impianto1.tratti[c-1].Tu[i-1].ToString());
                        }
                    }
                }
                // Condition A exists in both source cases. Setting it runs the setter, which loads
                // A's results into the object.
                CondizioneCorrente = "A";
                // Results are printed as fixed-width tables: a label padded to 50 characters, then
                // one column per condition padded left to 14, each ending in "|".
                int w = 50; int c1 = 14;
                component.addMessage("Altitudine[m.s.l.m]=" + impianto1.ambiente.QUOTA.ToString("0.##"));
                // The dew point comes from the solver generator's co2p through the static trugiada
                // helper.
                component.addMessage("Temperatura di rugiada[°C]=" + ImpiantoSmaltimentoFumi.trugiada(gen1.co2p).ToString("0.##"));
                component.addMessage("Resistenza aria comburente[Pa]=" + PressioneAria.ToString("0.##"));
                // The header row lists the condition names, for example A, B, C, D for a
                // generator, or A and C for a fireplace.
                string s = "#RISULTATI CASO ".PadRight(w) + "|";
                for (int i = 1; i <= impianto1.condizioni.Count; i++)
                {
                    s = s + impianto1.condizioni[i-1].nome.PadLeft(c1) + "|";
                }
                component.addMessage(s);
                s = "Temperatura esterna[°C] ".PadRight(w) + "|";
                for (int i = 1; i <= impianto1.condizioni.Count; i++)
                {
                    s = s + impianto1.condizioni[i-1].Te.ToString("0.####").PadLeft(c1) + "|";
                }
                component.addMessage(s);
                s = "Temperatura generatore[°C] ".PadRight(w) + "|";
                for (int i = 1; i <= impianto1.condizioni.Count; i++)
                {
                    s = s + impianto1.condizioni[i-1].Tfumi.ToString("0.####").PadLeft(c1) + "|";
                }
                component.addMessage(s);
                s = "Potenza al focolare[kW] ".PadRight(w) + "|";
                for (int i = 1; i <= impianto1.condizioni.Count; i++)
                {
                    s = s + impianto1.condizioni[i-1].qfoc.ToString("0.####").PadLeft(c1) + "|";
                }
                component.addMessage(s);
                component.addMessage("");
                
                for (int i = 1; i <= impianto1.tratti.Count; i++)
                {
                    component.addMessage("TRATTI: " + impianto1.tratti[i-1].Nome + " tipo: " + impianto1.tratti[i-1].tipo.ToString());
                    // Shape may be null here. Only circular shapes print diameter and insulation,
                    // and each value is repeated once per condition so the row lines up with the
                    // others.
                    if (impianto1.tratti[i-1].forma != null)
                    {
                        if (impianto1.tratti[i-1].forma.forma == ImpiantoSmaltimentoFumi.tForma.circolare)
                        {
                            s = "Diametro interno [mm] ".PadRight(w) + "|";
                            for (int c = 1; c <= impianto1.condizioni.Count; c++)
                            {
                                // The stored dimension is multiplied by 1000 to match the [mm]
                                // label. For example 0.1 prints as 100.
                                s = s + ((impianto1.tratti[i-1].forma.dimensione1 * 1000).ToString("0")).PadLeft(c1) + "|";                                
                            }
                            component.addMessage(s);

                            s = "Spessore isolamento [mm] ".PadRight(w) + "|";
                            for (int c = 1; c <= impianto1.condizioni.Count; c++)
                            {
                                s = s + ((impianto1.tratti[i - 1].forma.iso_spess * 1000).ToString("0")).PadLeft(c1) + "|";
                            }
                            component.addMessage(s);
                        }
                    }
                    s = "Rugosità [mm] ".PadRight(w) + "|";
                    for (int c = 1; c <= impianto1.condizioni.Count; c++)
                    {
                        s = s + ((impianto1.tratti[i - 1].rugosità * 1000).ToString("0.####")).PadLeft(c1) + "|";
                    }
                    component.addMessage(s);
                
                    s = "Portata massica M[kg/s] ".PadRight(w) + "|";
                    for (int c = 1; c <= impianto1.condizioni.Count; c++)
                    {
                        // From here on each row reads one per-condition array of the tract, by the
                        // same position used for the condition list.
                        s = s + impianto1.tratti[i-1].M[c-1].ToString("0.####").PadLeft(c1) + "|";
                    }
                    component.addMessage(s);

                    s = "Velocità media V[m/s] ".PadRight(w) + "|";
                    for (int c = 1; c <= impianto1.condizioni.Count; c++)
                    {
                        s = s + impianto1.tratti[i-1].Vel[c-1].ToString("0.####").PadLeft(c1) + "|";
                    }
                    component.addMessage(s);

                    s = "Numero di Reynolds Re[-] ".PadRight(w) + "|";
                    for (int c = 1; c <= impianto1.condizioni.Count; c++)
                    {
                        s = s + impianto1.tratti[i-1].Reynolds[c-1].ToString("0").PadLeft(c1) + "|";
                    }
                    component.addMessage(s);

                    s = "Fattore di raffreddamento fr[-] ".PadRight(w) + "|";
                    for (int c = 1; c <= impianto1.condizioni.Count; c++)
                    {
                        s = s + impianto1.tratti[i-1].fr[c-1].ToString("0.####").PadLeft(c1) + "|";
                    }
                    component.addMessage(s);

                    s = "Temperatura ingresso [°C] ".PadRight(w) + "|";
                    for (int c = 1; c <= impianto1.condizioni.Count; c++)
                    {
                        s = s + impianto1.tratti[i-1].Ti[c-1].ToString("0.####").PadLeft(c1) + "|";
                    }
                    component.addMessage(s);

                    s = "Temperatura media [°C] ".PadRight(w) + "|";
                    for (int c = 1; c <= impianto1.condizioni.Count; c++)
                    {
                        s = s + impianto1.tratti[i-1].Tmedia[c-1].ToString("0.####").PadLeft(c1) + "|";
                    }
                    component.addMessage(s);

                    s = "Temperatura uscita [°C] ".PadRight(w) + "|";
                    for (int c = 1; c <= impianto1.condizioni.Count; c++)
                    {
                        s = s + impianto1.tratti[i-1].Tu[c-1].ToString("0.####").PadLeft(c1) + "|";
                    }
                    component.addMessage(s);

                    // The inner-wall temperature row is printed only for the flue's fume tract.
                    if (impianto1.tratti[i-1].tipo == ImpiantoSmaltimentoFumi.tElemento.condotto_fumi)
                    {
                        s = "Temperatura parete interna [°C] ".PadRight(w) + "|";
                        for (int c = 1; c <= impianto1.condizioni.Count; c++)
                        {
                            s = s + impianto1.tratti[i-1].Tiob[c-1].ToString("0.####").PadLeft(c1) + "|";
                        }
                        component.addMessage(s);
                    }

                    s = "Pressione statica [Pa] ".PadRight(w) + "|";
                    for (int c = 1; c <= impianto1.condizioni.Count; c++)
                    {
                        s = s + impianto1.tratti[i-1].pst[c-1].ToString("0.####").PadLeft(c1) + "|";
                    }
                    component.addMessage(s);

                    s = "Resistenza tratto [Pa] ".PadRight(w) + "|";
                    for (int c = 1; c <= impianto1.condizioni.Count; c++)
                    {
                        s = s + impianto1.tratti[i-1].prc[c-1].ToString("0.####").PadLeft(c1) + "|";
                    }
                    component.addMessage(s);

                    s = "Tiraggio Pz[Pa] ".PadRight(w) + "|";
                    for (int c = 1; c <= impianto1.condizioni.Count; c++)
                    {
                        s = s + impianto1.tratti[i-1].pz[c-1].ToString("0.####").PadLeft(c1) + "|";
                    }
                    component.addMessage(s);
                    component.addMessage("");
                }
            
                // The final row shows each condition's verification text, the same value already
                // stored in the condition objects.
                s = "Verifica ".PadRight(w) + "|";
                for (int i = 1; i <= impianto1.condizioni.Count; i++)
                {
                    s = s + impianto1.condizioni[i-1].verifica.PadLeft(c1) + "|";
                }
                component.addMessage(s);
            }
            else                            // calcolo canne collettive
            {
                component.addMessage("#CALCOLO " + ImpiantoSmaltimentoFumi._ListofTipoProgetto[1]);
            
                // Only a null result is rejected here; the branch needs at least one generator for
                // the first-generator conditions below.
                if (generatori == null)
                {
                    component.addError("Non sono presenti generatori -> impossibile calcolare l'impianto");
                    return component.messages;
                }
                // piani.Length is used without a null check, so this branch expects the document
                // to contain floors.
                csiObject[] piani = component.getObjects(csiObjectType.csiPianoType);
                csiObject[] canali = component.getObjects(csiObjectType.csiCanaleImpiantoFumiType);
                csiObject[] condotti = component.getObjects(csiObjectType.csiCondottoImpiantoFumiType);
                if (canali == null || condotti == null)
                {
                    component.addError("Non sono presenti canali e/o condotti -> impossibile calcolare l'impianto");
                    return component.messages;
                }
                // Each generator needs its own channel, so fewer channels than generators is
                // rejected up front.
                if (canali.Length < generatori.Length)
                {
                    component.addError("Ci deve essere almeno un canale per ogni generatore -> impossibile calcolare l'impianto");
                    return component.messages;
                }
                ImpiantoSmaltimentoFumi impianto2 = new ImpiantoSmaltimentoFumi();
                // Collective stacks always run with Funzionamento set to 1. The static value then
                // persists into later calculations.
                ImpiantoSmaltimentoFumi.Funzionamento = 1;
                // Separate outlets for the fume column (ComF) and the air column (ComA), both at
                // the maximum outdoor temperature.
                ImpiantoSmaltimentoFumi.Comignolo comf = new ImpiantoSmaltimentoFumi.Comignolo("ComF", TeMax);
                impianto2.addComignolo(comf);
                ImpiantoSmaltimentoFumi.Comignolo coma = new ImpiantoSmaltimentoFumi.Comignolo("ComA", TeMax);
                impianto2.addComignolo(coma);
                
                // The column's geometry comes from the first flue only. Other flues matter only
                // through their names when channels are attached.
                condotto = (csiCondottoImpiantoFumi)condotti[0];
                // Builds piani.Length+1 fume segments, one per floor height plus a final 1 m
                // segment with zero rise. For floors of 3, 3 and 2.8 m the segments are f1=3,
                // f2=3, f3=2.8 and f4=1 m with dh 0.
                for (int i = 1; i <= piani.Length + 1; i++)
                {
                    double lung = 1;
                    double dh = 0;
                    if (i <= piani.Length)
                    {
                        lung = ((csiPiano)piani[i-1]).h;
                        dh = lung;
                    }

                    // Both getLastTratto calls for fume segments come before t1 is added, so the
                    // origin is the segment from the previous pass, or nothing for f1.
                    ImpiantoSmaltimentoFumi.Tratto t1 = new ImpiantoSmaltimentoFumi.Tratto(condotto.Nome + "f" + i.ToString(), ImpiantoSmaltimentoFumi.tElemento.condotto_fumi, 
                        impianto2.getLastTratto(ImpiantoSmaltimentoFumi.tElemento.condotto_fumi), null, lung, dh, condotto.getLinkName(), i.ToString());
                    if (t1 != null)
                    {
                        t1.setFormaCircolare(condotto.diametro_interno, condotto.getTipologia().getParameter("iso-spess"));
                        // K is divided by 1000 and the report multiplies rugosità by 1000 under
                        // [mm]. A K of 0.1 is therefore stored as 0.0001 and printed as 0.1.
                        t1.rugosità = condotto.K / 1000;
                        t1.kconcV = condotto.kconcV;
                    }
                    if (i > 1)
                    {
                        // Back-links the previous segment's destination to the new one, since it
                        // was created before t1 existed.
                        impianto2.getLastTratto(ImpiantoSmaltimentoFumi.tElemento.condotto_fumi).Destinazione = t1;
                    }
                    // Only the topmost segment discharges into the fume outlet.
                    if (i == piani.Length+1)
                    {
                        t1.Destinazione = comf;
                    }
                    impianto2.addTratto(t1);
                }
                // The air column mirrors the fume column in reverse. Each new segment's
                // destination is the previous, lower one, that one's origin is set to the new
                // segment, and the top segment draws from ComA.
                for (int i = 1; i <= piani.Length+1; i++)
                {
                    double lung = 1;
                    double dh = 0;
                    if (i <= piani.Length)
                    {
                        lung = ((csiPiano)piani[i - 1]).h;
                        dh = lung;
                    }
                    ImpiantoSmaltimentoFumi.Tratto t2 = new ImpiantoSmaltimentoFumi.Tratto(condotto.Nome + "a" + i.ToString(), ImpiantoSmaltimentoFumi.tElemento.condotto_aria,
                        null, impianto2.getLastTratto(ImpiantoSmaltimentoFumi.tElemento.condotto_aria), lung, dh, condotto.getLinkName(), i.ToString());
                    if (t2 != null)
                    {
                        t2.setFormaCircolare(condotto.diametro_interno, condotto.getTipologia().getParameter("iso-spess"));
                        t2.rugosità = condotto.K / 1000;
                        t2.kconcV = condotto.kconcV;
                    }
                    if (i > 1)
                    {
                        impianto2.getLastTratto(ImpiantoSmaltimentoFumi.tElemento.condotto_aria).Origine = t2;
                    }
                    if (i == piani.Length+1)
                    {
                        t2.Origine = coma;
                    }
                    impianto2.addTratto(t2);
                }
                
                // A generator whose floor name matches no floor gets a warning and is skipped
                // entirely. Its solver generator and channel tracts are never added.
                for (int i = 1 ; i <= generatori.Length; i++) 				    // un canale per ogni piano con generatore
			    {
				    csiGeneratoreCalore generatore1 = (csiGeneratoreCalore) generatori[i-1];
				    csiPiano dest_piano = (csiPiano) component.getObject(csiObjectType.csiPianoType, "Nome", generatore1.getNomePiano()); // piano corrispondente al generatore
				    if(dest_piano == null)
				    {
					    component.addWarning("Il generatore non ha un piano di riferimento!");
					    continue;
				    }
				    // A missing channel aborts the whole calculation, unlike a missing floor.
				    canale = (csiCanaleImpiantoFumi) component.getObject(csiObjectType.csiCanaleImpiantoFumiType, "Origine", generatore1.getLinkName());    // canale associato al generatore
				    if(canale == null)
				    {
					    component.addError("Impossibile trovare il canale collegato al generatore <"+generatore1.Nome+"> -> impossibile calcolare l'impianto");
					    return component.messages;
				    }
				    // condotto is reassigned per generator. Its name must match the first flue
				    // used to build the column, or the segment lookups below find nothing and no
				    // channel tracts are added.
				    condotto = (csiCondottoImpiantoFumi) component.getElementByLinkName(csiObjectType.csiCondottoImpiantoFumiType, canale.Recapito);
				    if(condotto ==null)
				    {
					    component.addError("Impossibile trovare il condotto collegato al canale <"+canale.Nome+"> -> impossibile calcolare l'impianto");
					    return component.messages;
				    }

				    // No type parameters are read here. The fourth solver argument stays at the
				    // constant 6, the sixth becomes the generator's Qfmax, and the zero check
				    // below cannot change anything.
				    double TempeAria = 6;
				    double Pressione = 0;
				    double Rugosità = 100;

				    Pressione = generatore1.Qfmax;
    				

				    if (TempeAria == 0) TempeAria = 6;
				    double PressioneAria = 4;
				    ImpiantoSmaltimentoFumi.Generatore gen2 = new ImpiantoSmaltimentoFumi.Generatore(generatore1.Nome, 
						    ImpiantoSmaltimentoFumi.tGeneratore.generatore,
						    generatore1.Qfmax, TempeAria, 
						    generatore1.Twmax, Pressione,
						    PressioneAria, Rugosità,
						    generatore1.getLinkName());
                    impianto2.addGeneratore(gen2);

				    // A floor with index k connects to fume segment k+1. For example index 2
				    // targets "<flue name>f3".
				    string adest = condotto.Nome + "f" + (dest_piano.index+1).ToString();
				    ImpiantoSmaltimentoFumi.Elemento dest = impianto2.findTratto(ImpiantoSmaltimentoFumi.tElemento.condotto_fumi, adest);
				

				    if(dest != null)
				    {
					    // Fume channel from this generator into the column segment of its floor,
					    // with the channel's own length and DH.
					    ImpiantoSmaltimentoFumi.Tratto t3 = new ImpiantoSmaltimentoFumi.Tratto(canale.Nome, ImpiantoSmaltimentoFumi.tElemento.canale_fumi, gen2, dest, (canale.lunghezza_calc), canale.DH, canale.getLinkName(), "");
					    if (t3 != null) {
						    t3.setFormaCircolare(canale.diametro_interno, canale.getTipologia().getParameter("iso-spess"));
						    t3.rugosità = canale.K / 1000;
						    t3.kconcV = canale.kconcV;
    					}
						
					    impianto2.addTratto(t3);
				    }

				    string adest2 = condotto.Nome + "a" + (dest_piano.index+1).ToString();
				    dest = impianto2.findTratto(ImpiantoSmaltimentoFumi.tElemento.condotto_aria, adest2);
				    if(dest != null)
				    {
					    // The air channel runs from the column's air segment to the generator. Its
					    // rise is DH/100, unlike the fume channel's DH.
					    ImpiantoSmaltimentoFumi.Tratto t4 = new ImpiantoSmaltimentoFumi.Tratto(canale.Nome, ImpiantoSmaltimentoFumi.tElemento.canale_aria, dest, gen2, (canale.lunghezza_calc), canale.DH/100, canale.getLinkName(), "");
					    if (t4 != null) 
						    {
						    t4.setFormaCircolare(canale.diametro_interno, canale.getTipologia().getParameter("iso-spess"));
						    t4.rugosità = canale.K / 1000;
						    t4.kconcV = canale.kconcV;
						    }
						
					    impianto2.addTratto(t4);
						
				    }
			
			    } // fine ciclo piani con generatori

                // The four cases are taken from the first generator alone, whatever the powers of
                // the others.
                generatore = (csiGeneratoreCalore)generatori[0];
                impianto2.addCondizione("A", "CASO A - Max potenza con temperatura esterna massima", TeMax, generatore.Qfmax, generatore.Twmax);
                impianto2.addCondizione("B", "CASO B - Mmin potenza con temperatura esterna massima", TeMax, generatore.Qfmin, generatore.Twmin);
                impianto2.addCondizione("C", "CASO C - Max potenza con temperatura esterna minima", TeMin, generatore.Qfmax, generatore.Twmax);
                impianto2.addCondizione("D", "CASO D - Mmin potenza con temperatura esterna minima", TeMin, generatore.Qfmin, generatore.Twmin);
                
                Log.init(component.getTempPath() + component.getActiveFileName(2) + "_rete.dat", true);
                Log.start();
                // The return value of the collective solver is not inspected; the log is closed
                // after it returns.
                impianto2.calculateCanneCollettive();
                Log.stop();
                Log.save();

                // Condition objects are not recreated in this branch. Existing condition i is
                // paired by position with impianto2.condizioni[i-1], so the document's conditions
                // must line up with A–D.
                component.clearData(csiObjectType.csiConditionRecType);
                for (int i = 1; i <= component.getDataCount(csiObjectType.csiConditionSFType); i++)
                {
                    csiObject obj = component.getObject(csiObjectType.csiConditionSFType, i);
                    obj.setVar("Verifica", impianto2.condizioni[i - 1].verifica);
                    for (int c = 1; c <= impianto2.tratti.Count; c++)
                    {
                        if (impianto2.tratti[c - 1].tipo == ImpiantoSmaltimentoFumi.tElemento.canale_fumi || impianto2.tratti[c - 1].tipo == ImpiantoSmaltimentoFumi.tElemento.condotto_fumi)
                        {
                            // Here the variable name of each record comes from the tract's getVar,
                            // and values are formatted with up to three decimals.
                            csiConditionRec.add(component, obj.getVarS("Nome"), impianto2.tratti[c - 1].link, impianto2.tratti[c - 1].getVar("V_fumi"), impianto2.tratti[c - 1].Vel[i - 1].ToString("0.###"));
                            csiConditionRec.add(component, obj.getVarS("Nome"), impianto2.tratti[c - 1].link, impianto2.tratti[c - 1].getVar("Ti_fumi"), impianto2.tratti[c - 1].Ti[i - 1].ToString("0.###"));
                            csiConditionRec.add(component, obj.getVarS("Nome"), impianto2.tratti[c - 1].link, impianto2.tratti[c - 1].getVar("T_fumi"), impianto2.tratti[c - 1].Tmedia[i - 1].ToString("0.###"));
                            csiConditionRec.add(component, obj.getVarS("Nome"), impianto2.tratti[c - 1].link, impianto2.tratti[c - 1].getVar("Tu_fumi"), impianto2.tratti[c - 1].Tu[i - 1].ToString("0.###"));
                            csiConditionRec.add(component, obj.getVarS("Nome"), impianto2.tratti[c - 1].link, impianto2.tratti[c - 1].getVar("Tiob_fumi"), impianto2.tratti[c - 1].Tiob[i - 1].ToString("0.###"));
                        }
                        else
                        {
                            csiConditionRec.add(component, obj.getVarS("Nome"), impianto2.tratti[c - 1].link, impianto2.tratti[c - 1].getVar("V_aria"), impianto2.tratti[c - 1].Vel[i - 1].ToString("0.###"));
                            csiConditionRec.add(component, obj.getVarS("Nome"), impianto2.tratti[c - 1].link, impianto2.tratti[c - 1].getVar("Ti_aria"), impianto2.tratti[c - 1].Ti[i - 1].ToString("0.###"));
                            csiConditionRec.add(component, obj.getVarS("Nome"), impianto2.tratti[c - 1].link, impianto2.tratti[c - 1].getVar("T_aria"), impianto2.tratti[c - 1].Tmedia[i - 1].ToString("0.###"));
                            csiConditionRec.add(component, obj.getVarS("Nome"), impianto2.tratti[c - 1].link, impianto2.tratti[c - 1].getVar("Tu_aria"), impianto2.tratti[c - 1].Tu[i - 1].ToString("0.###"));
                        }
                    }
                }
                int w = 50; int c1 = 14;
                // Columns are headed by condition numbers 1..n rather than names.
                string s = "#RISULTATI CASO ".PadRight(w) + "|";
                for (int i = 1; i <= impianto2.condizioni.Count; i++)
                {
                    s = s + i.ToString().PadLeft(c1) + "|";
                }
                component.addMessage(s);
                s = "Temperatura generatore[°C] ".PadRight(w) + "|";
                for (int i = 1; i <= impianto2.condizioni.Count; i++)
                {
                    s = s + impianto2.condizioni[i - 1].Tfumi.ToString("0.####").PadLeft(c1) + "|";
                }
                component.addMessage(s);
                s = "Potenza al focolare[kW] ".PadRight(w) + "|";
                for (int i = 1; i <= impianto2.condizioni.Count; i++)
                {
                    s = s + impianto2.condizioni[i - 1].qfoc.ToString("0.####").PadLeft(c1) + "|";
                }
                component.addMessage(s);
                component.addMessage("");

                // Each tract block lists its endpoints, shape, insulation, an optional second
                // shape, roughness, kconcV, length and rise, then the per-condition rows.
                for (int i = 1; i <= impianto2.tratti.Count; i++)
                {
                    component.addMessage("TRATTI: " + impianto2.tratti[i - 1].Nome + " tipo: " + impianto2.tratti[i - 1].tipo.ToString());
                    component.addMessage("Da: " + impianto2.tratti[i - 1].getNomeOrigine() + " a: " + impianto2.tratti[i - 1].getNomeDestinazione());
                    // forma is read without a null check. Every tract added in this branch went
                    // through setFormaCircolare before being added.
                    if (impianto2.tratti[i - 1].forma.forma == ImpiantoSmaltimentoFumi.tForma.circolare)
                    {
                        component.addMessage("Forma: circolare => diametro interno[mm]: " + (impianto2.tratti[i - 1].forma.dimensione1 * 1000).ToString());
                    }
                    else if (impianto2.tratti[i - 1].forma.forma == ImpiantoSmaltimentoFumi.tForma.rettangolare)
                    {
                        component.addMessage("Forma: rettangolare => base[mm]: " + (impianto2.tratti[i - 1].forma.dimensione1 * 1000).ToString() + " altezza[mm]: " + (impianto2.tratti[i - 1].forma.dimensione2 * 1000).ToString());
                    }
                    component.addMessage("Spessore isolamento [mm]: " + (impianto2.tratti[i - 1].forma.iso_spess * 1000).ToString());
                    if (impianto2.tratti[i - 1].forma2 != null)
                    {
                        if (impianto2.tratti[i - 1].forma2.forma == ImpiantoSmaltimentoFumi.tForma.circolare)
                        {
                            component.addMessage("Forma: circolare => diametro[mm]: " + (impianto2.tratti[i - 1].forma2.dimensione1 * 1000).ToString());
                        }
                        else if (impianto2.tratti[i - 1].forma2.forma == ImpiantoSmaltimentoFumi.tForma.rettangolare)
                        {
                            component.addMessage("Forma: rettangolare => base[mm]: " + (impianto2.tratti[i - 1].forma2.dimensione1 * 1000).ToString() + " altezza[mm]: " + (impianto2.tratti[i - 1].forma2.dimensione2 * 1000).ToString());
                        }
                    }
                    component.addMessage("Rugosità [mm]: " + (impianto2.tratti[i - 1].rugosità * 1000).ToString());
                    // kconcV is printed as stored, with no scaling, unlike the other dimensions.
                    component.addMessage("Accidentalità [mm]: " + impianto2.tratti[i - 1].kconcV.ToString());
                    component.addMessage("Lunghezza [m]: " + impianto2.tratti[i - 1].lunghezza.ToString());
                    component.addMessage("Dislivello [m]: " + impianto2.tratti[i - 1].h.ToString());
                    s = "Portata massica M[kg/s] ".PadRight(w) + "|";
                    for (int c = 1; c <= impianto2.condizioni.Count; c++)
                    {
                        s = s + impianto2.tratti[i - 1].M[c - 1].ToString("0.####").PadLeft(c1) + "|";
                    }
                    component.addMessage(s);

                    s = "Velocità media V[m/s] ".PadRight(w) + "|";
                    for (int c = 1; c <= impianto2.condizioni.Count; c++)
                    {
                        s = s + impianto2.tratti[i - 1].Vel[c - 1].ToString("0.####").PadLeft(c1) + "|";
                    }
                    component.addMessage(s);

                    s = "Numero di Reynolds Re[-] ".PadRight(w) + "|";
                    for (int c = 1; c <= impianto2.condizioni.Count; c++)
                    {
                        s = s + impianto2.tratti[i - 1].Reynolds[c - 1].ToString("0").PadLeft(c1) + "|";
                    }
                    component.addMessage(s);

                    s = "Fattore di raffreddamento fr[-] ".PadRight(w) + "|";
                    for (int c = 1; c <= impianto2.condizioni.Count; c++)
                    {
                        s = s + impianto2.tratti[i - 1].fr[c - 1].ToString("0.####").PadLeft(c1) + "|";
                    }
                    component.addMessage(s);

                    s = "Temperatura ingresso [°C] ".PadRight(w) + "|";
                    for (int c = 1; c <= impianto2.condizioni.Count; c++)
                    {
                        s = s + impianto2.tratti[i - 1].Ti[c - 1].ToString("0.####").PadLeft(c1) + "|";
                    }
                    component.addMessage(s);

                    s = "Temperatura media [°C] ".PadRight(w) + "|";
                    for (int c = 1; c <= impianto2.condizioni.Count; c++)
                    {
                        s = s + impianto2.tratti[i - 1].Tmedia[c - 1].ToString("0.####").PadLeft(c1) + "|";
                    }
                    component.addMessage(s);

                    s = "Temperatura uscita [°C] ".PadRight(w) + "|";
                    for (int c = 1; c <= impianto2.condizioni.Count; c++)
                    {
                        s = s + impianto2.tratti[i - 1].Tu[c - 1].ToString("0.####").PadLeft(c1) + "|";
                    }
                    component.addMessage(s);

                    if (impianto2.tratti[i - 1].tipo == ImpiantoSmaltimentoFumi.tElemento.condotto_fumi)
                    {
                        s = "Temperatura parete interna [°C] ".PadRight(w) + "|";
                        for (int c = 1; c <= impianto2.condizioni.Count; c++)
                        {
                            s = s + impianto2.tratti[i - 1].Tiob[c - 1].ToString("0.####").PadLeft(c1) + "|";
                        }
                        component.addMessage(s);
                    }

                    s = "Tiraggio Pz[Pa] ".PadRight(w) + "|";
                    for (int c = 1; c <= impianto2.condizioni.Count; c++)
                    {
                        s = s + impianto2.tratti[i - 1].pz[c - 1].ToString("0.####").PadLeft(c1) + "|";
                    }
                    component.addMessage(s);
                    component.addMessage("");
                }
            }

            // Reached only by the paths that did not return early; those leave progress and label
            // as they were.
            component.executeProcess = 100;
            component.executeProcessLabel = "";

            // Counts cover the whole message list, including warnings such as a generator skipped
            // for a missing floor. Any such message keeps Calcolato false.
            int num_warning = component.getCountMessages(csiObjectMsgLink.Tipo.warning);
            int num_error = component.getCountMessages(csiObjectMsgLink.Tipo.error);
            // The summary itself goes through addWarning, but only after counting, so it does not
            // affect this run's decision.
            if (num_warning > 0 || num_error > 0)
                component.addWarning("WARNING(" + num_warning.ToString() + ") ERROR(" + num_error.ToString() + "): sono presenti warning/errori");
            else
            {
                component.addWarning("Verifica eseguita");
                Calcolato = true;
            }
            return component.messages;
        }

        /// <summary>
        /// stampa i documenti per l'oggetto in formato selezionato
        /// </summary>
        /// <param name="mode">modo di generazione: (csiPrintObjectMode.csiDocEdit, csiPrintObjectMode.csiDocView)</param>
        /// <returns>nome del documento da visualizzare</returns>
        public override string printDocument(int index, string title, int mode)
        {
            // The template is "object.Template.<index>.docx" in the model subfolder of the output
            // path.
            csiActionCommand action = new csiActionCommand(component, this);
            string sModelsPath = component.getOutputPath();
            string sTemplate = sModelsPath + component.getModelExt().Substring(1) + "\\object.Template." + index.ToString() + ".docx";

            // Only index 1, the calculation report, is produced. Every index returns an empty
            // string; the report's name is handled inside PrintProcess.
            if (index == 1)    // relazione di calcolo
            {
                action.PrintProcess(title, new csiPrintDocument.printDocDelegate(printRelazioneCalcolo), sTemplate, mode);
            }
            return "";
        }

        /// <summary>
        /// stampa il documento passato come parametro
        /// </summary>
        /// <param name="template">documento di output</param>
        /// <param name="mode">modo di generazione: (0 = view, 1 = edit)</param>
        /// <returns>stringa contenente il riferimento al documento stampato</returns>
        public string printRelazioneCalcolo(string template, int mode)
        {
            // Works on the first system object in the document, which need not be the instance the
            // delegate belongs to.
            csiImpiantoSmaltimentoFumi impianto = (csiImpiantoSmaltimentoFumi)component.getObject(csiObjectType.csiImpiantoScaricoFumiType, 1);
            if (!impianto.Calcolato)
            {
                // An uncalculated system asks for confirmation; answering no returns an empty name
                // and prints nothing.
                if (!csiActionCommand.ShowQueryYesNo(component, this, "Impianto non calcolato. Proseguire?"))
                    return "";
            }
            // Usage counts are refreshed on the component and, when present, on the tipologie
            // component too.
            component.UpdateUtilizzoTipologie();
            
            if (component.cmpTipologie != null)
                component.cmpTipologie.UpdateUtilizzoTipologie();
            
            // Writes the calc.condN.docx files first, so they exist before the report is expanded.
            // They are what ExecuteAction appends for the "calcCond" hook.
            printCondCalcolo();

            // Project types containing "singolo" use template variant "a"; every other type uses
            // variant "b".
            if (impianto.TipoProgetto.Contains("singolo"))
                template = ExtPath.AppendTo(template, "a");
            else
                template = ExtPath.AppendTo(template, "b");

            csiPrintDocument doc = new csiPrintDocument(component, impianto.objectName(), 1);
            // A template that cannot be opened yields an empty result and no output file.
            if (!doc.open(template))
                return "";
            // View mode (0) takes the view format from configuration, default "pdf". Any other
            // mode takes the edit format, default "docx".
            if (mode == 0)
                doc.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            else
                doc.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            string sOutName = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione di calcolo." + doc.formatExt;
            
            // The first generator and the first fireplace are made current before block expansion.
            doc.setCurrent("GeneratoreCalore", 1);
            doc.setCurrent("Caminetto", 1);
            // Expansion runs in a fixed sequence, with progress reported at 30, 60, 80 and 100.
            doc.testConditionalBlocks(2);
            doc.setProcess(30);
            doc.expandBlocks();
            doc.setProcess(60);
            doc.expandTables(true);

            doc.setProcess(80);
            doc.convertText();
            doc.setProcess(100);
            doc.close();
            try
            {
                // The output is copied over any existing file with the final name, then the
                // temporary one is deleted. If either step fails the temporary path is returned; a
                // failed delete leaves both files.
                System.IO.File.Copy(doc.getOutput(), sOutName, true);
                System.IO.File.Delete(doc.getOutput());
                return sOutName;
            }
            catch
            {
                return doc.getOutput();
            }
        }
        /// <summary>
        /// Writes one filled condition document per condition object from calc.template.cond.docx,
        /// as calc.cond1.docx, calc.cond2.docx and so on. Afterwards it restores the first
        /// condition as current.
        /// </summary>
        public void printCondCalcolo()
        {
            csiImpiantoSmaltimentoFumi impianto = (csiImpiantoSmaltimentoFumi)component.getObject(csiObjectType.csiImpiantoScaricoFumiType,1);
            csiObject [] condizioni = component.getObjects(csiObjectType.csiConditionSFType);
            if(condizioni != null)
            {
                string sTemplate = component.getOutputPath() + component.getModelExt().Substring(1) + "\\calc.template.cond.docx";
                for (int c = 1; c <= condizioni.Length;c++)
                {
                    // The setter already calls getResult for any name other than "(non
                    // assegnato)". The explicit call below loads the same results again.
                    impianto.CondizioneCorrente = condizioni[c-1].getVarS("Nome");
                    impianto.getResult(impianto.CondizioneCorrente);
                    csiPrintDocument docCond = new csiPrintDocument(component,condizioni[c-1].objectName(), condizioni[c-1].index);
                    docCond.setFormatExt("docx");
                    // The open result is not checked; close and the copy below run either way.
                    docCond.open(sTemplate);
                    docCond.expandTables(true);
                    docCond.convertText();
                    docCond.close();
                    // The name must match the path ExecuteAction builds for the same position c.
                    System.IO.File.Copy(docCond.getOutput(), component.getOutputPath() + component.getModelExt().Substring(1) + "\\calc.cond" + c.ToString() + ".docx", true);
                }
                // Leaves the system showing the first condition's results. The conditions array is
                // non-empty here, because the loop ran at least once.
                impianto.CondizioneCorrente = condizioni[0].getVarS("Nome");
                impianto.getResult(impianto.CondizioneCorrente);
            }
        }
        /// <summary>
        ///  Definisce il tipo di verifica da eseguire 
        /// </summary>
        [DisplayName("Tipo di progetto")]
        [Description("Tipo di progetto")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string TipoProgetto
        {
            // An unset value falls back to the first project type, which selects the
            // single-chimney calculation.
            get { return getCheckString("TipoProgetto", ImpiantoSmaltimentoFumi._ListofTipoProgetto[0]); }
            set { setVar("TipoProgetto" , value); }
        }

        /// <summary>
        ///  Definisce il funzionamento del camino 
        /// </summary>
        [DisplayName("Funzionamento camino")]
        [Description("Funzionamento del camino")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string FunzionamentoCamino
        {
            // The default is the first operating mode, which is the one that check rejects for the
            // second project type.
            get { return getCheckString("FunzionamentoCamino", ImpiantoSmaltimentoFumi._ListofTipoFunzionamentoCamino[0]); }
            set { setVar("FunzionamentoCamino", value); }
        }
        
        /// <summary>
        ///  altitudine del sito s.l.m.m.
        /// </summary>
        [Description("Altitudine s.l.m.m. del sito sul quale è progettato l'impianto")]
        [Category("A) Generale")]
        public double Altitudine
        {
            // Copied into the solver environment's QUOTA before a single-chimney calculation.
            get { return getVarD("Altitudine"); }
            set { setVar("Altitudine", value); }
        }

        /// <summary>
        ///  temperatuta esterna massima
        /// </summary>
        [SdMAttribute(uSdM.gradoc, uSdM.gradoc)]
        [DisplayName("Temperatura esterna massima")]
        [Description("Temperatura esterna massima")]
        [Category("A) Generale")]
        public double TeMax
        {
            // Used for the outlet terminals and for conditions A and B.
            get { return getVarD("TeMax"); }
            set { setVar("TeMax", value); }
        }

        /// <summary>
        ///  temperatuta esterna minima
        /// </summary>
        [SdMAttribute(uSdM.gradoc, uSdM.gradoc)]
        [DisplayName("Temperatura esterna minima")]
        [Description("Temperatura esterna minima")]
        [Category("A) Generale")]
        public double TeMin
        {
            // Used for conditions C and D.
            get { return getVarD("TeMin"); }
            set { setVar("TeMin", value); }
        }

        /// <summary>
        ///  condizione corrente
        /// </summary>
        [DisplayName("Condizione corrente")]
        [Description("Condizione corrente")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        [Browsable(false)]
        public string CondizioneCorrente
        {
            get
            {
                // The fallback is the first name of the shared list, or an empty string while the
                // list is still null.
                string cond = "";
                if (_ListofCondizioni != null)
                { //inizializzo con la prima condizione per evitare un errore
                    // A non-null but empty list would make this access throw, so the getter
                    // expects init to leave either null or at least one name.
                    cond = _ListofCondizioni[0];
                }
                return getCheckString("CondizioneCorrente", cond); }
            set
            {
                // Storing the name also loads that condition's results, except for the "(non
                // assegnato)" sentinel.
                setVar("CondizioneCorrente", value);
                if (!value.Equals("(non assegnato)")) getResult(value);
            }
        }

        [Browsable(false)]
        public int Caminetto
        {
            get
            {
                // Each read stores the current fireplace count under "Caminetto" and returns what
                // setVarI gives back.
                return (setVarI("Caminetto", component.getDataCount(csiObjectType.csiCaminettoType)));
            }
        }
        
        /// <summary>
        /// classe di conversione dei tipi per le liste di selezione
        /// </summary>
        public class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                // Standard values are supported and exclusive, so the property grid offers a
                // closed drop-down rather than free text.
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override TypeConverter.StandardValuesCollection GetStandardValues(
                                         ITypeDescriptorContext context)
            {
                // The list is chosen by the property's name. TipoProgetto and FunzionamentoCamino
                // use the fixed lists of ImpiantoSmaltimentoFumi.
                if (context.PropertyDescriptor.Name.Equals("TipoProgetto"))
                    return new TypeConverter.StandardValuesCollection(ImpiantoSmaltimentoFumi._ListofTipoProgetto);
                if (context.PropertyDescriptor.Name.Equals("FunzionamentoCamino"))
                    return new TypeConverter.StandardValuesCollection(ImpiantoSmaltimentoFumi._ListofTipoFunzionamentoCamino);
                // CondizioneCorrente uses the shared list that init fills from the document's
                // condition names.
                if (context.PropertyDescriptor.Name.Equals("CondizioneCorrente"))
                    return new TypeConverter.StandardValuesCollection(csiImpiantoSmaltimentoFumi._ListofCondizioni);
                
                // Any other property that uses this converter gets no standard values.
                return null;

            }
        }
    }

    
}
