/*
 * Models a flue-gas discharge plant. It rebuilds floors and conduits from wizard data, creates its
 * related element types from numeric type codes, validates elements and runs one of two
 * calculations. calculate uses TipoProgetto to choose the single-chimney path or the collective
 * path. Either path builds a network of Tratto sections, generators and chimney tops in an
 * ImpiantoSmaltimentoFumi solver, runs it, then saves per-condition results as csiConditionRec
 * records and report messages. printRelazioneCalcolo first calls printCondCalcolo, which writes
 * one calc.cond{i}.docx per operating condition; ExecuteAction appends those files when it gets
 * action 173 with "calcCond". The static _ListofCondizioni, filled by init, feeds the condition
 * drop-down and the CondizioneCorrente default.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    /// <summary>
    /// Plant object with type code 822. Its settings live in variables read and written under the
    /// property names at the end of the class, and Calcolato records whether the last calculation
    /// ended cleanly.
    /// </summary>
    public class csiImpiantoSmaltimentoFumi : csiImpianto
    {
        /// <summary>
        /// Names of the operating conditions read from the type 245 table. The field is static, so
        /// every instance and objStringConverter share it, and it stays null until some instance
        /// runs init.
        /// </summary>
        public static string[] _ListofCondizioni;

        /// <summary>
        /// This constructor uses index 0 and does not call init, so it leaves _ListofCondizioni as
        /// it is; registerObjects uses it for the registered prototype.
        /// </summary>
        public csiImpiantoSmaltimentoFumi(csiComponent component) : base(component, 0)
        {
        }
        public csiImpiantoSmaltimentoFumi(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// init runs whatever the value of bInit.
        /// </summary>
        public csiImpiantoSmaltimentoFumi(csiComponent component, int index, bool bInit) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// Runs the base initialisation first, then reloads the condition names from the type 245
        /// table using the "Nome" column, so the drop-down and the CondizioneCorrente default
        /// follow the current table.
        /// </summary>
        public override void init()
        {
            base.init();

            //Ricava l'elenco delle condizioni dalla tabella
            _ListofCondizioni = base.component.fillStringList(_ListofCondizioni, 245, "Nome", true);
        }
        //Ritorna i dati del wizard
        public override object getWizardData()
        {
            // A new csiWizardDataImpianto built from the component is returned on every call.
            return new csiWizardDataImpianto(component);
        }
        //Imposta i dati passati dal wizard
        public override void setWizardData(object data)
        {
            // The cast throws InvalidCastException if data is not a csiWizardDataImpianto.
            csiWizardDataImpianto wizData = (csiWizardDataImpianto)data;

            // Only mode 0 selects "Schema"; any other mode value, not only 1, selects "Modello".
            if (wizData.mode == 0)
            {
                setVar("Modalita", "Schema");
            }
            else
            {
                setVar("Modalita", "Modello");
            }

            // Removes all floors (400, read as csiPiano in calculate), conduits (585), channels
            // (586), generators (542) and fireplaces (587), as getObject maps them. The wizard
            // therefore rebuilds the model from scratch instead of adding to it.
            component.clearData(400);
            component.clearData(585);
            component.clearData(586);
            component.clearData(542);
            component.clearData(587);
            //Crea i piani
            for (int i = 1; i <= wizData.NumPiani; i++)
            {
                // Names are shifted by one against the counter: NumPiani = 3 gives PianoTerra,
                // Piano1, Piano2, because the name computed for i = 1 is overwritten. NumPiani of
                // zero or less creates no floors.
                string nome = "Piano" + (i - 1).ToString();
                if (i == 1) nome = "PianoTerra";

                csiPiano piano = csiPiano.add(component, nome, null);
            }

            // Conduits are created only in the schema layout, NumCamini of them, each with an
            // empty name argument. In Modello mode the cleared conduit list stays empty.
            if (Modalita.Equals("Schema"))
            {
                //Crea i condotti
                for (int i = 1; i <= wizData.NumCamini; i++)
                {
                    csiCondottoImpiantoFumi.addToSchema(component, "");
                }
            }
        }

        //Registra gli oggetti disponibili
        public static void registerObjects(csiComponent component)
        {
            // Registers one prototype for each of the six object types this plant uses. The
            // generator, fireplace, conduit and channel prototypes also get a materials catalogue
            // path and a default entry; the conduit and the channel share the same catalogue and
            // entry.
            component.registerObject(new csiImpiantoSmaltimentoFumi(component));
            component.registerObject(new csiGeneratoreCalore(component), "Materiali.generatoricalore", "CaldaiaMurale");
            component.registerObject(new csiCaminetto(component), "Materiali.caminetti", "Caminetto1");
            component.registerObject(new csiCondottoImpiantoFumi(component), "Materiali.cannefumarie", "inoxMono-100");
            component.registerObject(new csiCanaleImpiantoFumi(component), "Materiali.cannefumarie", "inoxMono-100");
            component.registerObject(new csiCondizioneImpiantoSF(component));
        }
        //Ritorna l'oggeto corrispondente al tipo passato
        public static csiObject getObject(csiComponent component, int ot_type, int index, bool bInit)
        {
            // Maps a type code to a new instance at the given index. An unknown code returns null
            // at once, so createDataRow is called only on a created object. bInit is passed on
            // only to the conduit and channel constructors.
            csiObject obj;

            switch (ot_type)
            {
                case 822: obj = new csiImpiantoSmaltimentoFumi(component, index); break;
                case 542: obj = new csiGeneratoreCalore(component, index); break;
                case 587: obj = new csiCaminetto(component, index); break;
                case 585: obj = new csiCondottoImpiantoFumi(component, index, bInit); break;
                case 586: obj = new csiCanaleImpiantoFumi(component, index, bInit); break;
                case 245: obj = new csiCondizioneImpiantoSF(component, index); break;
                default: return null;
            }

            if (!Equals(obj, null)) obj.createDataRow();
            return obj;
        }

        /// <summary>
        /// objectName also names the print job opened in printRelazioneCalcolo.
        /// </summary>
        public override string objectName()
        {
            return "ImpiantoSmaltimentoFumi";
        }
        public override string objectListName()
        {
            return "ImpiantiSmaltimentoFumi";
        }
        /// <summary>
        /// The same code 822 appears in getObject and is used by printRelazioneCalcolo and
        /// printCondCalcolo to fetch the first plant object.
        /// </summary>
        public override int csiType()
        {
            return 822;
        }
        public override int getIcon(int mode)
        {
            return 1258;
        }
        //Ottiene la lista delle proprietà da nascondere dalla vista
        public override string[] getHideProperties()
        {
            // Hides only the Elementi property from the property view.
            List<string> list = new List<string>();

            list.AddRange(new string[] { "Elementi" });

            return list.ToArray();
        }
        //Ottiene la lista dei comandi eseguibili
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Starts from the base commands and adds one that opens the data-edit view for
            // condition objects (type 245). The title is also the dictionary key, so
            // Dictionary.Add throws ArgumentException if the base list already holds "Condizioni".
            Dictionary<string, csiActionCommand> list = base.getCommands();

            csiActionCommand command = new csiActionCommand(component, this);
            command.cmd = 1;
            command.ot_type = 245;
            command.icon = 1135;
            command.bDataEditView = true;
            command.title = "Condizioni";
            list.Add(command.title, command);

            return list;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string cmd = component.getCommandKey(getCommands(), action);

            // Action 173 with param3 "calcCond" appends the per-condition documents to a report
            // being printed. In that case sender must be the csiPrintDocument in progress, or the
            // cast throws.
            if (action == 173 && param3.Equals("calcCond"))
            {
                csiPrintDocument print = (csiPrintDocument)sender;
                csiObject[] oCond = component.getObjects(245);
                if (oCond != null)
                {
                    // Files are looked up as calc.cond1.docx to calc.condN.docx, the names
                    // printCondCalcolo writes. A missing file is skipped and the rest keep their
                    // order. With no condition objects nothing is appended, but true is still
                    // returned.
                    for (int i = 1; i <= oCond.Length; i++)
                    {
                        // Substring(1) drops the first character of the model extension to form
                        // the folder name; for example ".abc" gives the folder "abc" under the
                        // output path.
                        string output = component.getOutputPath() + component.getModelExt().Substring(1) + @"\calc.cond" + i.ToString() + ".docx";
                        if (System.IO.File.Exists(output)) print.appendDocument(output);
                    }
                }

                return true;
            }

            // Every other action, including 173 with a different param3, goes to the base handler.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        //Esegue il controllo dei dati di input
        public override List<csiObjectMsgLink> check(int mode)
        {
            // Checks every enabled generator, fireplace, channel and conduit. Each failed verify
            // result adds a warning, and each type that has objects adds a line with its count. An
            // unsupported combination of project type and chimney mode is then flagged. Progress
            // moves from 10 to 80 while elements are checked and is set to 100 at the end.
            int[] objects = new int[] { 542, 587, 586, 585 };

            component.executeProcessLabel = "Check elementi";
            component.executeProcess = 10;

            // Messages are cleared first, so the returned list holds only this check's output.
            component.clearMessages();
            int elements = 0;
            // The total over all four types is computed first so the label can show progress as j
            // out of that total.
            for (int i = 1; i <= objects.Length; i++) elements += component.getDataCount(objects[i - 1]);

            csiDrawMode drawMode = new csiDrawMode();
            int j = 0;
            for (int i = 1; i <= objects.Length; i++)
            {
                int count = component.getDataCount(objects[i - 1]);

                for (int x = 1; x <= count; x++)
                {
                    // The cast assumes every object of these four types derives from csiProduct.
                    // Disabled elements are skipped before j advances, so the counter can end
                    // below the total.
                    csiProduct tmpTratto = (csiProduct)component.getObject(objects[i - 1], x, true);
                    if (tmpTratto.Disabilitato) continue;

                    csiCheck cc = tmpTratto.getCheck(csiObject.checkMode.verify);
                    // A null check result adds nothing. Only a result whose bResult is false adds
                    // a warning, linked to the element by its type and ID.
                    if (!Equals(cc, null))
                    {
                        if (!cc.bResult) component.addWarning("Warning: " + tmpTratto.getLinkName() + " " + cc.status, tmpTratto.csiType(), tmpTratto.ID);
                    }

                    j++;
                    component.executeProcessLabel = "Check elementi (" + j.ToString() + "/" + elements.ToString() + ")";
                    // Maps j/elements onto 10 to 80. With 6 elements, after the third one the
                    // value is 10 + 0.5 * 100 * 0.70 = 45. Convert.ToInt16 rounds halves to even.
                    // elements cannot be zero here, since this line runs only inside a non-empty
                    // loop.
                    component.executeProcess = 10 + Convert.ToInt16((Convert.ToDouble(j) / elements) * 100.0 * .70);
                }

                // The count line is added only for types with at least one object, and uses the
                // list name of the object the component returns for that type.
                if (count > 0) component.addMessage(component.getObject(objects[i - 1]).objectListName() + " n." + count.ToString());
            }

            //elenca il tipo di analisi
            component.addCommentMessage("Progetto: " + TipoProgetto + " con funzionamento camino in " + FunzionamentoCamino);

            // The second project type combined with the first chimney mode is reported as an
            // error. The check still finishes and returns every message collected.
            if (TipoProgetto.Equals(ImpiantoSmaltimentoFumi._ListofTipoProgetto[1]) && FunzionamentoCamino.Equals(ImpiantoSmaltimentoFumi._ListofTipoFunzionamentoCamino[0])) component.addError("Funzionalità non prevista");

            component.executeProcessLabel = "Controllo effettuato";
            component.executeProcess = 100;
            return component.messages;
        }
        //Esegue il calcolo dell'impianto
        public override List<csiObjectMsgLink> calculate(int mode)
        {
            // Calcolato is reset here and set to true only at the very end, when no warnings or
            // errors were recorded. Any early return therefore leaves the plant marked as not
            // calculated.
            Calcolato = false;

            component.clearMessages();
            component.executeProcessLabel = "Calcolo impianto";
            component.executeProcess = 10;

            string linkGeneratore = "";
            csiCaminetto caminetto = null;
            csiGeneratoreCalore generatoreCalore = null;
            csiCanaleImpiantoFumi canaleGenerazione = null;
            csiCondottoImpiantoFumi condottoImpianto = null;
            csiObject[] oCaminetti = component.getObjects(587);
            csiObject[] oGeneratori = component.getObjects(542);

            // The first project type runs the single-chimney path: one fireplace or one generator,
            // one channel and one conduit, plus concentric air sections when present. Any other
            // project type takes the collective path further down.
            if (TipoProgetto.Equals(ImpiantoSmaltimentoFumi._ListofTipoProgetto[0]))
            {
                // collettivo is true only for the second chimney mode and switches the solver to
                // collective working.
                bool collettivo = FunzionamentoCamino.Equals(ImpiantoSmaltimentoFumi._ListofTipoFunzionamentoCamino[1]);
                bool bGeneratore = false;

                component.addMessage("#CALCOLO " + ImpiantoSmaltimentoFumi._ListofTipoProgetto[0]);
                component.addMessage("#CREAZIONE SCHEMA");

                //Controlla la presenza di caminetti o generatori
                if (oCaminetti != null && oCaminetti.Length != 0)
                {
                    // Only the first fireplace and the first generator are considered. When both
                    // exist, linkGeneratore holds the generator's link, but that mixed case is
                    // rejected just below.
                    caminetto = (csiCaminetto)oCaminetti[0];
                    linkGeneratore = caminetto.getLinkName();
                }
                if (oGeneratori != null && oGeneratori.Length != 0)
                {
                    generatoreCalore = (csiGeneratoreCalore)oGeneratori[0];
                    linkGeneratore = generatoreCalore.getLinkName();
                }
                // bGeneratore is true only when there is a generator and no fireplace. Having both
                // returns with a warning and having neither returns with an error; in both cases
                // the plant stays uncalculated.
                if (caminetto != null && generatoreCalore == null) bGeneratore = false;
                else if (caminetto == null && generatoreCalore != null) bGeneratore = true;
                else
                {
                    if (caminetto == null && generatoreCalore == null)
                    {
                        component.addError("Non sono presenti caminetti nè generatori -> impossibile calcolare l'impianto");
                        return component.messages;
                    }
                    if (caminetto != null && generatoreCalore != null)
                    {
                        component.addWarning("Sono presenti caminetti e generatori -> impossibile calcolare l'impianto");
                        return component.messages;
                    }
                }

                //Cerca il canale al quale il generatore è collegato
                canaleGenerazione = (csiCanaleImpiantoFumi)component.getObject(586, "Origine", linkGeneratore);
                // The channel is the type 586 object whose Origine equals the link name of the
                // chosen source. The message mentions the fireplace even when the source is a
                // generator.
                if (Equals(canaleGenerazione, null))
                {
                    component.addWarning("Error: Non esiste un canale da fumo collegato al caminetto impossibile calcolare l'impianto");
                    return component.messages;
                }
                // A channel whose Recapito is "(non assegnato)" has no destination, so there is no
                // conduit to look up.
                if (canaleGenerazione.Recapito.Equals("(non assegnato)"))
                {
                    component.addWarning("Error: Il canale <" + canaleGenerazione.Nome + "> non ha un recapito assegnato");
                    return component.messages;
                }
                //Cerca il condotto al quale il canale è collegato
                condottoImpianto = (csiCondottoImpiantoFumi)component.getElementByLinkName(585, canaleGenerazione.Recapito);
                // The conduit is found among type 585 objects by the link name held in the
                // channel's Recapito.
                if (Equals(condottoImpianto, null))
                {
                    component.addWarning("Error: Non esiste un condotto collegato al canale da fumo impossibile calcolare l'impianto");
                    return component.messages;
                }

                string nomeGeneratore = "";
                double co2 = 6.0;//co2p
                double pw = 0.0;//Pw
                double fb = 100;//fb

                // co2 and pw come from the chosen tipologia's CO2 and Pw parameters. co2 is reset
                // to 6.0 when the parameter returns 0, while resAria stays fixed at 4.0 and fb at
                // 100.
                if (!bGeneratore)
                {
                    co2 = caminetto.getTipologia().getParameter("CO2");
                    pw = caminetto.getTipologia().getParameter("Pw");
                }
                else
                {
                    co2 = generatoreCalore.getTipologia().getParameter("CO2");
                    pw = generatoreCalore.getTipologia().getParameter("Pw");
                }
                if (co2 == 0.0) co2 = 6.0;
                double resAria = 4.0;

                ImpiantoSmaltimentoFumi.Generatore generatore;
                // A heat generator is modelled with Qfmax and Twmax. A fireplace has a single
                // power and temperature pair, so Qf and Tw are used.
                if (bGeneratore)
                {
                    generatore = new ImpiantoSmaltimentoFumi.Generatore(generatoreCalore.Nome, ImpiantoSmaltimentoFumi.tGeneratore.generatore, generatoreCalore.Qfmax, co2, generatoreCalore.Twmax, pw, resAria, fb, generatoreCalore.getLinkName());
                    nomeGeneratore = generatoreCalore.Nome;
                }
                else
                {
                    generatore = new ImpiantoSmaltimentoFumi.Generatore(caminetto.Nome, ImpiantoSmaltimentoFumi.tGeneratore.caminetto, caminetto.Qf, co2, caminetto.Tw, pw, resAria, fb, caminetto.getLinkName());
                    nomeGeneratore = caminetto.Nome;
                }

                ImpiantoSmaltimentoFumi.Tratto tratto = null;
                ImpiantoSmaltimentoFumi.Tratto tratto2 = null;
                ImpiantoSmaltimentoFumi.Tratto tratto3 = null;
                ImpiantoSmaltimentoFumi.Tratto tratto4 = null;

                // The chimney top uses TeMax. The same object ends the flue chain and starts the
                // air chain.
                ImpiantoSmaltimentoFumi.Comignolo comignolo = new ImpiantoSmaltimentoFumi.Comignolo("COM", TeMax);

                //Canale da fumo e condotto
                tratto = new ImpiantoSmaltimentoFumi.Tratto(canaleGenerazione.Nome, ImpiantoSmaltimentoFumi.tElemento.canale_fumi, generatore, tratto2, canaleGenerazione.lunghezza_calc, canaleGenerazione.DH, canaleGenerazione.getLinkName(), "");
                tratto.setFormaCircolare(canaleGenerazione.diametro_interno, canaleGenerazione.getTipologia().getParameter("iso-spess"));
                // The conduit passes lunghezza_calc as both its length and its height argument,
                // while the channel passes DH as its height.
                tratto2 = new ImpiantoSmaltimentoFumi.Tratto(condottoImpianto.Nome, ImpiantoSmaltimentoFumi.tElemento.condotto_fumi, tratto, comignolo, condottoImpianto.lunghezza_calc, condottoImpianto.lunghezza_calc, condottoImpianto.getLinkName(), "");
                tratto2.setFormaCircolare(condottoImpianto.diametro_interno, condottoImpianto.getTipologia().getParameter("iso-spess"));
                // tratto was built while tratto2 was still null. Setting its destination now links
                // the channel to the conduit; without this line the chain would stop at the
                // channel.
                tratto.Destinazione = tratto2;

                // A channel whose Tipo contains "concentrici" gets a parallel air section running
                // from tratto4 (still null at this point) into the generator.
                if (canaleGenerazione.Tipo.Contains("concentrici"))
                {
                    tratto3 = new ImpiantoSmaltimentoFumi.Tratto(canaleGenerazione.Nome, ImpiantoSmaltimentoFumi.tElemento.canale_aria, tratto4, generatore, canaleGenerazione.lunghezza_calc, canaleGenerazione.DH, canaleGenerazione.getLinkName(), "");
                    tratto3.setFormaCircolare(canaleGenerazione.diametro_interno, canaleGenerazione.getTipologia().getParameter("iso-spess"));
                }
                if (condottoImpianto.Tipo.Contains("concentrici"))
                {
                    tratto4 = new ImpiantoSmaltimentoFumi.Tratto(condottoImpianto.Nome, ImpiantoSmaltimentoFumi.tElemento.condotto_aria, comignolo, tratto3, condottoImpianto.lunghezza_calc, condottoImpianto.lunghezza_calc, condottoImpianto.getLinkName(), "");
                    tratto4.setFormaCircolare(condottoImpianto.diametro_interno, condottoImpianto.getTipologia().getParameter("iso-spess"));
                    // The air channel's origin can be set only here, after tratto4 exists. If only
                    // the conduit is concentric, tratto4 has no air channel as its destination.
                    if (tratto3 != null) tratto3.Origine = tratto4;
                }

                //Usa il file di rete nella directory TMP con estensione .rete
                Log.init(component.getTempPath() + component.getActiveFileName(2) + "_rete.dat", true);
                // The solver log is written to the temp path as <active file name>_rete.dat. Every
                // exit after this point stops and saves it.
                Log.start();

                // check is the solver instance that holds the environment, conditions, generator,
                // chimney top and sections; it is unrelated to the check method.
                ImpiantoSmaltimentoFumi check = new ImpiantoSmaltimentoFumi();
                check.ambiente.QUOTA = Altitudine;
                // Funzionamento is static on ImpiantoSmaltimentoFumi, so the value set here is
                // shared by every solver instance, later ones included.
                if (collettivo) ImpiantoSmaltimentoFumi.Funzionamento = 1;

                // A generator gets four conditions, A to D: maximum and minimum power at TeMax and
                // at TeMin. A fireplace gets only A and C. This order sets the index of each
                // section's result arrays and must match the condition objects created below.
                if (bGeneratore)
                {
                    check.addCondizione("A", "CASO A - Max potenza con temperatura esterna massima", TeMax, generatoreCalore.Qfmax, generatoreCalore.Twmax);
                    check.addCondizione("B", "CASO B - Mmin potenza con temperatura esterna massima", TeMax, generatoreCalore.Qfmin, generatoreCalore.Twmin);
                    check.addCondizione("C", "CASO C - Max potenza con temperatura esterna minima", TeMin, generatoreCalore.Qfmax, generatoreCalore.Twmax);
                    check.addCondizione("D", "CASO D - Mmin potenza con temperatura esterna minima", TeMin, generatoreCalore.Qfmin, generatoreCalore.Twmin);
                }
                else
                {
                    check.addCondizione("A", "CASO A - Max potenza con temperatura esterna massima", TeMax, caminetto.Qf, caminetto.Tw);
                    check.addCondizione("C", "CASO C - Max potenza con temperatura esterna minima", TeMin, caminetto.Qf, caminetto.Tw);
                }

                // The conduit section is added before the channel. The air pair is added only when
                // both concentric sections exist.
                check.addGeneratore(generatore);
                check.addComignolo(comignolo);
                check.addTratto(tratto2);
                check.addTratto(tratto);
                if (tratto3 != null && tratto4 != null)
                {
                    check.addTratto(tratto3);
                    check.addTratto(tratto4);
                }

                component.addMessage("#CALCOLO IMPIANTO");

                //Esegue i calcoli di ogni elemento
                try
                {
                    // A false return and a thrown exception both add an error, stop and save the
                    // log, and return early with Calcolato still false.
                    if (!check.calculateCaminoSingolo(collettivo))
                    {
                        component.addError("Errore interno di calcolo");
                        Log.stop();
                        Log.save();
                        return component.messages;
                    }
                }
                catch (Exception ee)
                {
                    component.addError("Errore interno di calcolo: " + ee.Message);
                    Log.stop();
                    Log.save();
                    return component.messages;
                }

                Log.stop();
                Log.save();

                //Crea le condizioni di funzionamento
                component.clearData(245);
                // Old condition objects are cleared and recreated in the same order as the solver
                // conditions. The object at position i therefore pairs with check.condizioni[i -
                // 1] and with index i - 1 of every section array.
                if (bGeneratore)
                {
                    csiCondizioneImpiantoSF.add(component, "A", "Potenza al focolare max/Temperatura esterna di progetto massima", generatoreCalore.Qfmax, generatoreCalore.Twmax, TeMax);
                    csiCondizioneImpiantoSF.add(component, "B", "Potenza al focolare min/Temperatura esterna di progetto massima", generatoreCalore.Qfmin, generatoreCalore.Twmin, TeMax);
                    csiCondizioneImpiantoSF.add(component, "C", "Potenza al focolare max/Temperatura esterna di progetto minima", generatoreCalore.Qfmax, generatoreCalore.Twmax, TeMin);
                    csiCondizioneImpiantoSF.add(component, "D", "Potenza al focolare min/Temperatura esterna di progetto minima", generatoreCalore.Qfmin, generatoreCalore.Twmin, TeMin);
                }
                else
                {
                    csiCondizioneImpiantoSF.add(component, "A", "Potenza al focolare max/Temperatura esterna di progetto massima", caminetto.Qf, caminetto.Tw, TeMax);
                    csiCondizioneImpiantoSF.add(component, "C", "Potenza al focolare max/Temperatura esterna di progetto minima", caminetto.Qf, caminetto.Tw, TeMin);
                }

                // Old result records are cleared first. Each new record holds the condition name,
                // the section link, a variable name and the value as text.
                component.clearData(244);
                for (int i = 1; i <= component.getDataCount(245); i++)
                {
                    csiObject oCond = component.getObject(245, i);
                    oCond.setVar("Verifica", check.condizioni[i - 1].verifica);

                    for (int x = 0; x < check.tratti.Count; x++)
                    {
                        // Flue sections store velocity, inlet, mean and outlet temperature plus
                        // Tiob under *_fumi names. Air sections store the same values, without
                        // Tiob, under *_aria names. Values use the default ToString, so their text
                        // follows the current culture.
                        if (check.tratti[x].tipo == ImpiantoSmaltimentoFumi.tElemento.canale_fumi || check.tratti[x].tipo == ImpiantoSmaltimentoFumi.tElemento.condotto_fumi)
                        {
                            csiConditionRec.add(component, oCond.getVarS("Nome"), check.tratti[x].link, "V_fumi", check.tratti[x].Vel[i - 1].ToString());
                            csiConditionRec.add(component, oCond.getVarS("Nome"), check.tratti[x].link, "Ti_fumi", check.tratti[x].Ti[i - 1].ToString());
                            csiConditionRec.add(component, oCond.getVarS("Nome"), check.tratti[x].link, "T_fumi", check.tratti[x].Tmedia[i - 1].ToString());
                            csiConditionRec.add(component, oCond.getVarS("Nome"), check.tratti[x].link, "Tu_fumi", check.tratti[x].Tu[i - 1].ToString());
                            csiConditionRec.add(component, oCond.getVarS("Nome"), check.tratti[x].link, "Tiob_fumi", check.tratti[x].Tiob[i - 1].ToString());
                        }
                        else
                        {
                            csiConditionRec.add(component, oCond.getVarS("Nome"), check.tratti[x].link, "V_aria", check.tratti[x].Vel[i - 1].ToString());
                            csiConditionRec.add(component, oCond.getVarS("Nome"), check.tratti[x].link, "Ti_aria", check.tratti[x].Ti[i - 1].ToString());
                            csiConditionRec.add(component, oCond.getVarS("Nome"), check.tratti[x].link, "T_aria", check.tratti[x].Tmedia[i - 1].ToString());
                            csiConditionRec.add(component, oCond.getVarS("Nome"), check.tratti[x].link, "Tu_aria", check.tratti[x].Tu[i - 1].ToString());
                        }
                    }
                }
                // Makes condition A current; the setter also loads its results through getResult.
                CondizioneCorrente = "A";

                // Each report row is a label padded to 50 characters, followed by one
                // right-aligned 14-character column per condition, each ending in "|". For
                // example, a TeMax of 30.5 prints as "30.5" padded to 14 characters.
                int posLabel = 50;
                int posValue = 14;
                component.addMessage("Altitudine[m.s.l.m]=" + check.ambiente.QUOTA.ToString("0.##"));
                component.addMessage("Temperatura di rugiada[°C]=" + ImpiantoSmaltimentoFumi.trugiada(generatore.co2p).ToString("0.##"));
                component.addMessage("Resistenza aria comburente[Pa]=" + resAria.ToString("0.##"));
                string res = "#RISULTATI CASO ".PadRight(posLabel) + "|";
                for (int i = 0; i < check.condizioni.Count; i++) res = res + check.condizioni[i].nome.PadLeft(posValue) + "|";
                component.addMessage(res);
                res = "Temperatura esterna[°C] ".PadRight(posLabel) + "|";
                for (int i = 0; i < check.condizioni.Count; i++) res = res + check.condizioni[i].Te.ToString("0.####").PadLeft(posValue) + "|";
                component.addMessage(res);
                res = "Temperatura generatore[°C] ".PadRight(posLabel) + "|";
                for (int i = 0; i < check.condizioni.Count; i++) res = res + check.condizioni[i].Tfumi.ToString("0.####").PadLeft(posValue) + "|";
                component.addMessage(res);
                res = "Potenza al focolare[kW] ".PadRight(posLabel) + "|";
                for (int i = 0; i < check.condizioni.Count; i++) res = res + check.condizioni[i].qfoc.ToString("0.####").PadLeft(posValue) + "|";
                component.addMessage(res);

                component.addMessage("");
                //Visualizza i dettagli
                for (int pos = 0; pos < check.tratti.Count; pos++)
                {
                    component.addMessage("TRATTI: " + check.tratti[pos].Nome + " tipo: " + check.tratti[pos].tipo.ToString());
                    // Diameter and insulation rows appear only for sections that have a circular
                    // shape. Values are multiplied by 1000 to print millimetres, so a dimensione1
                    // of 0.08 prints "80". The same value is repeated in every condition column.
                    if (check.tratti[pos].forma != null && check.tratti[pos].forma.forma == ImpiantoSmaltimentoFumi.tForma.circolare)
                    {
                        res = "Diametro interno [mm] ".PadRight(posLabel) + "|";
                        for (int i = 0; i < check.condizioni.Count; i++) res = res + ((check.tratti[pos].forma.dimensione1) * 1000.0).ToString("0").PadLeft(posValue) + "|";
                        component.addMessage(res);
                        res = "Spessore isolamento [mm] ".PadRight(posLabel) + "|";
                        for (int i = 0; i < check.condizioni.Count; i++) res = res + ((check.tratti[pos].forma.iso_spess) * 1000.0).ToString("0").PadLeft(posValue) + "|";
                        component.addMessage(res);
                    }
                    res = "Rugosità [mm] ".PadRight(posLabel) + "|";
                    for (int i = 0; i < check.condizioni.Count; i++) res = res + ((check.tratti[pos].rugosità) * 1000.0).ToString("0.####").PadLeft(posValue) + "|";
                    component.addMessage(res);
                    res = "Portata massica M[kg/s] ".PadRight(posLabel) + "|";
                    for (int i = 0; i < check.condizioni.Count; i++) res = res + (check.tratti[pos].M[i]).ToString("0.####").PadLeft(posValue) + "|";
                    component.addMessage(res);
                    res = "Velocità media V[m/s] ".PadRight(posLabel) + "|";
                    for (int i = 0; i < check.condizioni.Count; i++) res = res + (check.tratti[pos].Vel[i]).ToString("0.####").PadLeft(posValue) + "|";
                    component.addMessage(res);
                    res = "Numero di Reynolds Re[-] ".PadRight(posLabel) + "|";
                    for (int i = 0; i < check.condizioni.Count; i++) res = res + (check.tratti[pos].Reynolds[i]).ToString("0").PadLeft(posValue) + "|";
                    component.addMessage(res);
                    res = "Fattore di raffreddamento fr[-] ".PadRight(posLabel) + "|";
                    for (int i = 0; i < check.condizioni.Count; i++) res = res + (check.tratti[pos].fr[i]).ToString("0.####").PadLeft(posValue) + "|";
                    component.addMessage(res);
                    res = "Temperatura ingresso [°C] ".PadRight(posLabel) + "|";
                    for (int i = 0; i < check.condizioni.Count; i++) res = res + (check.tratti[pos].Ti[i]).ToString("0.####").PadLeft(posValue) + "|";
                    component.addMessage(res);
                    res = "Temperatura media [°C] ".PadRight(posLabel) + "|";
                    for (int i = 0; i < check.condizioni.Count; i++) res = res + (check.tratti[pos].Tmedia[i]).ToString("0.####").PadLeft(posValue) + "|";
                    component.addMessage(res);
                    res = "Temperatura uscita [°C] ".PadRight(posLabel) + "|";
                    for (int i = 0; i < check.condizioni.Count; i++) res = res + (check.tratti[pos].Tu[i]).ToString("0.####").PadLeft(posValue) + "|";
                    component.addMessage(res);
                    // The inner wall temperature row is printed only for flue conduit sections.
                    if (check.tratti[pos].tipo == ImpiantoSmaltimentoFumi.tElemento.condotto_fumi)
                    {
                        res = "Temperatura parete interna [°C] ".PadRight(posLabel) + "|";
                        for (int i = 0; i < check.condizioni.Count; i++) res = res + (check.tratti[pos].Tiob[i]).ToString("0.####").PadLeft(posValue) + "|";
                        component.addMessage(res);
                    }
                    res = "Pressione statica [Pa] ".PadRight(posLabel) + "|";
                    for (int i = 0; i < check.condizioni.Count; i++) res = res + (check.tratti[pos].pst[i]).ToString("0.####").PadLeft(posValue) + "|";
                    component.addMessage(res);
                    res = "Resistenza tratto [Pa] ".PadRight(posLabel) + "|";
                    for (int i = 0; i < check.condizioni.Count; i++) res = res + (check.tratti[pos].prc[i]).ToString("0.####").PadLeft(posValue) + "|";
                    component.addMessage(res);
                    res = "Tiraggio Pz[Pa] ".PadRight(posLabel) + "|";
                    for (int i = 0; i < check.condizioni.Count; i++) res = res + (check.tratti[pos].pz[i]).ToString("0.####").PadLeft(posValue) + "|";
                    component.addMessage(res);
                    component.addMessage("");
                }
                // The last row shows each condition's verification outcome string.
                res = "Verifica ".PadRight(posLabel) + "|";
                for (int i = 0; i < check.condizioni.Count; i++) res = res + check.condizioni[i].verifica.PadLeft(posValue) + "|";
                component.addMessage(res);
            }
            else
            {
                component.addMessage("#CALCOLO " + ImpiantoSmaltimentoFumi._ListofTipoProgetto[1]);

                //Controlla la presenza dei generatori e dei collegamenti
                if (oGeneratori == null)
                {
                    component.addError("Non sono presenti generatori -> impossibile calcolare l'impianto");
                    return component.messages;
                }

                csiObject[] oPiani = component.getObjects(400);
                csiObject[] oCanali = component.getObjects(586);
                csiObject[] oCondotti = component.getObjects(585);
                if (oCanali == null || oCondotti == null)
                {
                    component.addError("Non sono presenti canali e/o condotti -> impossibile calcolare l'impianto");
                    return component.messages;
                }

                if (oCanali.Length < oGeneratori.Length)
                {
                    component.addError("Ci deve essere almeno un canale per ogni generatore -> impossibile calcolare l'impianto");
                    return component.messages;
                }

                ImpiantoSmaltimentoFumi check = new ImpiantoSmaltimentoFumi();
                // Collective working is forced on here whatever FunzionamentoCamino says.
                ImpiantoSmaltimentoFumi.Funzionamento = 1;
                // Two chimney tops at TeMax: ComF ends the flue column and ComA feeds the air
                // column.
                ImpiantoSmaltimentoFumi.Comignolo comignoloFumi = new ImpiantoSmaltimentoFumi.Comignolo("ComF", TeMax);
                check.addComignolo(comignoloFumi);
                ImpiantoSmaltimentoFumi.Comignolo comignoloAria = new ImpiantoSmaltimentoFumi.Comignolo("ComA", TeMax);
                check.addComignolo(comignoloAria);

                // All floor sections are named after the first conduit.
                condottoImpianto = (csiCondottoImpiantoFumi)oCondotti[0];

                //Tratti del condotto fumi, uno per piano
                for (int pos = 1; pos <= oPiani.Length + 1; pos++)
                {
                    // The flue column has one section per floor plus a top section. A floor
                    // section uses the floor height as both length and height; the extra top one
                    // has length 1 and height 0. With 3 floors this gives sections f1 to f4, and
                    // f4 ends at ComF.
                    double l = 1;
                    double h = 0;
                    if (pos <= oPiani.Length)
                    {
                        csiPiano piano = (csiPiano)oPiani[pos - 1];
                        l = piano.h;
                        h = l;
                    }
                    // getLastTratto runs before addTratto, so it returns the previous flue section
                    // (null for the first one), which becomes this section's origin. The previous
                    // section's Destinazione is then pointed at this one, giving a chain from
                    // bottom to top.
                    ImpiantoSmaltimentoFumi.Tratto tratto = new ImpiantoSmaltimentoFumi.Tratto(condottoImpianto.Nome + "f" + pos.ToString(), ImpiantoSmaltimentoFumi.tElemento.condotto_fumi, check.getLastTratto(ImpiantoSmaltimentoFumi.tElemento.condotto_fumi), null, l, h, condottoImpianto.getLinkName(), pos.ToString());
                    tratto.setFormaCircolare(condottoImpianto.diametro_interno, condottoImpianto.getTipologia().getParameter("iso-spess"));
                    // K is divided by 1000, matching the multiplication by 1000 used when
                    // roughness is printed in millimetres.
                    tratto.rugosità = condottoImpianto.K / 1000.0;
                    tratto.kconcV = condottoImpianto.kconcV;
                    if (pos > 1) check.getLastTratto(ImpiantoSmaltimentoFumi.tElemento.condotto_fumi).Destinazione = tratto;
                    if (pos == (oPiani.Length + 1)) tratto.Destinazione = comignoloFumi;
                    check.addTratto(tratto);
                }
                //Tratti del condotto aria, uno per piano
                for (int pos = 1; pos <= oPiani.Length + 1; pos++)
                {
                    // The air column mirrors the flue column with the links reversed. Each new
                    // section's destination is the previous one, the previous one's Origine is set
                    // to the new one, and the top section takes ComA as its origin, so the chain
                    // runs from the top down to the lowest floor.
                    double l = 1;
                    double h = 0;
                    if (pos <= oPiani.Length)
                    {
                        csiPiano piano = (csiPiano)oPiani[pos - 1];
                        l = piano.h;
                        h = l;
                    }
                    ImpiantoSmaltimentoFumi.Tratto tratto = new ImpiantoSmaltimentoFumi.Tratto(condottoImpianto.Nome + "a" + pos.ToString(), ImpiantoSmaltimentoFumi.tElemento.condotto_aria, null, check.getLastTratto(ImpiantoSmaltimentoFumi.tElemento.condotto_aria), l, h, condottoImpianto.getLinkName(), pos.ToString());
                    tratto.setFormaCircolare(condottoImpianto.diametro_interno, condottoImpianto.getTipologia().getParameter("iso-spess"));
                    tratto.rugosità = condottoImpianto.K / 1000.0;
                    tratto.kconcV = condottoImpianto.kconcV;
                    if (pos > 1) check.getLastTratto(ImpiantoSmaltimentoFumi.tElemento.condotto_aria).Origine = tratto;
                    if (pos == (oPiani.Length + 1)) tratto.Origine = comignoloAria;
                    check.addTratto(tratto);
                }

                //Aggiungi i generatori
                for (int i = 1; i <= oGeneratori.Length; i++)
                {
                    csiGeneratoreCalore gen = (csiGeneratoreCalore)oGeneratori[i - 1];
                    // Generators are matched to floors by name. A generator without a floor is
                    // skipped with a warning, and that warning alone keeps Calcolato false at the
                    // end.
                    csiPiano piano = (csiPiano)component.getObject(400, "Nome", gen.getNomePiano());
                    if (piano == null)
                    {
                        component.addWarning("Il generatore non ha un piano di riferimento!");
                        continue;
                    }

                    //Cerca il canale collegato a questo generatore
                    csiCanaleImpiantoFumi canale = (csiCanaleImpiantoFumi)component.getObject(586, "Origine", gen.getLinkName());
                    if (canale == null)
                    {
                        component.addError("Impossibile trovare il canale collegato al generatore <" + gen.Nome + "> -> impossibile calcolare l'impianto");
                        return component.messages;
                    }

                    //Cerca il condotto collegato a questo canale
                    condottoImpianto = (csiCondottoImpiantoFumi)component.getElementByLinkName(585, canale.Recapito);
                    if (condottoImpianto == null)
                    {
                        component.addError("Impossibile trovare il condotto collegato al canale <" + canale.Nome + "> -> impossibile calcolare l'impianto");
                        return component.messages;
                    }

                    //Crea generatore
                    double co2 = 6.0;
                    double pw = gen.Qfmax;
                    double fb = 100;
                    double resAria = 4.0;
                    ImpiantoSmaltimentoFumi.Generatore generatore = new ImpiantoSmaltimentoFumi.Generatore(gen.Nome, ImpiantoSmaltimentoFumi.tGeneratore.generatore, gen.Qfmax, co2, gen.Twmax, pw, resAria, fb, gen.getLinkName());
                    check.addGeneratore(generatore);

                    //Aggiungi il tratto di fumi del generatore
                    string objName1 = condottoImpianto.Nome + "f" + ((piano.index) + 1).ToString();
                    ImpiantoSmaltimentoFumi.Elemento parent1 = check.findTratto(ImpiantoSmaltimentoFumi.tElemento.condotto_fumi, objName1);
                    if (parent1 != null)
                    {
                        ImpiantoSmaltimentoFumi.Tratto tratto1 = new ImpiantoSmaltimentoFumi.Tratto(canale.Nome, ImpiantoSmaltimentoFumi.tElemento.canale_fumi, generatore, parent1, canale.lunghezza_calc, canale.DH, canale.getLinkName(), "");
                        tratto1.setFormaCircolare(canale.diametro_interno, canale.getTipologia().getParameter("iso-spess"));
                        tratto1.rugosità = canale.K / 1000.0;
                        tratto1.kconcV = canale.kconcV;
                        check.addTratto(tratto1);
                    }

                    //Aggiungi il tratto di aria comburente del generatore
                    string objName2 = condottoImpianto.Nome + "a" + ((piano.index) + 1).ToString();
                    ImpiantoSmaltimentoFumi.Elemento parent2 = check.findTratto(ImpiantoSmaltimentoFumi.tElemento.condotto_aria, objName2);
                    if (parent2 != null)
                    {
                        // The air channel runs from the air-column section of the same floor into
                        // the generator, and uses DH divided by 100 as its height.
                        ImpiantoSmaltimentoFumi.Tratto tratto2 = new ImpiantoSmaltimentoFumi.Tratto(canale.Nome, ImpiantoSmaltimentoFumi.tElemento.canale_aria, parent2, generatore, canale.lunghezza_calc, canale.DH / 100.0, canale.getLinkName(), "");
                        tratto2.setFormaCircolare(canale.diametro_interno, canale.getTipologia().getParameter("iso-spess"));
                        tratto2.rugosità = canale.K / 1000.0;
                        tratto2.kconcV = canale.kconcV;
                        check.addTratto(tratto2);
                    }
                }

                // The four conditions use the first generator's power and temperature values for
                // the whole collective system.
                generatoreCalore = (csiGeneratoreCalore)oGeneratori[0];
                check.addCondizione("A", "CASO A - Max potenza con temperatura esterna massima", TeMax, generatoreCalore.Qfmax, generatoreCalore.Twmax);
                check.addCondizione("B", "CASO B - Mmin potenza con temperatura esterna massima", TeMax, generatoreCalore.Qfmin, generatoreCalore.Twmin);
                check.addCondizione("C", "CASO C - Max potenza con temperatura esterna minima", TeMin, generatoreCalore.Qfmax, generatoreCalore.Twmax);
                check.addCondizione("D", "CASO D - Mmin potenza con temperatura esterna minima", TeMin, generatoreCalore.Qfmin, generatoreCalore.Twmin);

                Log.init(component.getTempPath() + component.getActiveFileName(2) + "_rete.dat", true);
                Log.start();
                //Esegue i calcoli di ogni elemento
                check.calculateCanneCollettive();

                Log.stop();
                Log.save();

                // Condition objects are not recreated on this path. Results are matched by
                // position to the type 245 objects that already exist, and each record's variable
                // name comes from the section's getVar.
                component.clearData(244);
                for (int i = 1; i <= component.getDataCount(245); i++)
                {
                    csiObject oCond = component.getObject(245, i);
                    oCond.setVar("Verifica", check.condizioni[i - 1].verifica);

                    for (int x = 0; x < check.tratti.Count; x++)
                    {
                        if (check.tratti[x].tipo == ImpiantoSmaltimentoFumi.tElemento.canale_fumi || check.tratti[x].tipo == ImpiantoSmaltimentoFumi.tElemento.condotto_fumi)
                        {
                            csiConditionRec.add(component, oCond.getVarS("Nome"), check.tratti[x].link, check.tratti[x].getVar("V_fumi"), check.tratti[x].Vel[i - 1].ToString("0.###"));
                            csiConditionRec.add(component, oCond.getVarS("Nome"), check.tratti[x].link, check.tratti[x].getVar("Ti_fumi"), check.tratti[x].Ti[i - 1].ToString("0.###"));
                            csiConditionRec.add(component, oCond.getVarS("Nome"), check.tratti[x].link, check.tratti[x].getVar("T_fumi"), check.tratti[x].Tmedia[i - 1].ToString("0.###"));
                            csiConditionRec.add(component, oCond.getVarS("Nome"), check.tratti[x].link, check.tratti[x].getVar("Tu_fumi"), check.tratti[x].Tu[i - 1].ToString("0.###"));
                            csiConditionRec.add(component, oCond.getVarS("Nome"), check.tratti[x].link, check.tratti[x].getVar("Tiob_fumi"), check.tratti[x].Tiob[i - 1].ToString("0.###"));
                        }
                        else
                        {
                            csiConditionRec.add(component, oCond.getVarS("Nome"), check.tratti[x].link, check.tratti[x].getVar("V_aria"), check.tratti[x].Vel[i - 1].ToString("0.###"));
                            csiConditionRec.add(component, oCond.getVarS("Nome"), check.tratti[x].link, check.tratti[x].getVar("Ti_aria"), check.tratti[x].Ti[i - 1].ToString("0.###"));
                            csiConditionRec.add(component, oCond.getVarS("Nome"), check.tratti[x].link, check.tratti[x].getVar("T_aria"), check.tratti[x].Tmedia[i - 1].ToString("0.###"));
                            csiConditionRec.add(component, oCond.getVarS("Nome"), check.tratti[x].link, check.tratti[x].getVar("Tu_aria"), check.tratti[x].Tu[i - 1].ToString("0.###"));
                        }
                    }
                }

                int posLabel = 50;
                int posValue = 14;
                string res = "#RISULTATI CASO ".PadRight(posLabel) + "|";
                // The header shows the condition numbers 1 to n instead of their names.
                for (int i = 1; i <= check.condizioni.Count; i++) res = res + i.ToString().PadLeft(posValue) + "|";
                component.addMessage(res);
                res = "Temperatura generatore[°C] ".PadRight(posLabel) + "|";
                for (int i = 0; i < check.condizioni.Count; i++) res = res + check.condizioni[i].Tfumi.ToString("0.####").PadLeft(posValue) + "|";
                component.addMessage(res);
                res = "Potenza al focolare[kW] ".PadRight(posLabel) + "|";
                for (int i = 0; i < check.condizioni.Count; i++) res = res + check.condizioni[i].qfoc.ToString("0.####").PadLeft(posValue) + "|";
                component.addMessage(res);
                component.addMessage("");

                //Visualizza i dettagli
                for (int pos = 0; pos < check.tratti.Count; pos++)
                {
                    component.addMessage("TRATTI: " + check.tratti[pos].Nome + " tipo: " + check.tratti[pos].tipo.ToString());
                    // Each section block lists its endpoints, shape (circular diameter, or
                    // rectangular base and height, in millimetres), insulation, optional second
                    // shape, roughness, kconcV, length and height, then one column per condition.
                    component.addMessage("Da: " + check.tratti[pos].getNomeOrigine() + " a: " + check.tratti[pos].getNomeDestinazione());
                    if (check.tratti[pos].forma.forma == ImpiantoSmaltimentoFumi.tForma.circolare)
                        component.addMessage("Forma: circolare => diametro interno[mm]: " + (check.tratti[pos].forma.dimensione1 * 1000).ToString());
                    else if (check.tratti[pos].forma.forma == ImpiantoSmaltimentoFumi.tForma.rettangolare)
                        component.addMessage("Forma: rettangolare => base[mm]: " + (check.tratti[pos].forma.dimensione1 * 1000).ToString() + " altezza[mm]: " + (check.tratti[pos].forma.dimensione2 * 1000).ToString());
                    component.addMessage("Spessore isolamento [mm]: " + (check.tratti[pos].forma.iso_spess * 1000.0).ToString());
                    if (check.tratti[pos].forma2 != null)
                    {
                        if (check.tratti[pos].forma2.forma == ImpiantoSmaltimentoFumi.tForma.circolare)
                            component.addMessage("Forma: circolare => diametro[mm]: " + (check.tratti[pos].forma2.dimensione1 * 1000).ToString());
                        else if (check.tratti[pos].forma2.forma == ImpiantoSmaltimentoFumi.tForma.rettangolare)
                            component.addMessage("Forma: rettangolare => base[mm]: " + (check.tratti[pos].forma2.dimensione1 * 1000).ToString() + " altezza[mm]: " + (check.tratti[pos].forma2.dimensione2 * 1000).ToString());
                    }
                    component.addMessage("Rugosità [mm]: " + (check.tratti[pos].rugosità * 1000.0).ToString());
                    component.addMessage("Accidentalità [mm]: " + check.tratti[pos].kconcV.ToString());
                    component.addMessage("Lunghezza [m]: " + check.tratti[pos].lunghezza.ToString());
                    component.addMessage("Dislivello [m]: " + check.tratti[pos].h.ToString());

                    res = "Portata massica M[kg/s] ".PadRight(posLabel) + "|";
                    for (int i = 0; i < check.condizioni.Count; i++) res = res + (check.tratti[pos].M[i]).ToString("0.####").PadLeft(posValue) + "|";
                    component.addMessage(res);
                    res = "Velocità media V[m/s] ".PadRight(posLabel) + "|";
                    for (int i = 0; i < check.condizioni.Count; i++) res = res + (check.tratti[pos].Vel[i]).ToString("0.####").PadLeft(posValue) + "|";
                    component.addMessage(res);
                    res = "Numero di Reynolds Re[-] ".PadRight(posLabel) + "|";
                    for (int i = 0; i < check.condizioni.Count; i++) res = res + (check.tratti[pos].Reynolds[i]).ToString("0").PadLeft(posValue) + "|";
                    component.addMessage(res);
                    res = "Fattore di raffreddamento fr[-] ".PadRight(posLabel) + "|";
                    for (int i = 0; i < check.condizioni.Count; i++) res = res + (check.tratti[pos].fr[i]).ToString("0.####").PadLeft(posValue) + "|";
                    component.addMessage(res);
                    res = "Temperatura ingresso [°C] ".PadRight(posLabel) + "|";
                    for (int i = 0; i < check.condizioni.Count; i++) res = res + (check.tratti[pos].Ti[i]).ToString("0.####").PadLeft(posValue) + "|";
                    component.addMessage(res);
                    res = "Temperatura media [°C] ".PadRight(posLabel) + "|";
                    for (int i = 0; i < check.condizioni.Count; i++) res = res + (check.tratti[pos].Tmedia[i]).ToString("0.####").PadLeft(posValue) + "|";
                    component.addMessage(res);
                    res = "Temperatura uscita [°C] ".PadRight(posLabel) + "|";
                    for (int i = 0; i < check.condizioni.Count; i++) res = res + (check.tratti[pos].Tu[i]).ToString("0.####").PadLeft(posValue) + "|";
                    component.addMessage(res);
                    if (check.tratti[pos].tipo == ImpiantoSmaltimentoFumi.tElemento.condotto_fumi)
                    {
                        res = "Temperatura parete interna [°C] ".PadRight(posLabel) + "|";
                        for (int i = 0; i < check.condizioni.Count; i++) res = res + (check.tratti[pos].Tiob[i]).ToString("0.####").PadLeft(posValue) + "|";
                        component.addMessage(res);
                    }
                    res = "Tiraggio Pz[Pa] ".PadRight(posLabel) + "|";
                    for (int i = 0; i < check.condizioni.Count; i++) res = res + (check.tratti[pos].pz[i]).ToString("0.####").PadLeft(posValue) + "|";
                    component.addMessage(res);
                    component.addMessage("");
                }
            }

            // Progress is completed even when warnings or errors were recorded.
            component.executeProcess = 100;
            component.executeProcessLabel = "";

            // The counts are taken before the summary line is added, so that line does not count
            // itself. Calcolato becomes true only when both counts are zero; for example, one
            // skipped generator gives WARNING(1) ERROR(0) and leaves the plant uncalculated.
            int warn = component.getCountMessages(csiObjectMsgLink.Tipo.warning);
            int err = component.getCountMessages(csiObjectMsgLink.Tipo.error);
            if (warn > 0 || err > 0)
            {
                component.addWarning("WARNING(" + warn.ToString() + ") ERROR(" + err.ToString() + "): sono presenti warning/errori");
            }
            else
            {
                component.addWarning("Verifica eseguita");
                Calcolato = true;
            }

            return component.messages;
        }

        //Stampa il documento richiesto
        public override string printDocument(int index, string title, int mode)
        {
            // Only index 1 starts a print job: it runs printRelazioneCalcolo through PrintProcess
            // with the template object.Template.1.docx from the model folder. Any other index does
            // nothing, and an empty string is returned in every case.
            csiActionCommand action = new csiActionCommand(component, this);

            string path = component.getOutputPath();

            string template = path + component.getModelExt().Substring(1) + @"\object.Template." + index.ToString() + ".docx";
            switch (index)
            {
                case 1: action.PrintProcess(title, printRelazioneCalcolo, template, mode); break;
            }

            return "";
        }
        public string printRelazioneCalcolo(string template, int mode)
        {
            // The report always describes the first plant object (type 822, index 1). If that
            // plant is not calculated the user must confirm, and answering no returns an empty
            // path.
            csiImpiantoSmaltimentoFumi impianto = (csiImpiantoSmaltimentoFumi)component.getObject(822, 1);
            if (!impianto.Calcolato) {
                if (!csiActionCommand.ShowQueryYesNo(component, this, "Impianto non calcolato. Proseguire?")) return "";
            }

            // Tipologia usage is refreshed before the document is filled, on the separate
            // tipologie component too when one is present.
            component.UpdateUtilizzoTipologie();
            if (component.cmpTipologie != null) component.cmpTipologie.UpdateUtilizzoTipologie();

            // The per-condition documents are written before the main document, so they exist when
            // ExecuteAction (action 173, "calcCond") appends them.
            printCondCalcolo();
            // Template variant "a" is used when TipoProgetto contains "singolo", and "b"
            // otherwise.
            if (impianto.TipoProgetto.Contains("singolo")) template = ExtPath.AppendTo(template, "a");
            else template = ExtPath.AppendTo(template, "b");

            csiPrintDocument print = new csiPrintDocument(component, impianto.objectName(), 1);

            // A template that cannot be opened gives an empty path.
            if (!print.open(template)) return "";
            else
            {
                // mode 0 uses the configured view format (pdf if none is set); any other mode uses
                // the edit format (docx if none is set).
                if (mode == 0) print.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
                else print.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

                //Percorso del file nella directory attiva
                string outputPath = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione di calcolo." + print.formatExt;

                // The steps run in order: make the first generator and first fireplace current,
                // resolve conditional blocks, expand blocks, expand tables, convert text, then
                // close. setProcess reports 30, 60, 80 and 100 along the way.
                print.setCurrent("GeneratoreCalore", 1);
                print.setCurrent("Caminetto", 1);
                print.testConditionalBlocks(2);
                print.setProcess(30);
                print.expandBlocks();
                print.setProcess(60);
                print.expandTables(true);
                print.setProcess(80);
                print.convertText(); 
                print.setProcess(100);
                print.close();
                // The finished file is copied to the active folder as <name>.Relazione di
                // calcolo.<ext>, and the temporary output is deleted. If either step throws, the
                // temporary output path is returned instead.
                try
                {
                    System.IO.File.Copy(print.getOutput(), outputPath, true);
                    System.IO.File.Delete(print.getOutput());
                }
                catch
                {
                    return print.getOutput();
                }
                return outputPath;
            }
        }
        public void printCondCalcolo()
        {
            // For each condition object, makes that condition current on the first plant, fills
            // calc.template.cond.docx and copies the result to calc.cond{i}.docx in the model
            // folder, replacing any older file.
            csiImpiantoSmaltimentoFumi impCalc = (csiImpiantoSmaltimentoFumi)component.getObject(822, 1);

            csiObject[] oCond = component.getObjects(245);
            if (oCond != null)
            {
                string template = component.getOutputPath() + component.getModelExt().Substring(1) + @"\calc.template.cond.docx";
                for (int i = 1; i <= oCond.Length; i++)
                {
                    impCalc.CondizioneCorrente = oCond[i - 1].getVarS("Nome");
                    // Assigning CondizioneCorrente already calls getResult, so each condition's
                    // results are loaded before the template is expanded.
                    impCalc.getResult(impCalc.CondizioneCorrente);

                    csiPrintDocument print = new csiPrintDocument(component, oCond[i - 1].objectName(), oCond[i - 1].index);
                    print.setFormatExt("docx");
                    print.open(template);
                    print.expandTables(true);
                    print.convertText();
                    print.close();

                    System.IO.File.Copy(print.getOutput(), component.getOutputPath() + component.getModelExt().Substring(1) + @"\calc.cond" + i.ToString() + ".docx", true);
                }
                // Makes the first condition current again once the loop ends.
                impCalc.CondizioneCorrente = oCond[0].getVarS("Nome");
                //aggiorna il risultato esportabile relativo a tutte le condizioni di funzionamento
                impCalc.getResult(impCalc.CondizioneCorrente);

            }
        }

        //Proprietà
        [DisplayName("Tipo di progetto"), Description("Tipo di progetto"), Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string TipoProgetto
        {
            // Defaults to the first project type in the list. The value decides between the single
            // and collective paths in calculate, and feeds the combination test in check.
            get { return getCheckString("TipoProgetto", ImpiantoSmaltimentoFumi._ListofTipoProgetto[0]); }
            set { setVar("TipoProgetto", value); }
        }
        [DisplayName("Funzionamento camino"), Description("Funzionamento del camino"), Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string FunzionamentoCamino
        {
            // Defaults to the first chimney mode. On the single path only the second mode turns
            // collettivo on.
            get { return getCheckString("FunzionamentoCamino", ImpiantoSmaltimentoFumi._ListofTipoFunzionamentoCamino[0]); }
            set { setVar("FunzionamentoCamino", value); }
        }
        [Description("Altitudine s.l.m.m. del sito sul quale è progettato l'impianto"), Category("A) Generale")]
        public double Altitudine
        {
            // Given to the solver as ambiente.QUOTA and printed in the single-path report.
            get { return getVarD("Altitudine"); }
            set { setVar("Altitudine", value); }
        }
        [SdM(uSdM.gradoc, uSdM.gradoc), DisplayName("Temperatura esterna massima"), Description("Temperatura esterna massima"), Category("A) Generale")]
        public double TeMax
        {
            // TeMax sets conditions A and B and the temperature of every chimney top; TeMin sets
            // conditions C and D.
            get { return getVarD("TeMax"); }
            set { setVar("TeMax", value); }
        }
        [SdM(uSdM.gradoc, uSdM.gradoc), DisplayName("Temperatura esterna minima"), Description("Temperatura esterna minima"), Category("A) Generale")]
        public double TeMin
        {
            get { return getVarD("TeMin"); }
            set { setVar("TeMin", value); }
        }
        [DisplayName("Condizione corrente"), Description("Condizione corrente"), Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        [Browsable(false)]
        public string CondizioneCorrente
        {
            // The default is the first name in _ListofCondizioni, or an empty string while that
            // list is null.
            get
            {
                string def = "";
                if (_ListofCondizioni != null) def = _ListofCondizioni[0];
                return getCheckString("CondizioneCorrente", def);
            }
            set
            {
                // Storing a value also loads that condition's results through getResult, except
                // for "(non assegnato)". A null value throws at Equals.
                setVar("CondizioneCorrente", value);
                if (!value.Equals("(non assegnato)")) getResult(value);
            }
        }
        [Browsable(false)]
        public int Caminetto
        {
            // Each read passes the current number of type 587 objects to setVarI and returns what
            // it gives back.
            get { return setVarI("Caminetto", component.getDataCount(587)); }
        }

        //Ottiene la lista delle stringhe selezionabili
        public class objStringConverter : StringConverter
        {

            /// <summary>
            /// Together with GetStandardValuesExclusive, this makes the property grid show a
            /// drop-down that accepts only the listed values.
            /// </summary>
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                // The list is chosen by the property's name, and any other property gets null.
                // CondizioneCorrente shows _ListofCondizioni, which stays null until init has run.
                if (context.PropertyDescriptor.Name.Equals("TipoProgetto" )) return new TypeConverter.StandardValuesCollection(ImpiantoSmaltimentoFumi._ListofTipoProgetto);
                if (context.PropertyDescriptor.Name.Equals("FunzionamentoCamino" )) return new TypeConverter.StandardValuesCollection(ImpiantoSmaltimentoFumi._ListofTipoFunzionamentoCamino);
                if (context.PropertyDescriptor.Name.Equals("CondizioneCorrente" )) return new TypeConverter.StandardValuesCollection(_ListofCondizioni);

                return null;
            }
        }


    }

}
