/*
 * Models a building's heating system and drives all of its calculations: wizard setup, element
 * checks, assigning heat loads to rooms, sizing radiators, building and solving a hydraulic
 * network, writing results back, printing reports and drawing the solved network. The main
 * calculation runs in a fixed order: initResult clears old results, makeSchema builds one TermNet
 * per generator from collectors, branches, risers and fittings, calculateSchema solves each net,
 * and updateModel copies flows, head losses and emitted power back onto the elements. Settings are
 * stored through getVar/setVar and shown as property-grid properties, and messages and progress
 * are reported through the shared component.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using static selbeZa.csiCanale;
using static selbeZa.csiComponent;
using static selbeZa.csiForm;
using TrattoF = selbeZa.csiRappresentazioneMultiLinea.TrattoF;

namespace selbeZa
{
    /// <summary>
    /// Thermal-plant object attached to a csiComponent. All of its settings and counters live in
    /// the object's variable store rather than in fields, so the properties below are thin
    /// getVar/setVar wrappers that the property grid reads and writes.
    /// </summary>
    public class csiImpiantoTermico : csiImpianto
    {
        /// <summary>
        /// Category labels passed to the Category attributes of the properties further down, so
        /// related settings appear together in the property grid.
        /// </summary>
        const string catRiscaldamento = "B) Riscaldamento";
        const string catACS = "C) ACS";
        const string catElementi = "E) Elementi";
        const string catStatistiche = "S) Statistiche";

        /// <summary>
        /// Static option lists for choice-type settings. Each array's first entry is the value a
        /// getter can fall back to, as ZonaTermica does with _ListofZonaTermica[0].
        /// </summary>
        public static string[] _ListofTipoImpianto = { "Autonomo", "Centralizzato" };
        public static string[] _ListofCondIsolamentoDistr = { "Discrete (1977-1993)" };
        public static string[] _ListofTempDistr = { "70/55°C (radiatori)" };
        public static string[] _ListofTipoRegolazione = { "Solo climatica" };
        public static string[] _ListofCarattRegolazione = { "Compensazione con sonda esterna" };
        public static string[] _ListofTipoTerminali = { "Sistemi a bassa inerzia termica (radiatori)" };
        public static string[] _ListofTipoHLocali = { "Minore di 4 metri" };
        public static string[] _ListofCaricoTermico = { "Maggiore di 10 W/mc" };
        public static string[] _ListofTipoTerminale = { "Radiatori su parete esterna non isolata" };
        /// <summary>
        /// These three lists are the only ones handed to objStringConverter, which picks one by the
        /// property's name to fill a fixed dropdown.
        /// </summary>
        public static string[] _ListofCalcoloPerditeLocalizzate = { "Coefficienti", "Perdite" };
        public static string[] _ListofCalcoloCollettori = { "Diametri assegnati", "Perdita assegnata" };
        public static string[] _ListofZonaTermica = { "A", "B", "C", "D", "E", "F" };

        /// <summary>
        /// Builds the object without calling init, so a maxElemCaloriferi of 0 is not replaced by
        /// the default; use it when stored values are loaded afterwards.
        /// </summary>
        public csiImpiantoTermico(csiComponent component) : base(component)
        {
        }

        /// <summary>
        /// Calls init, so a new plant always starts with maxElemCaloriferi set to 24 unless a
        /// non-zero value is already present.
        /// </summary>
        public csiImpiantoTermico(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Same as the indexed constructor, but init runs only when bInit is true, letting callers
        /// skip the defaults.
        /// </summary>
        public csiImpiantoTermico(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
            {
                init();
            }
        }

        /// <summary>
        /// The base init runs first; after it, a maxElemCaloriferi of 0 is taken as unset and
        /// becomes 24. That value caps the loop in dimensionaCalorifero.
        /// </summary>
        public override void init()
        {
            base.init();
            if (maxElemCaloriferi == 0) maxElemCaloriferi = 24;
        }

        /// <summary>
        /// Starts the wizard as an autonomous plant with no heating risers; the other wizard fields
        /// keep whatever csiWizardDataImpianto sets for them.
        /// </summary>
        public override object getWizardData()
        {
            return new csiWizardDataImpianto(component)
            {
                bCentralizzato = false,
                NumMontantiTermico = 0
            };
        }

        /// <summary>
        /// Applies the wizard answers, and it is destructive: every floor, room, riser, boiler,
        /// generator, branch, radiator, radiant panel and storage object is deleted before floors
        /// are recreated.
        /// </summary>
        public override void setWizardData(object data)
        {
            csiWizardDataImpianto t = (csiWizardDataImpianto)data;
            // Wizard mode 0 selects the "Schema" layout and any other value selects "Modello".
            // That choice later decides whether risers are created here and which point mode
            // makeSchema uses.
            if (t.mode == 0)
                setVar("Modalita", "Schema");
            else
                setVar("Modalita", "Modello");
            centralizzato = t.bCentralizzato;
            //cancello tutti gli oggetti esistenti
            component.clearData(csiPiano.csiObjectType);
            // Collectors and fittings are not in this list of cleared types, so any that exist
            // survive the wizard.
            component.clearData(csiVano.csiObjectType);
            component.clearData(csiColonnaMontanteTermico.csiObjectType);
            component.clearData(csiCaldaiaTermica.csiObjectType);
            component.clearData(csiGeneratoreTermico.csiObjectType);
            component.clearData(csiDiramazioneTermico.csiObjectType);
            component.clearData(csiCalorifero.csiObjectType);
            component.clearData(csiPannelloRadiante.csiObjectType);
            component.clearData(csiAccumuloTermico.csiObjectType);
            for (int i = 1; i <= t.NumPiani; i++)
            {
                // Floors are named by their position. With NumPiani = 3 the loop creates
                // "PianoTerra", "Piano1" and "Piano2", because the first floor's name "Piano0" is
                // replaced. With NumPiani = 0 no floor is created.
                string sNome = "Piano" + (i - 1).ToString();
                if (i == 1) sNome = "PianoTerra";
                csiPiano.add(component, sNome);
            }
            // Risers are added only in "Schema" mode, each one through addToSchema with an empty
            // name. In "Modello" mode NumMontantiTermico is ignored.
            if (Modalita.Equals("Schema"))
            {
                for (int i = 1; i <= t.NumMontantiTermico; i++)
                {
                    csiColonnaMontanteTermico.addToSchema(component, "");
                }
            }
        }

        public override string objectName()
        {
            return "ImpiantoTermico";
        }

        public override string objectListName()
        {
            return "ImpiantiTermici";
        }

        public override int csiType()
        {
            return csiObject.csiObjecttypes.csiImpiantoTermico;
        }

        public override int getIcon(int mode)
        {
            return 1089;
        }

        /// <summary>
        /// Never returns null. If the base class has no command table, an empty one is returned, so
        /// getCommandKey and ExecuteAction can always use the result.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            if (Equals(commands, null))
            {
                commands = new Dictionary<string, csiActionCommand>();
            }
            return commands;
        }

        /// <summary>
        /// The action number is turned into a command key, and two keys are handled here: each one
        /// hands AssegnaCarichi or DimensionaCaloriferi to a csiActionCommand as its process
        /// method. Every other key goes to the base class.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            if (key.Equals("Assegna carichi"))
            {
                csiActionCommand command = new csiActionCommand(component, sender);
                command.CalculateProcess("Assegna carichi", AssegnaCarichi);
                return true;
            }
            if (key.Equals("Dimensiona caloriferi"))
            {
                csiActionCommand command = new csiActionCommand(component, sender);
                command.CalculateProcess("Dimensiona caloriferi", DimensionaCaloriferi);
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Runs a consistency check on every element of the listed plant types, adds one warning
        /// per element whose verify check fails and one count line per type, then adds a final
        /// summary warning. Progress moves from 10 to 80 during the scan and ends at 100.
        /// </summary>
        public override List<csiObjectMsgLink> check(int mode)
        {
            int[] typeslist = { csiObject.csiObjecttypes.csiCalorifero
                            , csiObject.csiObjecttypes.csiPannelloRadiante
                            , csiObject.csiObjecttypes.csiDiramazioneTermico
                            , csiObject.csiObjecttypes.csiColonnaMontanteTermico
                            , csiObject.csiObjecttypes.csiCollettoreTermico
                            , csiCaldaiaTermica.csiObjectType
                            , csiAccumuloTermico.csiObjectType
                            };
            //analisi di congruenza
            component.executeProcessLabel = "Check elementi";
            // Setting executeProcess and executeProcessLabel is how progress is reported to the
            // UI; clearMessages ensures the returned list contains only this check's results.
            component.executeProcess = 10;
            component.clearMessages();
            int countObjects = 0;
            // The total number of objects is counted before the scan so each step can be shown as
            // a fraction of it. When the total is 0 the scan loop never runs, so the division at
            // the progress update is never reached.
            for (int j = 1; j <= typeslist.Length; j++)
            {
                countObjects = countObjects + component.getDataCount(typeslist[j - 1]);                
            }
            csiDrawMode cadmode = new csiDrawMode();
            int step = 0;
            for (int j = 1; j <= typeslist.Length; j++)
            {
                int n = component.getDataCount(typeslist[j - 1]);
                for (int i = 1; i <= n; i++)
                {
                    // Objects are fetched by type and 1-based index and cast to csiProduct, so
                    // every listed type must derive from csiProduct.
                    csiProduct s = (csiProduct)component.getObject(typeslist[j - 1], i, true);
                    // Disabled elements are neither checked nor counted in step, so the progress
                    // label can stop short of the total.
                    if (!s.Disabilitato)
                    {
                        csiCheck x = s.getCheck(csiObject.checkMode.verify);
                        if (!Equals(x, null))
                        {
                            if (!x.bResult)
                            {
                                component.addWarning("Warning: " + s.getLinkName() + " " + x.status, s.csiType(), s.ID);
                            }
                        }
                        step = step + 1;
                        component.executeProcessLabel = "Check elementi (" + step.ToString() + "/" + countObjects.ToString() + ")";
                        // The scan fills 70% of the bar after the initial 10. For example, with
                        // step 5 of 20 objects the value is 10 + 5/20 × 100 × 0.7 = 27.5, which
                        // Convert.ToInt16 rounds to 28.
                        component.executeProcess = 10 + System.Convert.ToInt16(System.Convert.ToDouble(step) / countObjects * 100.0 * 0.7);

                    }
                }
                // The summary line names the type through objectListName of its first object and
                // is written only when the type has at least one object.
                if (n > 0)
                {
                    component.addMessage(component.getObject(typeslist[j - 1]).objectListName() + " n." + n.ToString());
                }
            }
            // The totals include every warning added during the scan, so any failed element check
            // produces the warning summary that tells the user to fix the elements before
            // calculating.
            int nw = component.getCountMessages(csiObjectMsgLink.Tipo.warning);
            int ne = component.getCountMessages(csiObjectMsgLink.Tipo.error);
            if (nw > 0 || ne > 0)
            {
                component.addWarning("WARNING(" + nw.ToString() + ") ERROR(" + ne.ToString() + "): prima di effettuare il calcolo modificare gli elementi di progetto");
            }
            else
            {
                component.addWarning("Controllo elementi di progetto superato");
            }

            component.executeProcessLabel = "Controllo effettuato";
            component.executeProcess = 100;

            return component.messages;
        }

        /// <summary>
        /// Copies the second element of each statistics array into the read-only statistics
        /// properties QCaloriferi, Qpannelli and LDiramazioni. A null array leaves the previous
        /// stored value in place.
        /// </summary>
        public override void updateStatistiche()
        {
            double[] t = component.getStatisticData2(csiObject.csiObjecttypes.csiCalorifero, "Qcalc");
            if (t != null)
                setVar("QCaloriferi", t[1]);
            t = component.getStatisticData2(csiObject.csiObjecttypes.csiPannelloRadiante, "Qcalc");
            if (t != null)
                setVar("Qpannelli", t[1]);
            t = component.getStatisticData2(csiObject.csiObjecttypes.csiDiramazioneTermico, "lunghezza_calc");
            if (t != null)
                setVar("LDiramazioni", t[1]);
        }

        /// <summary>
        /// Process method for the "Assegna carichi" command. It gives every room a heat load
        /// through assegnaQVani with an empty floor filter (all rooms) and returns the message
        /// list, ending with a summary that depends on the warning and error counts.
        /// </summary>
        public List<csiObjectMsgLink> AssegnaCarichi(int mode)
        {
            component.clearMessages();
            component.addMessage("#ASSEGNAZIONE CARICHI TERMICI AI VANI");
            component.executeProcessLabel = "Assegna carichi ai vani";
            component.executeProcess = 30;
            assegnaQVani("");
            component.executeProcess = 80;
            component.executeProcess = 100;
            component.executeProcessLabel = "";
            int nw = component.getCountMessages(csiObjectMsgLink.Tipo.warning);
            int ne = component.getCountMessages(csiObjectMsgLink.Tipo.error);
            if (nw > 0 || ne > 0)
            {
                component.addWarning("WARNING(" + nw.ToString() + ") ERROR(" + ne.ToString() + "): sono presenti warning/errori");
            }
            else
            {                
                component.addWarning("Assegnazione eseguita");
            }
            return component.messages;
        }

        /// <summary>
        /// Process method for the "Dimensiona caloriferi" command. It relies on rooms already
        /// having Qtermico (from AssegnaCarichi) and radiators already placed in the rooms.
        /// </summary>
        public List<csiObjectMsgLink> DimensionaCaloriferi(int mode)
        {
            component.clearMessages();
            component.addMessage("#DIMENSIONAMENTO CALORIFERI");
            component.executeProcess = 30;
            component.addMessage("I vani devono avere già assegnato il carico termico");
            component.addMessage("I caloriferi devono essere già posizionati in ogni vano");
            // A yes answer splits each room's load evenly among its radiators before sizing. A no
            // answer sizes each radiator from the Qfab it already has.
            if (csiActionCommand.ShowQueryYesNo(component, this, "Riassegno i Q dei caloriferi"))
            {
                component.addMessage("Il carico termico del vano viene distribuito equamente tra i caloriferi ubicati nel vano stesso");
                dimensionaCaloriferiVani("",true);
            }
            else
            {
                component.addMessage("Verranno utilizzati i carichi assegnati ad ogni calorifero");
                dimensionaCaloriferiVani("", false);
            }
            component.executeProcess = 80;
            component.executeProcess = 100;
            component.executeProcessLabel = "";
            int nw = component.getCountMessages(csiObjectMsgLink.Tipo.warning);
            int ne = component.getCountMessages(csiObjectMsgLink.Tipo.error);
            if (nw > 0 || ne > 0)
            {
                component.addWarning("WARNING(" + nw.ToString() + ") ERROR(" + ne.ToString() + "): sono presenti warning/errori");
            }
            else
            {
                component.addWarning("Dimensionamento eseguito");
            }
            return component.messages;
        }

        /// <summary>
        /// Main hydraulic calculation. The four steps must run in this order: results are cleared,
        /// nets are built from the current model, solved, and only then written back. Calcolato is
        /// true only if the whole sequence returns normally.
        /// </summary>
        public override List<csiObjectMsgLink> calculate(int mode)
        {
            // Clearing Calcolato first means an exception in any step leaves the plant marked as
            // not calculated, which printRelazioneCalcolo checks before printing.
            Calcolato = false;
            component.loglevel = 3;
            component.clearMessages();
            component.addMessage("1) INIZIALIZZAZIONE");
            component.executeProcessLabel = "INIZIALIZZAZIONE";
            initResult();
            component.executeProcess = 10;

            component.addMessage("2) CREAZIONE SCHEMA DI CALCOLO");
            component.executeProcessLabel = "CREAZIONE SCHEMA DI CALCOLO";
            // The same list of nets is passed to calculateSchema and then to updateModel, so
            // results are read from the nets that were just solved.
            List<TermNet> listaschemi = makeSchema();
            
            component.executeProcess = 30;
            component.addMessage("3) ELABORAZIONE DELLO SCHEMA");
            component.executeProcessLabel = "ELABORAZIONE DELLO SCHEMA";
            calculateSchema(listaschemi);
            
            component.executeProcess = 60;
            component.addMessage("4) AGGIORNAMENTO DEL MODELLO E VERIFICA ELEMENTI");
            component.executeProcessLabel = "AGGIORNAMENTO DEL MODELLO E VERIFICA ELEMENTI";
            updateModel(listaschemi);

            component.executeProcess = 100;
            component.executeProcessLabel = "";
            int nw = component.getCountMessages(csiObjectMsgLink.Tipo.warning);
            int ne = component.getCountMessages(csiObjectMsgLink.Tipo.error);
            if (nw > 0 || ne > 0)
            {
                component.addWarning("WARNING(" + nw.ToString() + ") ERROR(" + ne.ToString() + "): sono presenti warning/errori");
            }
            else
            {
                component.addWarning("Verifica eseguita");
            }
            Calcolato = true;
            return component.messages;
        }

        /// <summary>
        /// Walks backwards through getImpiantoPrevious from the collector and collects the elements
        /// met before reaching the given generator (matched by link name) or any generator. Neither
        /// the collector nor the generator is included. If no generator is found, the walk ends at
        /// the first null.
        /// </summary>
        public ICsiElementoImpianto[] getElementiFromGeneratoreToCollettore(ICsiElementoImpianto generatore, ICsiElementoImpianto collettore)
        {
            List<ICsiElementoImpianto> l = new List<ICsiElementoImpianto>();
            for (ICsiElementoImpianto i = collettore.getImpiantoPrevious(); i != null; i = i.getImpiantoPrevious())
            {
                if (i != null && i.getLinkName() == generatore.getLinkName())
                    break;
                if (i != null && i.csiType() == csiGeneratoreTermico.csiObjectType)
                    break;
                l.Add(i);
            }
            // The backward walk gathers elements nearest the collector first. Reversing puts them
            // in flow order, generator to collector, which makeSchema needs to chain supply pipes
            // from node ID0 outwards.
            l.Reverse();
            return l.ToArray();
        }

        /// <summary>
        /// Return-side counterpart. It walks getImpiantoNext from the collector and stops at the
        /// given generator or any generator, already in flow order from collector back towards the
        /// generator, so no reversal is needed.
        /// </summary>
        public ICsiElementoImpianto[] getElementiFromCollettoreToGeneratore(ICsiElementoImpianto collettore, ICsiElementoImpianto generatore)
        {
            List<ICsiElementoImpianto> l = new List<ICsiElementoImpianto>();
            for (ICsiElementoImpianto i = collettore.getImpiantoNext(); !Equals(i, null); i = i.getImpiantoNext())
            {
                if (i != null && i.getLinkName() == generatore.getLinkName())
                    break;
                if (i != null && i.csiType() == csiGeneratoreTermico.csiObjectType)
                    break;
                l.Add(i);
            }
            return l.ToArray();
        }

        /// <summary>
        /// Resets calculation results on every element type the hydraulic calculation writes to:
        /// generators, branches, risers, collectors, fittings, radiators and radiant panels.
        /// </summary>
        public override void initResult()
        {
            component.initResult(component.getObjects(csiGeneratoreTermico.csiObjectType));
            component.initResult(component.getObjects(csiDiramazioneTermico.csiObjectType));
            component.initResult(component.getObjects(csiColonnaMontanteTermico.csiObjectType));
            component.initResult(component.getObjects(csiCollettoreTermico.csiObjectType));
            component.initResult(component.getObjects(csiRaccordoTermico.csiObjectType));
            component.initResult(component.getObjects(csiCalorifero.csiObjectType));
            component.initResult(component.getObjects(csiPannelloRadiante.csiObjectType));
        }

        //calcolo della portata dei terminali (per calcolo schema)
        private double getGTerminale(csiObject terminale, double DT)
        {
            // Returns the flow in l/h that a terminal needs to deliver its Qfab at a temperature
            // drop DT. For a radiator with Qfab = 1163 and DT = 10, G = 1163 / 1.163 / 10 = 100
            // l/h. Any other object type returns 0.
            double resultGt = 0;
            //G = Qfab/1.163/DT W/°C/(kcal/l) = l/h
            if (terminale.csiType() == csiCalorifero.csiObjectType)
            {
                resultGt = (terminale as csiCalorifero).getVarD("Qfab") / 1.163 / DT;                
            }
            if (terminale.csiType() == csiPannelloRadiante.csiObjectType)
            {
                // Radiant panels get a 10% flow allowance. For Qfab = 1163 and DT = 10 this gives
                // 110 l/h instead of 100.
                resultGt = (terminale as csiPannelloRadiante).getVarD("Qfab") * 1.1 / 1.163 / DT;
            }
            return resultGt;
        }

        //calcolo della potenza emessa dai terminali (per calcolo impianto)
        //G= portata l/h
        private double getQeTerminale(csiObject terminale, double G)
        {
            // Inverse of getGTerminale with a fixed temperature drop per terminal type instead of
            // the collector's DT. A radiator with G = 100 l/h gives 100 × 1.163 × 10 = 1163. Any
            // other type returns 0.
            double Qe = 0;
            //Qe = G (l/h) * 1.163 (kcal/l/°C)* DT
            if (terminale.csiType() == csiCalorifero.csiObjectType)
            {
                
                double DTterminale = 10;
                Qe = G * 1.163 * DTterminale;
            }
            if (terminale.csiType() == csiPannelloRadiante.csiObjectType)
            {
                double DTterminale = 5;
                // Panels use a drop of 5 and a 0.9 factor, so G = 100 l/h gives 100 × 1.163 × 5 ×
                // 0.9 ≈ 523.
                Qe = G * 1.163 * DTterminale*0.9;
            }
            return Qe;
        }

        //aggiorno i collettori dimensionati con l'indicazione del generatore
        public void updateGeneratoreCollettori()
        {
            //recupero tutti i collettori
            csiObject[] Collettori = component.getObjects(csiCollettoreTermico.csiObjectType);
            // Stores on each collector the link name of the nearest generator upstream. A
            // collector with no generator along its getImpiantoPrevious chain keeps whatever
            // "Generatore" value it already had.
            if (Collettori != null)
            {
                foreach (csiObject vano in Collettori)
                {
                    csiCollettoreTermico v = vano as csiCollettoreTermico;
                    // The walk follows previous-element links one at a time, so it crosses
                    // branches, fittings and risers until a generator or the chain's end.
                    for (ICsiElementoImpianto ie = v.getImpiantoPrevious(); ie != null; ie = ie.getImpiantoPrevious())
                    {
                        if (ie.csiType() == csiGeneratoreTermico.csiObjectType)
                        {
                            v.setVar("Generatore", ie.getLinkName());
                            // Stops at the first generator found, so a collector fed through
                            // several generators in series is assigned the closest one.
                            break;
                        }

                    }
                }

            }


        }

        //costruzione dei modelli di calcolo 
        public List<TermNet> makeSchema()
        {
            // Point mode passed to getImpiantoPoint: 0 reads element positions from the model
            // layout, 4 from the schematic layout, following the plant's Modalita.
            int mode = 0; //0=modello 4=schema
            if (Modalita == "Schema")
            {
                mode = 4;
            }
            // These locals are declared once, outside the generator loop, so Qtot, T, Tmax, Tmin
            // and DT carry over from one collector and one generator to the next.
            double Qtot = 0;
            double Tmax = 0;
            double Tmin = 0;
            double T = 0;
            // DT starts at 10 so it has a value before any collector sets it from its Tm and Tr.
            double DT = 10;
            double DT1 = 0;
            double DH = 0;
            double DHkPa = 0;
            double L;
            double Kcw,Kv,csiloc;
            TermNet.TTratto tratto=null;
            TermNet.TNodo Nodo = null;
            point3D P;
            List<TermNet> lstSchema = new List<TermNet>();
            // produco un vettore di tutti i piani (escluso il PianoFuori)
            csiObject[] piani = component.getObjectsFS(csiPiano.csiObjectType, "", "quota_pc");
            // produco un vettore di tutti i generatori
            csiObject[] generatori = component.getObjects(csiGeneratoreTermico.csiObjectType);
            // Must run before the collector lookup further down, which selects collectors by their
            // "Generatore" variable. Without it, collectors would be matched against stale or
            // empty values.
            updateGeneratoreCollettori();
            if (generatori != null)
            {
                // scorro tutti i generatori
                foreach (csiObject generatore in generatori)
                {
                    //recupero la posizione del generatore
                    P = (generatore as ICsiElementoImpianto).getImpiantoPoint(mode);
                    //creo un nuovo oggetto TermNet che mi rappresentera' il circuito
                    TermNet schema = new TermNet(true);
                    // Each generator gets its own independent net, and calculateSchema and
                    // updateModel process the list in this order.
                    lstSchema.Add(schema);
                    //formula di calcolo "aperto"
                    schema.Formula = 0;
                    //aggiungo un nodo H per la testina di mandata
                    int ID0 = schema.addNodoH(P, 0, generatore.getLinkName() + "_m", generatore.csiType());
                    // The return node sits 0.3 above the supply head node so the two nodes at the
                    // generator have distinct positions. When it is created, its Q is set from
                    // Qtot as it stands; it is overwritten at the end of the generator's loop.
                    P.z = P.z + 0.3;
                    //aggiungo un nodo Q per il ritorno
                    int ID1 = schema.addNodoQ(P, Qtot / 3600.0, generatore.getLinkName() + "_r", generatore.csiType());

                    // scorro tutti i montanti termici
                    csiObject[] montanti = component.getObjects(csiColonnaMontanteTermico.csiObjectType);
                    // Every riser in the plant is added to every generator's net. Nodes are
                    // created only on floors the riser passes through.
                    if (montanti != null && piani != null)
                    {
                        foreach (csiObject montante0 in montanti)
                        {
                            int ID2 = 0;
                            int ID1old = 0;
                            csiColonnaMontanteTermico montante = montante0 as csiColonnaMontanteTermico;
                            // La is an extra length added to the pipe length, Kv and csiLoc are
                            // the riser's valve and local-loss settings, and Kcw comes from the
                            // riser's type, falling back to 0.005 when it is 0.
                            L = montante.getVarD("La");
                            Kv = montante.getVarD("Kv");
                            csiloc = montante.getVarD("csiLoc");
                            Kcw = montante.getTipologia().getParameter("Kcw");
                            if (Kcw == 0) Kcw = 0.005;

                            //scorro tutti i piani                  
                            for (int j = 1; j <= piani.Length; j++)
                            {
                                csiObject piano = piani[j - 1];
                                // A load node is created on each floor the riser crosses, named
                                // riser link name + "_" + floor name, for example "M1_Piano1". The
                                // supply and return chains below look nodes up by this name.
                                if (montante.isInPiano(piano as csiPiano))
                                {
                                    //recupero la posizione della colonna montante
                                    P = (montante as ICsiElementoImpianto).getImpiantoPoint(mode);
                                    // The node's height is the floor's quota_pc, not the riser's
                                    // own z, so the nodes line up with the floors.
                                    P.z = piano.getVarD("quota_pc");
                                    //aggiungo il nodo di carico per il piano corrente
                                    ID2 = schema.addNodoQ(P, 0, montante.getLinkName() + "_" + piano.getVarS("Nome"), montante.csiType());
                                    //colleco tra loro i nodi di consumo sui vari piani
                                    if (j >= 2 && ID2 > 0 && ID1old > 0)
                                    {
                                        // Joins the riser's node on this floor to its node on the
                                        // previous floor it crossed. Each segment gets the riser's
                                        // full lunghezza_calc plus La and the inner diameter
                                        // converted from mm to m, for example 20 mm becomes 0.02.
                                        tratto = schema.addTrattoMontante(ID1old, ID2, montante.lunghezza_calc + L, montante.diametro_interno / 1000.0, 0, montante.getLinkName(), montante.csiType());
                                        tratto.setFormulaCW(Kcw);
                                        //assegno il colore
                                        tratto.color = csiColor.red;
                                        tratto.T = Tmax;
                                        tratto.Kv = Kv;
                                        tratto.csiLoc= csiloc;
                                    }
                                    // ID1old is updated even when no segment was added, so the
                                    // first floor crossed only creates a node and the next one
                                    // connects to it.
                                    ID1old = ID2;
                                }
                            }
                        }
                    }

                    // scorro tutti i collettori del generatore
                    csiObject[] Collettori = component.getObjects(csiCollettoreTermico.csiObjectType, "Generatore", generatore.getLinkName());
                    // Only collectors whose "Generatore" variable names this generator, as set by
                    // updateGeneratoreCollettori, belong to this net.
                    if (Collettori != null)
                    {
                        foreach (csiObject Collettore in Collettori)
                        {
                            //recupero la posizione del collettore
                            P = (Collettore as ICsiElementoImpianto).getImpiantoPoint(mode);
                            //aggiungo il nodo Q per la mandata
                            int iNodoM = schema.addNodoQ(P, Collettore.getLinkName() + "_m", Collettore.csiType());
                            //aggiungo il nodo Q per il ritorno
                            P.z -= 0.5;
                            // Each collector has a supply node and a return node 0.5 lower. Every
                            // terminal circuit becomes one pipe between these two nodes.
                            int iNodoR = schema.addNodoQ(P, Collettore.getLinkName() + "_r", Collettore.csiType());
                            //recupero la temperatura dal collettore (mandata ritorno)
                            csiCollettoreTermico ct = (csiCollettoreTermico)Collettore;
                            Tmax = ct.getVarD("Tm");
                            Tmin = ct.getVarD("Tr");
                            // The collector's design drop is Tm − Tr. For example Tm = 70 and Tr =
                            // 55 give DT = 15. A drop of 0 or less, or above 50, is reported as an
                            // error.
                            DT = Tmax - Tmin;
                            if (DT <= 0 || DT > 50)
                            {
                                component.addError("ERRORE: Collettore " + ct.getLinkName() + " DT fuori limite: " + DT.ToString("0.##"), ct.csiType(), ct.ID);
                                // The collector's two nodes have already been added, so a skipped
                                // collector stays in the net with no terminal circuits and no
                                // supply or return chain.
                                continue;
                            }
                            // T keeps the highest supply temperature among the collectors
                            // processed so far.
                            if (Tmax > T)
                            {
                                T = Tmax;
                            }
                            if (Tmin < DT1)
                            {
                                DT1 = Tmin;
                            }
                            component.addMessage("Collettore " + ct.getLinkName() + " Tmax=" + Tmax.ToString("0.##") + " DT=" + DT.ToString("0.##"), ct.csiType(), ct.ID);

                            // With regulation on, the message also shows the collector's design
                            // head DHprg in kPa, the value the Kv calculation below aims for.
                            if (!Regolazione)
                            {
                                component.addMessage("collettore " + Collettore.getLinkName());
                            }
                            else
                            {
                                component.addMessage("collettore " + Collettore.getLinkName() + " DHprogetto=" + ct.DHprg.ToString("0.##") + " kPa");
                            }

                            //scorro tutte le diramazioni (mandata-ritorno) attestate al collettore corrente
                            csiObject[] Diramazioni = component.getObjects(csiDiramazioneTermico.csiObjectType, "Origine", Collettore.getLinkName(), "Tipo", "mandata/ritorno", false);
                            // Only branches of type "mandata/ritorno" that start at this collector
                            // are treated as terminal circuits. Each one is modelled as a single
                            // supply-plus-return pipe.
                            if (Diramazioni != null)
                            {
                                foreach (csiDiramazioneTermico Diramazione in Diramazioni)
                                {
                                    // The branch's destination is looked up by its Recapito link
                                    // name among the types the branch can serve. If nothing is
                                    // found, the branch is skipped without a message.
                                    csiProduct linkTerminale0 = (csiProduct)component.getElementoByLinkName(Diramazione.getTipiRecapito().ToArray(), Diramazione.Recapito);
                                    if (linkTerminale0 != null)
                                    {
                                        DH = 0;
                                        // A terminal with no Qfab would have zero flow, so it is
                                        // reported and skipped. No pipe is added for it and it
                                        // adds nothing to Qtot.
                                        if (linkTerminale0.getVarD("Qfab") == 0)
                                        {
                                            component.addWarning("Il terminale <"+ linkTerminale0.getLinkName()+"> non ha un fabbisogno assegnato", linkTerminale0.csiType(), linkTerminale0.ID);
                                            continue;

                                        }
                                        // calcolo il Gt
                                        double Gt = getGTerminale(linkTerminale0, DT) / 3600.0 / 1000.0;
                                        //recupero i dati dalla diramazione
                                        L = Diramazione.getVarD("La");
                                        // Each branch's own La, Kv, csiLoc and Kcw (0.005 when its
                                        // type gives 0) are read here, replacing the values of the
                                        // previous element.
                                        Kv = Diramazione.getVarD("Kv");
                                        csiloc = Diramazione.getVarD("csiLoc");
                                        Kcw = Diramazione.getTipologia().getParameter("Kcw");
                                        if (Kcw == 0) Kcw = 0.005;

                                        // aggiungo il tratto di collegamento verticale orizzontale al terminale
                                        tratto = schema.addTratto(iNodoM, iNodoR, Diramazione.lunghezza_calc * 2.0 + L, Diramazione.diametro_interno / 1000.0, 0, linkTerminale0.getLinkName(), linkTerminale0.csiType());
                                        tratto.setFormulaCW(Kcw);
                                        // The terminal pipe is between the collector's supply and
                                        // return nodes and is twice the branch length plus La,
                                        // covering both pipes. Its temperature is the mean of Tm
                                        // and Tr, for example (70 + 55) / 2 = 62.5.
                                        tratto.T = (Tmax + Tmin) / 2;
                                        tratto.csiLoc = csiloc;
                                        // Potenza is the terminal's Qfab divided by 1.163. For
                                        // Qfab = 1163 this is 1000.
                                        tratto.potenza = linkTerminale0.getVarD("Qfab") / 1.163;
                                        tratto.color = csiColor.grey;
                                        // DH holds the resistance coefficient from getR at the
                                        // flow Gt, which is in m³/s (100 l/h is about 2.78e-5
                                        // m³/s). The head loss follows by multiplying by Gt
                                        // squared, and the ×10 converts it to kPa.
                                        DH = DH + tratto.getR(Gt) ;
                                        DHkPa = DH * Math.Pow(Gt, 2) * 10;
                                        if (ct.DHprg > 0 && Regolazione)
                                        {
                                            //calcolo il Kv per fare in modo che il terminale abbia il DH assegnato
                                            double DHT = ct.DHprg / 10;
                                            // The valve coefficient is chosen so the circuit's
                                            // loss matches the collector's design head. For
                                            // example DHprg = 20 kPa gives DHT = 2. If the pipe
                                            // alone gives DH1 = 1.5, the valve must supply 0.5, so
                                            // DH2 = 0.5 / Gt², which tratto.getKv turns into a Kv
                                            // rounded to two decimals.
                                            double Gt2 = Math.Pow(Gt, 2);
                                            double DH1 = DH * Gt2;
                                            double DH2 = (DHT - DH1) / (Gt2);
                                            // A negative DH2 means the pipe alone already exceeds
                                            // the design head, so the branch's Kv is set to 0
                                            // instead of being calculated.
                                            if (DH2 < 0)
                                            {
                                                Diramazione.Kv = 0;
                                            }
                                            else
                                            {
                                                Diramazione.Kv = Math.Round(tratto.getKv(DH2), 2);
                                            }
                                            component.addMessage("-" + Diramazione.getLinkName() + ": DH=" + DHkPa.ToString("0.##") + "-> kv=" + Diramazione.Kv.ToString("0.##"));
                                        }
                                        else
                                        {
                                            component.addMessage("-" + Diramazione.getLinkName() + ": DH=" + DHkPa.ToString("0.##"));
                                        }
                                         // The branch's Kv is copied to the pipe in every case:
                                         // either the value just calculated or the one stored on
                                         // the branch when regulation is off.
                                         tratto.Kv = Diramazione.Kv;

                                        // getR is evaluated again after the pipe's Kv has been
                                        // set. Its return value is not used.
                                        tratto.getR(Gt);

                                        // aggiorno il Qtot
                                        Qtot = Qtot + getGTerminale(linkTerminale0, DT);

                                    }
                                }
                                // Circuiti is set to the number of matching branches, including
                                // any skipped for a missing terminal or zero Qfab.
                                ct.setVar("Circuiti", Diramazioni.Length);
                            }

                            //recupero la lista degli elementi che collegano il generatore con il collettore
                            //diramazioni 2 tubi
                            ICsiElementoImpianto[] lDiramazioni = getElementiFromGeneratoreToCollettore(generatore as ICsiElementoImpianto, Collettore as ICsiElementoImpianto);
                            // Supply side: pipes are chained from the generator's head node ID0
                            // through the elements returned in generator-to-collector order.
                            if (lDiramazioni != null)
                            {
                                //aggiungo tutti i nodi (con linkname)
                                int ID1old = ID0;
                                int ID2 = 0;
                                // A first pass adds a load node for every fitting, named by the
                                // fitting's link name, so the pipe pass below can find them by
                                // Recapito.
                                for (int k = 1; k <= lDiramazioni.Length; k++)
                                {
                                    ICsiElementoImpianto Diramazione = lDiramazioni[k - 1];
                                    if (Diramazione.csiType() == csiRaccordoTermico.csiObjectType)
                                    {
                                        P = Diramazione.getImpiantoPoint(mode);
                                        schema.addNodoQ(P, Diramazione.getLinkName(), Diramazione.csiType());
                                    }
                                }

                                //aggiungo i trattti a 2 tubi
                                for (int k = 1; k <= lDiramazioni.Length; k++)
                                {
                                    ICsiElementoImpianto v = lDiramazioni[k - 1];
                                    // Each supply branch becomes a red pipe at temperature Tmax,
                                    // from the current chain node to the node its destination
                                    // resolves to.
                                    if (v.csiType() == csiDiramazioneTermico.csiObjectType)
                                    {
                                        csiDiramazioneTermico d = (csiDiramazioneTermico)lDiramazioni[k - 1];
                                        //recupero i dati dalla diramazione
                                        L = d.getVarD("La");
                                        Kv = d.getVarD("Kv");
                                        csiloc = d.getVarD("csiLoc");
                                        Kcw = d.getTipologia().getParameter("Kcw");
                                        if (Kcw == 0) Kcw = 0.005;



                                        //aggiungo il tratto verticale a due tubi
                                        P = csiRappresentazioneMultiLinea.getLastVertex(d as csiRappresentazioneMultiLinea);
                                        P.z = (d as ICsiElementoImpianto).getObjPiano().getVarD("quota_pc");
                                        //cerco il recapito di mandata (con il linkname, con il suffisso _m o con il suffisso del piano)
                                        if (k < lDiramazioni.Length)
                                        {
                                            // The destination node is searched by exact link name,
                                            // then with "_m", then with "_" + floor. A branch
                                            // ending at collector C1 matches "C1_m", and one
                                            // ending at riser M1 on Piano1 matches "M1_Piano1".
                                            Nodo = schema.findNodoQByLinkName(d.Recapito);
                                            if (Nodo == null)
                                            {
                                                Nodo = schema.findNodoQByLinkName(d.Recapito + "_m");
                                            }
                                            if (Nodo == null)
                                            {
                                                Nodo = schema.findNodoQByLinkName(d.Recapito + "_" + d.Piano);
                                            }
                                            if (Nodo != null)
                                            {
                                                ID2 = Nodo.num;
                                            }
                                            else
                                            {
                                                //variante ammessa solo per impianti 2 tubi
                                                component.addError(d.getLinkName() + " :impossibile trovare il recapito");
                                                // A missing destination stops the whole supply chain
                                                // for this collector. Pipes already added remain in
                                                // the net.
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            // The last element of the chain connects to this
                                            // collector's supply node, whatever destination it
                                            // names.
                                            ID2 = iNodoM;
                                        }

                                        // Unlike terminal circuits, a chain branch counts its
                                        // length once, plus La.
                                        tratto = schema.addTratto(ID1old, ID2, d.lunghezza_calc + L, d.diametro_interno / 1000.0,0, v.getLinkName(), d.csiType());
                                        tratto.setFormulaCW(Kcw);
                                        //assegno il colore
                                        tratto.color = csiColor.red;
                                        tratto.T = Tmax;
                                        tratto.Kv = Kv;
                                        tratto.csiLoc = csiloc;
                                        ID1old = ID2;
                                    }
                                    else if (v.csiType() == csiRaccordoTermico.csiObjectType)
                                    {
                                        //aggiungo il nodo Q (di diramazione) nell'impianto che stimolerà l'utenze
                                        if (ID2 > 0)
                                        {
                                            // A fitting after a branch takes over the node that
                                            // branch reached: the node is given the fitting's link
                                            // name and type so later results can be matched to the
                                            // fitting.
                                            TermNet.TNodo N = schema.GetNodo(ID2);
                                            if (N != null)
                                            {
                                                N.linkName = v.getLinkName();
                                                N.ot_type = csiRaccordoTermico.csiObjectType;
                                            }
                                        }
                                    }
                                    else if (v.csiType() == csiColonnaMontanteTermico.csiObjectType)
                                    {
                                        //aggiungo il calcolo dei carichi al piano di arrivo
                                        if (k < lDiramazioni.Length)
                                        {
                                            // For a riser, the element after it identifies the
                                            // floor where the chain continues. The chain then
                                            // restarts from the riser's node on that floor
                                            // ("riser_floor"), skipping the riser segments in
                                            // between, which were already added above.
                                            ICsiElementoImpianto vPiano = lDiramazioni[k]; //piano
                                            if (vPiano != null)
                                            {
                                                string cp = vPiano.getNomePiano();
                                                Nodo = schema.findNodoQByLinkName(v.getLinkName()+"_"+cp);
                                                if (Nodo != null)
                                                {
                                                    ID1old = Nodo.num;
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            //diramazioni 2 tubi parte di ritorno
                            lDiramazioni = getElementiFromCollettoreToGeneratore(Collettore as ICsiElementoImpianto, generatore as ICsiElementoImpianto);
                            // Return side: the same three cases as the supply side, starting from
                            // the collector's return node and running back towards the generator.
                            if (lDiramazioni != null)
                            {
                                //aggiungo tutti i nodi (con linkname)
                                int ID1old = iNodoR;
                                int ID2 = 0;
                                for (int k = 1; k <= lDiramazioni.Length; k++)
                                {
                                    ICsiElementoImpianto Diramazione = lDiramazioni[k - 1];
                                    if (Diramazione.csiType() == csiRaccordoTermico.csiObjectType)
                                    {
                                        P = Diramazione.getImpiantoPoint(mode);
                                        schema.addNodoQ(P, Diramazione.getLinkName(), Diramazione.csiType());
                                    }
                                }

                                //aggiungo i trattti a 2 tubi
                                for (int k = 1; k <= lDiramazioni.Length; k++)
                                {
                                    ICsiElementoImpianto v = lDiramazioni[k - 1];
                                    if (v.csiType() == csiDiramazioneTermico.csiObjectType)
                                    {
                                        csiDiramazioneTermico d = (csiDiramazioneTermico)lDiramazioni[k - 1];

                                        //recupero i dati dalla diramazione
                                        L = d.getVarD("La");
                                        Kv = d.getVarD("Kv");
                                        csiloc = d.getVarD("csiLoc");
                                        Kcw = d.getTipologia().getParameter("Kcw");
                                        if (Kcw == 0) Kcw = 0.005;
                                        //aggiungo il tratto verticale a due tubi
                                        P = csiRappresentazioneMultiLinea.getLastVertex(d as csiRappresentazioneMultiLinea);
                                        
                                        //cerco il recapito di ritorno (con il linkname, con il suffisso _r o con il suffisso del piano)
                                        if (k < lDiramazioni.Length)
                                        {
                                            // The same three-step lookup as on the supply side,
                                            // but with the "_r" suffix, so return branches end on
                                            // return nodes.
                                            Nodo = schema.findNodoQByLinkName(d.Recapito);
                                            if (Nodo == null)
                                            {
                                                Nodo = schema.findNodoQByLinkName(d.Recapito + "_r");
                                            }
                                            if (Nodo == null)
                                            {
                                                Nodo = schema.findNodoQByLinkName(d.Recapito + "_" + d.Piano);
                                            }
                                            if (Nodo != null)
                                            {
                                                ID2 = Nodo.num;
                                            }
                                            else
                                            {
                                                //variante ammessa solo per impianti 2 tubi
                                                component.addError(d.getLinkName() + " :impossibile trovare il recapito");
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            // The last return element closes the loop on the
                                            // generator's return node ID1.
                                            ID2 = ID1;
                                        }

                                        tratto = schema.addTratto(ID1old, ID2, d.lunghezza_calc + L, d.diametro_interno / 1000.0, 0, v.getLinkName(), d.csiType());
                                        tratto.setFormulaCW(Kcw);
                                        //assegno il colore
                                        tratto.color = csiColor.blue;
                                        // Return pipes are blue, and their temperature is the
                                        // supply temperature minus the drop, for example 70 − 15 =
                                        // 55.
                                        tratto.T = Tmax - DT;
                                        tratto.Kv = Kv;
                                        tratto.csiLoc = csiloc;
                                        ID1old = ID2;
                                    }
                                    else if (v.csiType() == csiRaccordoTermico.csiObjectType)
                                    {
                                        //aggiungo il nodo Q (di diramazione) nell'impianto che stimolerà l'utenze
                                        if (ID2 > 0)
                                        {
                                            TermNet.TNodo N = schema.GetNodo(ID2);
                                            if (N != null)
                                            {
                                                N.linkName = v.getLinkName();
                                                N.ot_type = csiRaccordoTermico.csiObjectType;
                                            }
                                        }
                                    }
                                    else if (v.csiType() == csiColonnaMontanteTermico.csiObjectType)
                                    {
                                        //aggiungo il calcolo dei carichi al piano di arrivo
                                        if (k < lDiramazioni.Length)
                                        {
                                            ICsiElementoImpianto vPiano = lDiramazioni[k]; //piano
                                            if (vPiano != null)
                                            {
                                                string cp = vPiano.getNomePiano();
                                                Nodo = schema.findNodoQByLinkName(v.getLinkName() + "_" + cp);
                                                if (Nodo != null)
                                                {
                                                    ID1old = Nodo.num;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The generator's return node takes the accumulated terminal flow, converted
                    // from l/h: Qtot = 360 l/h gives 0.1. Qtot here is the running sum declared
                    // before the generator loop.
                    schema.GetNodo(ID1).Q = Qtot / 3600.0;
                    // The generator stores the Tm and Tr of the last collector that set them.
                    // updateModel later reads Tm as a supply temperature.
                    generatore.setVar("Tm", Tmax);
                    generatore.setVar("Tr", Tmin);
                }

            }
            return lstSchema;
        }

        /// <summary>
        /// Solves each net independently. A failure in one net is reported as an error and the loop
        /// moves on to the next net.
        /// </summary>
        public void calculateSchema(List<TermNet> _list)
        {
            // ciclo sui singoli schemi
            for (int i = 1; i <= _list.Count; i++)
            {
                // recupero lo schema
                TermNet schema = _list[i - 1];
                try
                {
                    // An exception's message becomes an error in the component's messages; the
                    // net's results stay whatever Calculate left.
                    schema.Calculate(false);
                }
                catch (Exception e)
                {
                    component.addError("Errore: " + e.Message);
                }
                // A log is written for every net, even after a failure, to the temp folder as
                // g1.net, g2.net and so on, numbered by the net's position in the list.
                schema.saveLog(component.getTempPath() + "g" + i.ToString() + ".net");
            }
        }

        /// <summary>
        /// Copies solved results from each net back onto the model elements, matched by object type
        /// and link name. It then recomputes the terminal branches from their terminals' calculated
        /// flows. Units are converted here: flows to l/h and heads ×10 to kPa.
        /// </summary>
        public void updateModel(List<TermNet> _list)
        {
            csiProduct lo;
            csiVerifica v;
            for (int i = 1; i <= _list.Count; i++)
            {
                // recupero lo schema
                TermNet schema = _list[i - 1];
                csiObject generatore = null;

                for (int j = 1; j <= schema.NodiQ.Count; j++)
                {
                    TermNet.TNodo Nodo = schema.NodiQ[j - 1];
                    // Only collector supply nodes ("_m") produce collector results. Their return
                    // nodes are reached through the "_r" lookup below.
                    if (Nodo.ot_type == csiCollettoreTermico.csiObjectType && Nodo.linkName.EndsWith("_m"))
                    {
                        lo = component.getElementByLinkName(Nodo.ot_type, Nodo.getLinkName(true));
                        if (lo != null)
                        {
                            // The local named generatore is set to each collector found, so after
                            // the node loop it holds the last collector supply node in the net.
                            // Its Tm is used for the terminals below.
                            generatore = lo;
                            // The collector's flow is the absolute sum of Qe at its supply node,
                            // converted to l/h: 2.78e-5 gives 100 l/h.
                            lo.setVar("G", Math.Abs(schema.getSumQeNodo(Nodo.num)) * 1000 * 3600); // l/h
                            lo.setVar("DHmax", Math.Abs(Nodo.H * 10)); //kPa
                            TermNet.TNodo Nodo1 = schema.findNodoQByLinkName(lo.getLinkName() + "_r");
                            if (Nodo1 != null)
                            {
                                // DHc is the head difference between the collector's return and
                                // supply nodes in kPa, for example |(0.8 − 1.3) × 10| = 5.
                                lo.setVar("DHc", Math.Abs((Nodo1.H - Nodo.H) * 10)); //kPa
                            }
                        }
                        
                    }
                    else if (Nodo.ot_type == csiGeneratoreTermico.csiObjectType)
                    {
                        lo = component.getElementByLinkName(Nodo.ot_type, Nodo.getLinkName(true));
                        // Only the generator's return node ("_r") is used. Its Q is written as G
                        // and its head as H in kPa.
                        if (lo != null && Nodo.linkName.EndsWith("_r"))
                        {
                            lo.setVar("G", Nodo.Q * 3600.0); // l/h
                            lo.setVar("H", Math.Abs(Nodo.H * 10)); //kPa
                        }
                    }
                }
                for (int j = 1; j <= schema.Tratti.Count; j++)
                {
                    TermNet.TTratto Tratto = schema.Tratti[j - 1];
                    // Supply and return branches in the chains get flow, total and per-metre head
                    // loss, the value from calcV and temperature. A failed verification adds a
                    // warning.
                    if (Tratto.ot_type == csiDiramazioneTermico.csiObjectType)
                    {
                        lo = component.getElementByLinkName(Tratto.ot_type, Tratto.getLinkName());
                        if (lo != null)
                        {
                            lo.setVar("G", Tratto.Q * 1000 * 3600); // l/h
                            lo.setVar("DH", Tratto.dY * 10); //kPa
                            lo.setVar("DH_m", Tratto.dY * 10 / Tratto.L); //kPa/m
                            lo.setVar("V", Tratto.calcV()); //mm
                            lo.setVar("T", Tratto.T);
                            v = lo.getVerifica();
                            if (v != null && !v.bResult)
                            {
                                component.addWarning("Warning: " + lo.getLinkName() + " " + v.status, lo.csiType(), lo.ID);
                            }
                        }
                    }
                    else if (Tratto.ot_type == csiColonnaMontanteTermico.csiObjectType)
                    {
                        // Riser segments are handled the same way as branches. Since every segment
                        // carries the riser's link name, the last segment written decides the
                        // stored values.
                        lo = component.getElementByLinkName(Tratto.ot_type, Tratto.getLinkName());
                        if (lo != null)
                        {
                            lo.setVar("G", Tratto.Q * 1000 * 3600); // l/h
                            lo.setVar("DH", Tratto.dY * 10); //kPa
                            lo.setVar("DH_m", Tratto.dY * 10 / Tratto.L); //kPa/m
                            lo.setVar("V", Tratto.calcV()); //mm
                            lo.setVar("T", Tratto.T);
                            v = lo.getVerifica();
                            if (v != null && !v.bResult)
                            {
                                component.addWarning("Warning: " + lo.getLinkName() + " " + v.status, lo.csiType(), lo.ID);
                            }
                        }
                    }
                    else if (Tratto.ot_type == csiCalorifero.csiObjectType || Tratto.ot_type == csiPannelloRadiante.csiObjectType)
                    {
                        lo = component.getElementByLinkName(Tratto.ot_type, Tratto.getLinkName());
                        if (lo != null)
                        {
                            // Terminal pipes: the emitted power is recalculated from the solved
                            // flow. The supply temperature defaults to 80 for radiators and 45 for
                            // panels and room temperature is fixed at 20.
                            double Qfab = lo.getVarD("Qfab");
                            double T1 = 80;
                            if (Tratto.ot_type == csiPannelloRadiante.csiObjectType)
                            {
                                T1 = 45;
                            }
                            if (generatore != null)
                            {
                                // When a collector was found among the net's nodes, its Tm
                                // replaces the default supply temperature.
                                T1 = generatore.getVarD("Tm");
                            }
                            double Ti = 20;
                            double Gcalc = Tratto.Q * 1000 * 3600;
                            // DTcalc starts as the drop the terminal would need at the solved
                            // flow. For example Qfab = 1163 at Gcalc = 100 l/h gives 1163 / 1.163
                            // / 100 = 10. After calcQeff it is recomputed from the emitted power
                            // Qeff.
                            double DTcalc = Qfab / 1.163 / Gcalc;
                            double Qeff = 0;
                            double DT = Tratto.calcV();
                            if (Tratto.ot_type == csiCalorifero.csiObjectType)
                            {
                                Qeff = (lo as csiCalorifero).calcQeff(T1, DTcalc, Ti);
                            }
                            else
                            {
                                Qeff = (lo as csiPannelloRadiante).calcQeff(T1, DTcalc, Ti);
                            }
                            DTcalc = Qeff / 1.163 / Gcalc;
                            lo.setVar("Gcalc", Gcalc);
                            lo.setVar("Qcalc", Qeff);
                            lo.setVar("DTcalc", DTcalc);
                            v = lo.getVerifica();
                            if (v != null && !v.bResult)
                            {
                                component.addWarning("Warning: " + lo.getLinkName() + " " + v.status, lo.csiType(), lo.ID);
                            }
                            //aggiorno la diramazione con la stessa portata nominale
                            csiDiramazioneTermico d = (csiDiramazioneTermico)component.getObject(csiDiramazioneTermico.csiObjectType, "Recapito", Tratto.getLinkName());
                            // The branch whose Recapito is this terminal gets the same flow,
                            // losses, velocity and temperature as the terminal pipe, since both
                            // describe one circuit.
                            if (d != null)
                            {
                                d.setVar("G", Tratto.Q * 1000 * 3600); // l/h
                                d.setVar("DH", Tratto.dY * 10); //kPa
                                d.setVar("DH_m", Tratto.dY * 10 / Tratto.L); //kPa/m
                                d.setVar("V", Tratto.calcV()); //mm
                                d.setVar("T", Tratto.T);
                                v = d.getVerifica();
                                if (v != null && !v.bResult)
                                {
                                    component.addWarning("Warning: " + d.getLinkName() + " " + v.status, d.csiType(), d.ID);
                                }
                            }
                        }
                    }
                }
            }
            //verifico i tratti a 2 tubi
            csiObject[] diramazioni = component.getObjects(csiDiramazioneTermico.csiObjectType, "Tipo", "mandata/ritorno");
            // Second pass over the terminal branches. The flow is taken from the terminal's Gcalc
            // just written, and the losses are recomputed with ImpiantoCollettore.pdC at low
            // roughness, replacing the network values written above.
            if (diramazioni != null)
            {
                foreach (csiObject od in diramazioni)
                {
                    csiDiramazioneTermico dt = od as csiDiramazioneTermico;
                    ICsiElementoImpianto cMandata = dt.getOrigine();
                    ICsiElementoImpianto t = dt.getRecapito();
                    if (t != null && t.csiType() == csiCalorifero.csiObjectType)
                    {
                        csiCalorifero c = (csiCalorifero)csiObjectLink.getCsiObject(component, t.getLink());
                        if (c != null)
                        {
                            // G comes from the radiator's Gcalc, so it matches the flow the
                            // terminal was last calculated with.
                            dt.setVar("G", c.Gcalc);
                            if (cMandata != null && cMandata.csiType() == csiCollettoreTermico.csiObjectType)
                            {
                                csiCollettoreTermico coll = (csiCollettoreTermico)csiObjectLink.getCsiObject(component, cMandata.getLink());
                                if (coll != null)
                                {
                                    dt.setVar("T", (coll.Tm + coll.Tr) / 2);
                                    // pdC gives the loss per metre at the mean collector
                                    // temperature, for example (70 + 55) / 2 = 62.5, with the
                                    // branch's inner diameter and flow.
                                    double DH1 = ImpiantoCollettore.pdC(ImpiantoCollettore.rugosità.bassa, dt.T, dt.diametro_interno, dt.G);
                                    dt.setVar("DH_m", DH1);
                                    if (dt.Tipo == "mandata/ritorno")
                                    {
                                        // For a "mandata/ritorno" branch, the total loss counts
                                        // the pipe twice, supply and return, matching the doubled
                                        // length used in makeSchema.
                                        dt.setVar("DH", DH1 * dt.lunghezza_calc * 2.0);
                                    }
                                    else
                                    {
                                        dt.setVar("DH", DH1 * dt.lunghezza_calc);
                                    }
                                }
                            }
                        }
                    }
                    else if (t != null && t.csiType() == csiPannelloRadiante.csiObjectType)
                    {
                        csiPannelloRadiante c = (csiPannelloRadiante)csiObjectLink.getCsiObject(component, t.getLink());
                        if (c != null)
                        {
                            dt.setVar("G", c.Gcalc);
                            if (cMandata != null && cMandata.csiType() == csiCollettoreTermico.csiObjectType)
                            {
                                csiCollettoreTermico coll = (csiCollettoreTermico)csiObjectLink.getCsiObject(component, cMandata.getLink());
                                if (coll != null)
                                {
                                    dt.setVar("T", (coll.Tm + coll.Tr) / 2);
                                    // For a panel branch, pdC is called with diametro rather than
                                    // diametro_interno. Its result is stored as DH, and DH_m is
                                    // that divided by the branch length.
                                    double DH1 = ImpiantoCollettore.pdC(ImpiantoCollettore.rugosità.bassa, dt.T, dt.diametro, dt.G);
                                    dt.setVar("DH", DH1);
                                    dt.setVar("DH_m", DH1 / dt.lunghezza_calc);
                                }
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// An empty Piano selects every room, otherwise only rooms whose "Piano" matches. Any
        /// existing Qtermico is overwritten, and the summary message is added only when the room
        /// list is not null.
        /// </summary>
        public void assegnaQVani(string Piano)
        {
            csiObject[] vani = null;
            if (!Piano.Equals(""))
            {
                vani = component.getObjects(csiVano.csiObjectType, "Piano", Piano);
            }
            else
            {
                vani = component.getObjects(csiVano.csiObjectType);
            }

            if (!Equals(vani, null))
            {
                foreach (csiObject vano in vani)
                {
                    assegnaQVano(vano as csiVano);
                }
                component.addMessage("Assegnato Qtermico a " + vani.Length.ToString() + " vani");
            }

        }

        public void assegnaQVano(csiVano vano)
        {
            double volume = vano.getVolume();
            // The load is 20 per unit of the room's volume, so a 50 m³ room gets Qtermico = 1000.
            vano.Qtermico = volume * 20;
        }

        /// <summary>
        /// Sizes the radiators of every room, or of one floor when Piano is not empty, and reports
        /// the total number sized. Rooms with no radiators add 0.
        /// </summary>
        public void dimensionaCaloriferiVani(string Piano,bool bRiassegnaQ)
        {
            int numc = 0;
            csiObject[] vani = null;
            if (!Piano.Equals(""))
            {
                vani = component.getObjects(csiVano.csiObjectType, "Piano", Piano);
            }
            else
            {
                vani = component.getObjects(csiVano.csiObjectType);
            }

            if (!Equals(vani, null))
            {
                foreach (csiObject vano in vani)
                {
                    numc = numc + dimensionaCaloriferiVano(vano as csiVano, bRiassegnaQ);
                }
            }
            component.addMessage("Dimensionati " + numc.ToString() + " caloriferi");

        }

        /// <summary>
        /// Radiators are found by the room's Nome. When bRiassegnaQ is false each radiator keeps
        /// its own Qfab, and Qtermico is used only to compute the unused share.
        /// </summary>
        public int dimensionaCaloriferiVano(csiVano vano, bool bRiassegnaQ)
        {
            int numc = 0;
            csiObject[] caloriferi = null;
            caloriferi = component.getObjects(csiCalorifero.csiObjectType, "Vano", vano.Nome);
            if (!Equals(caloriferi, null))
            {
                if (caloriferi.Length > 0)
                {
                    // The room load is split evenly and rounded with Math.Round's default rounding
                    // to even. 1000 over 3 radiators gives 333 each, and 1000 over 8 gives 125.
                    double Qc = Math.Round(vano.Qtermico / caloriferi.Length);
                    foreach (csiObject cal in caloriferi)
                    {
                        if (bRiassegnaQ) cal.setVar("Qfab", Qc);
                        dimensionaCalorifero(cal as csiCalorifero);
                        numc = numc + 1;
                    }
                }
            }
            return numc;
        }

        /// <summary>
        /// Sizing always restarts from one element and adds elements while the nominal output is
        /// below Qfab. Qnom is read again on every pass, and the count never exceeds
        /// maxElemCaloriferi.
        /// </summary>
        public void dimensionaCalorifero(csiCalorifero calorifero)
        {
            calorifero.Elementi = 1;
            // If the cap is reached first, the radiator stays at maxElemCaloriferi elements, for
            // example 24, even though Qnom is still below Qfab. A Qfab of 0 or less leaves it at
            // one element.
            while (calorifero.Qnom < calorifero.Qfab)
            {
                if (calorifero.Elementi >= maxElemCaloriferi)
                {
                    break;
                }
                calorifero.Elementi = calorifero.Elementi + 1;
            }
        }

        /// <summary>
        /// Picks a template by report number and hands the matching print method to a
        /// csiActionCommand. Index 2 refreshes type usage first, and any other index prints
        /// nothing.
        /// </summary>
        public override string printDocument(int index, string title, int mode)
        {
            csiActionCommand command = new csiActionCommand(component, this);
            string SQLname = component.getOutputPath();
            // The template path is the output folder, then the model extension without its first
            // character, then "\object.Template.<index>.docx". Index 1 gives a name ending in
            // "object.Template.1.docx".
            string template = SQLname + component.getModelExt().Substring(1) + @"\object.Template." + index.ToString() + ".docx";
            switch (index)
            {
                case 1: //Relazione di calcolo
                    command.PrintProcess(title, printRelazioneCalcolo, template, mode);
                    break;
                case 2:
                    component.UpdateUtilizzoTipologie();
                    command.PrintProcess(title, printRelazioneMateriali, template, mode);
                    break;
                case 3: //Dichiarazione di conformità
                    command.PrintProcess(title, printDichiarazioneConformità, template, mode);
                    break;
                default:
                    break;
            }
            // The return value is always an empty string. The produced file name is returned by
            // the print methods given to PrintProcess.
            return "";
        }

        /// <summary>
        /// Builds the calculation report from the template and returns the final file path. It
        /// returns an empty string if the user declines to print an uncalculated plant.
        /// </summary>
        public string printRelazioneCalcolo(string template, int mode)
        {
            // The report reads the first thermal-plant object in the component, not necessarily
            // this one, for its Calcolato and centralizzato flags and its name.
            csiImpiantoTermico im = (csiImpiantoTermico)component.getObject(csiObject.csiObjecttypes.csiImpiantoTermico, 1);
            //verifico se è stato effettuato il calcolo dell'impianto termico
            if (!im.Calcolato)
            {
                if (!csiActionCommand.ShowQueryYesNo(component, this, "Impianto non calcolato. Proseguire?"))
                {
                    return "";
                }
            }
            component.UpdateUtilizzoTipologie();
            if (!Equals(component.cmpTipologie, null))
            {
                component.cmpTipologie.UpdateUtilizzoTipologie();
            }
            // ExtPath.AppendTo adds "a" to the template name for an autonomous plant and "b" for a
            // centralised one, so each kind has its own layout.
            if (!im.centralizzato)
            {
                template = ExtPath.AppendTo(template, "a");
            }
            else
            {
                template = ExtPath.AppendTo(template, "b");
            }
            //creazione del documento
            csiPrintDocument doc = new csiPrintDocument(component, im.objectName(),1);
            // Mode 0 produces the view format (configured, default pdf), and any other mode
            // produces the edit format (default docx).
            if (mode == 0)
            {
                doc.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            }
            else
            {
                doc.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            }
            // The report is named after the active project file, for example "<project>.Relazione
            // di calcolo.pdf" in the project folder.
            string filename = component.getActiveFileName(csiComponent.csiNameMode.FILENAME_DIR_SEPARATOR) + component.getActiveFileName(csiComponent.csiNameMode.FILENAME) + ".Relazione di calcolo." + doc.formatExt;
            doc.open(template);
            doc.setProcess(30);
            // Only this report evaluates conditional blocks with the explicit arguments 1 and 2.
            // The others call the method without arguments.
            doc.testConditionalBlocks(1);
            doc.testConditionalBlocks(2);
            doc.setProcess(50);
            doc.expandBlocks();
            doc.setProcess(60);
            doc.expandTables(true);
            doc.setProcess(80);
            doc.convertText();
            doc.trim();
            doc.setProcess(100);
            doc.close();
            // The document is built in a temporary output and then copied over any existing report
            // and deleted. If the copy or the delete fails, the temporary path is returned so the
            // document is not lost.
            try
            {
                System.IO.File.Copy(doc.getOutput(), filename, true);
                System.IO.File.Delete(doc.getOutput());
                return filename;
            }
            catch
            {
                return doc.getOutput();
            }

        }

        /// <summary>
        /// Materials report: the same pipeline as the calculation report, with no check on
        /// Calcolato and no template suffix.
        /// </summary>
        public string printRelazioneMateriali(string template, int mode)
        {
            //creazione del documento
            csiPrintDocument doc = new csiPrintDocument(component, "ImpiantoTermico");
            if (mode == 0)
            {
                doc.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            }
            else
            {
                doc.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            }
            string filename = component.getActiveFileName(csiComponent.csiNameMode.FILENAME_DIR_SEPARATOR) + component.getActiveFileName(csiComponent.csiNameMode.FILENAME) + ".Relazione dei materiali." + doc.formatExt;
            doc.open(template);
            doc.setProcess(30);
            doc.testConditionalBlocks();
            doc.setProcess(50);
            doc.expandBlocks();
            doc.setProcess(60);
            doc.expandTables(true);
            doc.setProcess(80);
            doc.convertText();
            doc.trim();
            doc.setProcess(100);
            doc.close();
            try
            {
                System.IO.File.Copy(doc.getOutput(), filename, true);
                System.IO.File.Delete(doc.getOutput());
                return filename;
            }
            catch
            {
                return doc.getOutput();
            }
        }

        /// <summary>
        /// Conformity declaration: the same steps, but without expandBlocks; it only evaluates
        /// conditions, fills tables and converts text.
        /// </summary>
        public string printDichiarazioneConformità(string template, int mode)
        {
            //creazione del documento
            csiPrintDocument doc = new csiPrintDocument(component, "DichiarazioneConformità");
            if (mode == 0)
            {
                doc.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            }
            else
            {
                doc.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            }
            string filename = component.getActiveFileName(csiComponent.csiNameMode.FILENAME_DIR_SEPARATOR) + component.getActiveFileName(csiComponent.csiNameMode.FILENAME) + ".Dichiarazione di conformità." + doc.formatExt;
            doc.open(template);
            doc.setProcess(30);
            doc.testConditionalBlocks();
            doc.setProcess(50);
            doc.expandTables(true);
            doc.setProcess(80);
            doc.convertText();
            doc.trim();
            doc.setProcess(100);
            doc.close();
            try
            {
                System.IO.File.Copy(doc.getOutput(), filename, true);
                System.IO.File.Delete(doc.getOutput());
                return filename;
            }
            catch
            {
                return doc.getOutput();
            }
        }

        #region generali

        /// <summary>
        /// Property-grid converter that turns the matching string properties into fixed dropdowns.
        /// GetStandardValuesExclusive returning true means the user can only pick a listed value.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true; // show dropdown

            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true; // disallow text edit
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // The list is chosen by the property's name, so renaming
                // CalcoloPerditeLocalizzate, CalcoloCollettori or ZonaTermica requires changing
                // the matching string here.
                if (context.PropertyDescriptor.Name.Equals("CalcoloPerditeLocalizzate"))
                {
                    return new StandardValuesCollection(_ListofCalcoloPerditeLocalizzate);
                }
                if (context.PropertyDescriptor.Name.Equals("CalcoloCollettori"))
                {
                    return new StandardValuesCollection(_ListofCalcoloCollettori);
                }
                if (context.PropertyDescriptor.Name.Equals("ZonaTermica"))
                {
                    return new StandardValuesCollection(_ListofZonaTermica);
                }
                // Any other property gets no value list.
                return null;
            }

        }

        [DisplayName("Zona termica")]
        [Description("Zona termica")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string ZonaTermica
        {
            get
            {
                // When no value is stored, the first zone, "A", is returned.
                return getCheckString("ZonaTermica", _ListofZonaTermica[0]);
            }
            set
            {
                setVar("ZonaTermica", value);
            }
        }

        [DisplayName("Impianto centralizzato")]
        [Description("Impianto centralizzato")]
        [Category(catRiscaldamento)]
        [System.ComponentModel.TypeConverter(typeof(edsBooleanConverter))]
        public bool centralizzato
        {
            get
            {
                // Set by the wizard and read by printRelazioneCalcolo to choose the "a" or "b"
                // template.
                return getVarB("centralizzato");
            }
            set
            {
                setVar("centralizzato", value);
            }
        }

        [SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
        [RangeAttribute("[18;27]")]
        [DisplayName("Temperatura di progetto")]
        [Description("Temperatura interna di progetto\r\nTutti i vani per default questo valore")]
        [Category(catRiscaldamento)]
        public double Ti
        {
            get
            {
                return getVarD("Ti");
            }
            set
            {
                // Values outside 18 to 27 are not stored: showRange reports the range and the
                // previous value stays.
                if (checkRange("Ti", value))
                {
                    setVar("Ti", value);
                }
                else
                {
                    showRange("Ti");
                }
            }
        }

        [SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
        [RangeAttribute("[-20;45]")]
        [DisplayName("Temperatura esterna")]
        [Description("Temperatura esterna di progetto")]
        [Category(catRiscaldamento)]
        public double Te
        {
            get
            {
                return getVarD("Te");
            }
            set
            {
                // Outside temperatures are limited to -20 to 45 in the same way. A rejected value
                // leaves the stored one unchanged.
                if (checkRange("Te", value))
                {
                    setVar("Te", value);
                }
                else
                {
                    showRange("Te");
                }
            }
        }

        [DisplayName("Regolazione")]
        [Description("Effettua il calcolo automatico per il Kv di regolazione")]
        [Category(catRiscaldamento)]
        [System.ComponentModel.TypeConverter(typeof(edsBooleanConverter))]
        public bool Regolazione
        {
            get
            {
                return getVarB("Regolazione");
            }
            set
            {
                // Besides the stored flag, the setter updates the static
                // csiCollettoreTermico.bRegolazione. That static value is shared by all collectors
                // and does not change when the stored flag is loaded without going through this
                // setter.
                setVar("Regolazione", value);
                //variabile statica per il test del componente collettore
                csiCollettoreTermico.bRegolazione = value;
            }
        }

        [SdMAttribute(uSdM.m_sec, uSdM.m_sec)]
        [DisplayName("Vmax diramazioni")]
        [Description("Velocità massima nelle diramazioni")]
        [Category(catRiscaldamento)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vmax_dir
        {
            get
            {
                return getVarD("Vmax_dir");
            }
            set
            {
                setVar("Vmax_dir", value);
            }
        }

        [SdMAttribute(uSdM.kPa, uSdM.kPa)]
        [DisplayName("kPa/m max diramazioni")]
        [Description("Perdite di carico unitaria massima nelle diramazioni")]
        [Category(catRiscaldamento)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double rmax_dir
        {
            get
            {
                return getVarD("rmax_dir");
            }
            set
            {
                setVar("rmax_dir", value);
            }
        }

        [DisplayName("Max elementi caloriferi")]
        [Description("Numero massimo di elementi nel dimensionamento dei caloriferi")]
        [Category(catRiscaldamento)]
        public int maxElemCaloriferi
        {
            get
            {
                // The cap used by dimensionaCalorifero. init turns an unset value of 0 into 24.
                return getVarI("maxElemCaloriferi");
            }
            set
            {
                setVar("maxElemCaloriferi", value);
            }
        }


        [Description("Numero di generatori")]
        [Category(catElementi)]
        public int Generatori
        {
            get
            {
                // Each counter getter counts the objects of its type now, stores the count with
                // setVarI and returns it, so reading the property also refreshes the stored
                // variable.
                return setVarI("Generatori", component.getDataCount(csiGeneratoreTermico.csiObjectType));
            }
        }

        [Description("Numero di caloriferi")]
        [Category(catElementi)]
        public int Caloriferi
        {
            get
            {
                return setVarI("Caloriferi", component.getDataCount(csiCalorifero.csiObjectType));
            }
        }

        [DisplayName("Pannelli radianti")]
        [Description("Numero di pannelli radianti")]
        [Category(catElementi)]
        public int PannelliRadianti
        {
            get
            {
                return setVarI("PannelliRadianti", component.getDataCount(csiPannelloRadiante.csiObjectType));
            }
        }

        [Description("Numero di collettori")]
        [Category(catElementi)]
        public int Collettori
        {
            get
            {
                return setVarI("Collettori", component.getDataCount(csiCollettoreTermico.csiObjectType));
            }
        }

        [Description("Numero di raccordi")]
        [Category(catElementi)]
        public int Raccordi
        {
            get
            {
                return setVarI("Raccordi", component.getDataCount(csiRaccordoTermico.csiObjectType));
            }
        }

        [Description("Numero di montanti")]
        [Category(catElementi)]
        public int Montanti
        {
            get
            {
                return setVarI("Montanti", component.getDataCount(csiColonnaMontanteTermico.csiObjectType));
            }
        }

        [Description("Numero di diramazioni")]
        [Category(catElementi)]
        public int Diramazioni
        {
            get
            {
                return setVarI("Diramazioni", component.getDataCount(csiDiramazioneTermico.csiObjectType));
            }
        }

        [DisplayName("Numero elementi di linea")]
        [Description("Numero di elementi di linea")]
        [Category(catElementi)]
        public int ElementiLinea
        {
            get
            {
                return setVarI("ElementiLinea", component.getDataCount(csiLineaImpianto.csiObjectType));
            }
        }

        [SdMAttribute(uSdM.W, uSdM.W)]
        [DisplayName("Potenza caloriferi")]
        [Description("Potenza totale effettiva dei caloriferi")]
        [Category(catStatistiche)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double QCaloriferi
        {
            get
            {
                // Read-only. The value is written only by updateStatistiche, so it reflects the
                // last statistics update.
                return getVarD("QCaloriferi");
            }
        }

        [SdMAttribute(uSdM.W, uSdM.W)]
        [DisplayName("Potenza pannelli radianti")]
        [Description("Potenza totale effettiva dei pannelli radianti")]
        [Category(catStatistiche)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qpannelli
        {
            get
            {
                return getVarD("Qpannelli");
            }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Lunghezza diramazioni")]
        [Description("Lunghezza totale delle diramazioni")]
        [Category(catStatistiche)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double LDiramazioni
        {
            get
            {
                return getVarD("LDiramazioni");
            }
        }


        /// <summary>
        /// In "Modello" mode the nets are rebuilt and solved on every redraw, then drawn: a block
        /// at each node and a 3D line for each pipe in the pipe's color. Nothing is drawn in
        /// "Schema" mode.
        /// </summary>
        public override void updateSchema(csiDrawMode mode)
        {
            if (Modalita.Equals("Modello"))
            {
                List<TermNet> lst = makeSchema();
                // ciclo sui singoli schemi
                calculateSchema(lst);
                // The same marker block, punto1.dwg from the blocks folder, is used for load nodes
                // and head nodes. Each is inserted at unit scale with no rotation.
                string punto1 = component.getBlocksPath() + "punto1.dwg";
                for (int i = 1; i <= lst.Count; i++)
                {
                    TermNet schema = lst[i - 1];
                    for (int j = 1; j <= schema.NodiQ.Count; j++)
                    {
                        TermNet.TNodo Nodo = schema.NodiQ[j - 1];
                        // The tooltip is set before the block is added so it attaches to that
                        // node, showing its number, link name and head with four decimals.
                        mode.view.setTooltip("n" + Nodo.num.ToString() + " (" + Nodo.linkName + ") H="+Nodo.H.ToString("0.####"));
                        mode.cadView().addBlock3d(Nodo.x, Nodo.y, Nodo.z, punto1, 1.0, 1.0, 0.0, "", false);
                    }
                    for (int j = 1; j <= schema.NodiH.Count; j++)
                    {
                        TermNet.TNodo Nodo = schema.NodiH[j - 1];
                        mode.view.setTooltip("n" + Nodo.num.ToString() + " (" + Nodo.linkName + ") H=" + Nodo.H.ToString("0.####"));
                        mode.cadView().addBlock3d(Nodo.x, Nodo.y, Nodo.z, punto1, 1.0, 1.0, 0.0, "", false);
                    }
                    for (int j = 1; j <= schema.Tratti.Count; j++)
                    {
                        TermNet.TTratto Tratto = schema.Tratti[j - 1];
                        TermNet.TNodo Nodo1 = schema.GetNodo(Tratto.num1);
                        TermNet.TNodo Nodo2 = schema.GetNodo(Tratto.num2);
                        // A pipe whose end node cannot be found is not drawn.
                        if (Nodo1 != null && Nodo2 != null)
                        {
                            string lab = "t" + Tratto.num.ToString() + " (" + Tratto.linkName;
                            lab = lab + ")\rn" + Nodo1.num.ToString() + "(" + Nodo1.linkName;
                            lab = lab + ")-> n" + Nodo2.num.ToString() + "(" + Nodo2.linkName;
                            lab = lab + ")\rL=" + Tratto.L.ToString("0.##");
                            // The tooltip shows the diameter converted back to mm and the flow
                            // converted to l/h. D = 0.02 shows as 20, and Q = 2.78e-5 shows about
                            // 100.
                            lab = lab + " D=" + (Tratto.D * 1000.0).ToString();
                            lab = lab + " Q=" + (Tratto.Q * 1000.0 * 3600.0).ToString("0.####");
                            mode.view.setTooltip(lab);
                            mode.cadView().setColor(Tratto.color);
                            mode.cadView().polyline3DStart(csiColor.byLayer, "", 2);
                            mode.cadView().polyline3DAdd(Nodo1.x, Nodo1.y, Nodo1.z);
                            mode.cadView().polyline3DAdd(Nodo2.x, Nodo2.y, Nodo2.z);
                            mode.cadView().polyline3DEnd(false);
                            // The color is reset to byLayer after each pipe so later drawing is
                            // not tinted with this pipe's color.
                            mode.cadView().setColor(csiColor.byLayer);
                        }
                    }
                }

            }
        }

        public override string find(object sender, string varname, string value)
        {
            // The search value is returned unchanged, whatever varname is.
            return value;
        }
        #endregion

        static List<string> _listTree = new List<string>();
    }
}
