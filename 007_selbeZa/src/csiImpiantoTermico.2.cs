/*
 * Models a thermal heating plant: it builds floors and risers from wizard data, checks the plant
 * elements, assigns heat loads to rooms, sizes radiators and runs the hydraulic calculation. The
 * calculation runs four steps in order. initResult resets results, and makeSchema turns each
 * generator with its risers, collectors, branches and terminals into a TermNet of nodes and
 * segments. calculateSchema then solves every net, and updateModel writes flows, pressure drops,
 * temperatures and effective power back to the elements. Check, load, sizing and calculation all
 * report through the component's shared message list and executeProcess progress value, clearing
 * the messages first. Printing fills docx templates through csiPrintDocument, and the property
 * region exposes settings and element counts through component-model attributes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace selbeZa
{
    public class csiImpiantoTermico : csiImpianto
    {
        //categorie di dati
        private const string catRiscaldamento = "B) Riscaldamento";
        private const string catACS = "C) ACS";
        private const string catElementi = "E) Elementi";
        private const string catStatistiche = "S) Statistiche";


        /// <summary>
        /// Passes index 0 to the base and never calls init(), so maxElemCaloriferi keeps whatever
        /// value is stored. The other constructors call init() either always or only when bInit is
        /// true.
        /// </summary>
        public csiImpiantoTermico(csiComponent component) : base(component, 0)
        {
        }
        public csiImpiantoTermico(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiImpiantoTermico(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void init()
        {
            base.init();
            // A stored zero is treated as unset and becomes 24, the cap that dimensionaCalorifero
            // uses when adding elements.
            if (maxElemCaloriferi == 0) maxElemCaloriferi = 24;
        }
        /// <summary>
        /// Starts the wizard with an autonomous plant and no thermal risers. setWizardData reads
        /// the same csiWizardDataImpianto type back.
        /// </summary>
        public override object getWizardData() {
            csiWizardDataImpianto dati = new csiWizardDataImpianto(component);
            dati.bCentralizzato = false;
            dati.NumMontantiTermico = 0;
            return dati;
        }
        public override void setWizardData(object data) {
            //precedenti
            csiWizardDataImpianto dati = (csiWizardDataImpianto)data;
            // Mode 0 selects "Schema" and any other value selects "Modello". makeSchema,
            // setWizardData and updateSchema all branch on this Modalita string.
            if (dati.mode == 0)
                setVar("Modalita", "Schema");
            else
                setVar("Modalita", "Modello");
            // The wizard choice goes straight into the centralizzato property.
            // printRelazioneCalcolo later uses it to pick the "a" or "b" template.
            centralizzato = dati.bCentralizzato;
            //svuoto oggetti
            component.clearData(400);
            component.clearData(407);
            component.clearData(550);
            component.clearData(124);
            component.clearData(542);
            component.clearData(549);
            component.clearData(535);
            component.clearData(552);
            component.clearData(143);
            //piani
            for (int i = 1; i <= dati.NumPiani; i++) {
                // Floors are named from zero, and the first one is renamed. For NumPiani = 3 the
                // loop creates PianoTerra, Piano1 and Piano2, because "Piano0" is replaced on the
                // first pass.
                string nome = "Piano" + (i - 1).ToString();
                if (i == 1) nome = "PianoTerra";
                csiPiano piano = csiPiano.add(component, nome);
            }
            //schema
            if (Modalita.Equals("Schema")) {
                for (int i = 1; i <= dati.NumMontantiTermico; i++)
                    csiColonnaMontanteTermico.addToSchema(component,"");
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
            return csiObject.enumElements.ImpiantoTermico;
        }
        public override int getIcon(int mode)
        {
            return 1089;
        }
        /// <summary>
        /// comandi da presentare al click col destro
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, csiActionCommand> getCommands() {
            // The base class may return null. Falling back to an empty dictionary lets
            // getCommandKey search the result without a null check.
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            if (object.Equals(commands, null))
                commands = new Dictionary<string, csiActionCommand>();
            return commands;
        }
        /// <summary>
        /// eseguo il comando preso dal menu
        /// </summary>
        /// <param name="action"></param>
        /// <returns>true se ha eseguito l'azione</returns>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3) {
            // Turns the menu action number into its command key. The two plant commands run their
            // method as a delegate inside the calculation process, which shows feedback, and
            // report that they handled the action. Every other key falls through to the base
            // class.
            string command = component.getCommandKey(getCommands(),action);
            if (command.Equals("Assegna carichi")) {
                csiActionCommand comando = new csiActionCommand(component, sender); 
                comando.CalculateProcess("Assegna carichi", AssegnaCarichi, 0);//avvio il comando nel processo di calcolo con feedback
                return true;
            } else if (command.Equals("Dimensiona caloriferi")) {
                csiActionCommand comando = new csiActionCommand(component, sender);
                comando.CalculateProcess("Dimensiona caloriferi", DimensionaCaloriferi, 0);//avvio il comando nel processo di calcolo con feedback
                return true;
            } else
                return base.ExecuteAction(sender, action, param1 , param2, param3);
                
        }
        /// <summary>
        /// effettua il check del progetto preliminare del modello corrente
        /// </summary>
        /// <returns></returns>
        public override List<csiObjectMsgLink> check(int mode)
        {
            // Lists the element types whose checks are run. The last two entries are raw type ids
            // used as given.
            int[] tipi = new int[] { csiObject.enumElements.Calorifero,
                                     csiObject.enumElements.PannelloRadiante,
                                     csiObject.enumElements.DiramazioneTermica,
                                     csiObject.enumElements.ColonnaMontanteTermico,
                                     csiObject.enumElements.CollettoreTermico,
                                     124,
                                     143};
            // The check uses the progress band from 10 to 80 and then jumps to 100 at the end.
            component.executeProcessLabel = "Check elementi";
            component.executeProcess = 10;
            component.clearMessages();
            int totOggetti = 0;
            // This first pass only counts objects, giving the denominator for the progress bar in
            // the second pass.
            for (int itipo = 1; itipo <= tipi.Length; itipo++)
                totOggetti += component.getDataCount(tipi[itipo - 1]);
            csiDrawMode dm = new csiDrawMode();

            int ncount = 0;
            for (int itipo = 1; itipo <= tipi.Length; itipo++) {
                int count = component.getDataCount(tipi[itipo - 1]);
                for (int i = 1; i <= count; i++) {
                    // Disabled elements skip both the check and the ncount counter.
                    csiProduct elem = (csiProduct)component.getObject(tipi[itipo - 1], i, true);
                    if (elem.Disabilitato) continue;
                    csiCheck check = elem.getCheck(csiObject.checkMode.verify);
                    if (!object.Equals(check, null)) {
                        // A failed check becomes a warning linked to the element's type and ID, so
                        // the message can lead back to the object.
                        if (!check.bResult) component.addWarning("Warning: " + elem.getLinkName() + " " + check.status, elem.csiType(), elem.ID);
                    }
                    ncount++;
                    //aggiorno il processo
                    component.executeProcessLabel = "Check elementi (" + ncount.ToString() + "/" + totOggetti.ToString() +")";
                    // Progress is 10 + ncount / totOggetti × 70. For 35 of 50 elements that is 10
                    // + 49 = 59. The division runs only inside the loop, which needs at least one
                    // object, so totOggetti is not zero here.
                    component.executeProcess = 10 + Convert.ToInt16((Convert.ToDouble(ncount) / totOggetti) * 100 * 0.7);//il 70% al check
                }//next i
                // Adds one summary line per type that has objects, such as the list name followed
                // by " n.12". The count includes disabled elements.
                if (count > 0)
                    component.addMessage(component.getObject(tipi[itipo - 1]).objectListName() + " n." + count.ToString());
            }
            // These counts cover every message gathered since clearMessages, including warnings
            // added by the loop above.
            int warning = component.getCountMessages(csiObjectMsgLink.Tipo.warning);
            int errori = component.getCountMessages(csiObjectMsgLink.Tipo.error);
            if (warning > 0 || errori > 0)
                component.addWarning("WARNING(" + warning.ToString() + ") ERROR(" + errori.ToString() + "): prima di effettuare il calcolo modificare gli elementi di progetto");
            else
                component.addWarning("Controllo elementi di progetto superato");
            component.executeProcessLabel = "Controllo effettuato";
            component.executeProcess = 100;
            return component.messages;
        }

        /// <summary>
        /// aggiorna le statistiche
        /// </summary>
        public override void updateStatistiche()
        {
            // For each statistic, stores the second entry of the array returned by
            // getStatisticData2. A null result leaves the earlier value of QCaloriferi, Qpannelli
            // or LDiramazioni in place.
            double[] valori = component.getStatisticData2(csiObject.enumElements.Calorifero, "Qcalc");
            if (valori != null)
                setVar("QCaloriferi", valori[1]);
            valori = component.getStatisticData2(csiObject.enumElements.PannelloRadiante, "Qcalc");
            if (valori != null)
                setVar("Qpannelli", valori[1]);
            valori = component.getStatisticData2(csiObject.enumElements.DiramazioneTermica, "lunghezza_calc");
            if (valori != null)
                setVar("LDiramazioni", valori[1]);
        }

        /// <summary>
        /// esegue l'assegnazione ai vani del fabbisogno
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public List<csiObjectMsgLink> AssegnaCarichi(int mode) {
            // Runs from ExecuteAction through CalculateProcess. It assigns loads to every room,
            // moves progress from 30 to 100, and ends with a summary message built from the
            // warning and error counts.
            component.clearMessages();
            component.addMessage("#ASSEGNAZIONE CARICHI TERMICI AI VANI");
            component.executeProcessLabel = "Assegna carichi ai vani";
            component.executeProcess = 30;
            // An empty floor name tells assegnaQVani to take rooms from all floors.
            assegnaQVani("");//assegno a tutti
            component.executeProcess = 80;
            component.executeProcess = 100;
            component.executeProcessLabel = "";
            int warning = component.getCountMessages(csiObjectMsgLink.Tipo.warning);
            int errori = component.getCountMessages(csiObjectMsgLink.Tipo.error);
            if (warning > 0 || errori > 0)
                component.addWarning("WARNING(" + warning.ToString() + ") ERROR(" + errori.ToString() + "): sono presenti warning/errori");
            else
                component.addWarning("Assegnazione eseguita");
            return component.messages;
        }
        /// <summary>
        /// esegue il dimensionamento dei caloriferi dei vani
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public List<csiObjectMsgLink> DimensionaCaloriferi(int mode) {
            // Runs from ExecuteAction through CalculateProcess. The two informational messages
            // state what the user must already have done: rooms need loads and radiators must be
            // placed.
            component.clearMessages();
            component.addMessage("#DIMENSIONAMENTO CALORIFERI");
            component.executeProcess = 30;
            component.addMessage("I vani devono avere già assegnato il carico termico");
            component.addMessage("I caloriferi devono essere già posizionati in ogni vano");
            // A yes answer overwrites every radiator's Qfab with an equal share of its room's
            // Qtermico before sizing. A no keeps each radiator's own Qfab. Either way all rooms on
            // all floors are sized.
            if (csiActionCommand.ShowQueryYesNo(component, this, "Riassegno i Q dei caloriferi")) {
                component.addMessage("Il carico termico del vano viene distribuito equamente tra i caloriferi ubicati nel vano stesso");
                dimensionaCaloriferiVani("", true);//per tutti
            } else {
                component.addMessage("Verranno utilizzati i carichi assegnati ad ogni calorifero");
                dimensionaCaloriferiVani("", false);//per tutti
            }
            component.executeProcess = 80;
            component.executeProcess = 100;
            component.executeProcessLabel = "";
            int warning = component.getCountMessages(csiObjectMsgLink.Tipo.warning);
            int errori = component.getCountMessages(csiObjectMsgLink.Tipo.error);
            if (warning > 0 || errori > 0)
                component.addWarning("WARNING(" + warning.ToString() + ") ERROR(" + errori.ToString() + "): sono presenti warning/errori");
            else
                component.addWarning("Dimensionamento eseguito");
            return component.messages;
        }
        /// <summary>
        /// effettua il calcolo per il modello corrente
        /// 1) inizializzo i valori calcolati
        ///  -collettori: Tm, Tr, DHmax, DHc, G
        ///  -dirazioni: G, DH, DH_m, T, V
        /// 2) creazione dello schema di calcolo mandata, ritorno
        /// 3) esecuzione del calcolo delle reti
        /// 4) aggiorno i risultati nei singoli componenti
        /// 5) effettuo le verifiche
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override List<csiObjectMsgLink> calculate(int mode)
        {
            // Calcolato turns true only after every step has finished. If anything in between
            // throws, it stays false, and printRelazioneCalcolo then asks before printing.
            Calcolato = false;
            component.loglevel = 3;
            component.clearMessages();
            //inizio
            component.addMessage("1) INIZIALIZZAZIONE");
            component.executeProcessLabel = "INIZIALIZZAZIONE";
            // The steps must run in this order. makeSchema reads collector temperatures and may
            // rewrite branch Kv values, calculateSchema solves the nets that makeSchema returned,
            // and updateModel reads the solved values out of those same nets.
            initResult();
            component.executeProcess = 10;
            component.addMessage("2) CREAZIONE SCHEMA DI CALCOLO");
            component.executeProcessLabel = "CREAZIONE SCHEMA DI CALCOLO";
            List<TermNet> list = makeSchema();
            component.executeProcess = 30;
            component.addMessage("3) ELABORAZIONE DELLO SCHEMA");
            component.executeProcessLabel = "ELABORAZIONE DELLO SCHEMA";
            calculateSchema(list);
            component.executeProcess = 60;
            component.addMessage("4) AGGIORNAMENTO DEL MODELLO E VERIFICA ELEMENTI");
            component.executeProcessLabel = "AGGIORNAMENTO DEL MODELLO E VERIFICA ELEMENTI";
            updateModel(list);
            component.executeProcess = 100;
            component.executeProcessLabel = "";
            int warning = component.getCountMessages(csiObjectMsgLink.Tipo.warning);
            int errori = component.getCountMessages(csiObjectMsgLink.Tipo.error);
            if (warning > 0 || errori > 0)
                component.addWarning("WARNING(" + warning.ToString() + ") ERROR(" + errori.ToString() + "): sono presenti warning/errori");
            else
                component.addWarning("Verifica eseguita");
            Calcolato = true;
            return component.messages;
        }

        /// <summary>
        /// ritorna un vettore di positivi composto dagli elementi di impianto
        /// ubicati fra un generatore e il collettore di mandata relativo
        /// </summary>
        /// <param name="generatore">Generatore</param>
        /// <param name="collettore">Collettore di mandata</param>
        /// <returns></returns>
        public ICsiElementoImpianto[] getElementiFromGeneratoreToCollettore(ICsiElementoImpianto generatore, ICsiElementoImpianto collettore) {
            // Walks backwards from the collector through getImpiantoPrevious. It stops at the
            // given generator, matched by link name, at any other generator, or at the end of the
            // chain; none of these stopping elements is included.
            List<ICsiElementoImpianto> elems = new List<ICsiElementoImpianto>();
            for (ICsiElementoImpianto elem = collettore.getImpiantoPrevious(); elem != null; elem = elem.getImpiantoPrevious()) {
                if (object.Equals(elem, null)) break;//non ho trovato il generatore
                if (elem.getLinkName() == generatore.getLinkName()) break;
                if (elem.csiType() == csiObject.enumElements.Generatore) break;
                elems.Add(elem);
            }
            // Reversing puts the list in generator-to-collector order. For the chain Generator →
            // D1 → R1 → D2 → Collector the walk collects [D2, R1, D1] and returns [D1, R1, D2].
            elems.Reverse();
            return elems.ToArray();
        }
        /// <summary>
        /// ritorna un vettore di positivi composto dagli elementi di impianto
        /// ubicati fra il collettore di ritorno  e il generatore relativo
        /// </summary>
        /// <param name="generatore">Generatore</param>
        /// <param name="collettore">Collettore di ritorno</param>
        /// <returns></returns>
        public ICsiElementoImpianto[] getElementiFromCollettoreToGeneratore(ICsiElementoImpianto collettore, ICsiElementoImpianto generatore) {
            List<ICsiElementoImpianto> elems = new List<ICsiElementoImpianto>();
            // Walks forward from the return collector through getImpiantoNext. The list is already
            // in collector-to-generator order, so it needs no reversal, and it stops on the same
            // conditions as the supply walk.
            for (ICsiElementoImpianto elem = collettore.getImpiantoNext(); !object.Equals(elem, null); elem = elem.getImpiantoNext()) {
                if (object.Equals(elem, null)) break;//non ho trovato il generatore
                if (elem.getLinkName() == generatore.getLinkName()) break;
                if (elem.csiType() == csiObject.enumElements.Generatore) break;
                elems.Add(elem);
            }
            return elems.ToArray();
        }

        /// <summary>
        /// inizializza i valori dei componenti relativi ai calcoli
        /// </summary>
        public override void initResult()
        {
            // Calls component.initResult on every type whose results the calculation writes:
            // generators, branches, risers, collectors, fittings and both kinds of terminal.
            component.initResult(component.getObjects(csiObject.enumElements.Generatore));
            component.initResult(component.getObjects(csiObject.enumElements.DiramazioneTermica));
            component.initResult(component.getObjects(csiObject.enumElements.ColonnaMontanteTermico));
            component.initResult(component.getObjects(csiObject.enumElements.CollettoreTermico));
            component.initResult(component.getObjects(csiObject.enumElements.Raccordo));
            component.initResult(component.getObjects(csiObject.enumElements.Calorifero));
            component.initResult(component.getObjects(csiObject.enumElements.PannelloRadiante));
        }
        /// <summary>
        /// ritorna la portata dei terminali di impianto
        /// </summary>
        /// <param name="terminale"></param>
        /// <param name="DT">Salto termico del terminale</param>
        /// <returns></returns>
        private double getGTerminale(csiObject terminale, double DT) {

            // Turns a terminal's Qfab into a flow for the given temperature drop. A calorifero
            // with Qfab 1163 and DT 10 gives 1163 / 1.163 / 10 = 100. A pannello first adds 10 %,
            // giving 110. Any other type gives 0, so it adds no flow.
            switch (terminale.csiType()) {
                case csiObject.enumElements.Calorifero: {
                        return terminale.getVarD("Qfab") / 1.163 / DT;
                    }
                case csiObject.enumElements.PannelloRadiante: {
                        //per ora calcolo la potenza pari a Qfab e incremento del 10% per recuperare il lavoro dei terminali
                        double Pemis = terminale.getVarD("Qfab") * 1.1;
                        return Pemis / 1.163 / DT;
                    }
            }
            return 0;
        }
        /// <summary>
        /// ritorna la potenza effettiva dei terminali
        /// </summary>
        /// <param name="terminale"></param>
        /// <param name="G">Portata del terminale</param>
        /// <returns></returns>
        private double getQeTerminale(csiObject terminale,double G) {

            // Works the other way: power from flow, using the same 1.163 factor with a fixed drop
            // of 10 for a calorifero and 5 for a pannello. A pannello with G = 100 gives 100 ×
            // 1.163 × 5 × 0.9 ≈ 523.4. Other types give 0.
            switch (terminale.csiType()) {
                case csiObject.enumElements.Calorifero: {
                        double DT = 10;
                        double Qeff = G * 1.163 * DT;
                        return Qeff;
                    }
                case csiObject.enumElements.PannelloRadiante: {
                        double DT = 5;
                        double Qeff = G * 1.163 * DT;
                        //scorporo le probabili perdite di circa il 10%
                        return Qeff * 0.9;
                    }
            }
            return 0;
        }
        /// <summary>
        /// aggiorna il generatore usato per fare il calcolo
        /// </summary>
        public void updateGeneratoreCollettori()
        {
            // Follows each collector back through getImpiantoPrevious to the first generator and
            // stores that generator's link name in the collector's "Generatore" variable.
            // makeSchema then selects collectors by this variable, so it must run first. A
            // collector with no generator upstream keeps its old value.
            csiObject[] arColl = component.getObjects(csiObject.enumElements.CollettoreTermico);
            if (arColl != null) {
                foreach (csiObject coll in arColl) {
                    csiCollettoreTermico collettore = coll as csiCollettoreTermico;
                    for (ICsiElementoImpianto ele = collettore.getImpiantoPrevious(); ele != null; ele = ele.getImpiantoPrevious()) {
                        if (ele.csiType() == csiObject.enumElements.Generatore) {
                            collettore.setVar("Generatore", ele.getLinkName());
                            break;
                        }
                    }
                }
            }
        }        
        /// <summary>
        /// crea lo/gli schema/i di calcolo sulla base dei dati, lo ritorna sotto forma di lista
        /// </summary>
        public List<TermNet> makeSchema() {
            // nelem is 4 in schema mode and 0 otherwise. It is passed to every getImpiantoPoint
            // call to choose which point of an element becomes a node.
            int nelem = 0;
            if (Modalita == "Schema") nelem = 4;
            // These are declared outside the generator loop. G, Tm and Tr therefore carry over
            // from one generator's collectors to the next, and DT starts at 10 only for the first.
            double G = 0, Tm = 0, Tr = 0, Tmax = 0, Tmin = 0, DT = 10;
            double Ytra = 0, CW = 0, D = 0;
            double H = 0, Kv = 0, csiLoc = 0;
            TermNet.TTratto tt = null;
            TermNet.TNodo TN = null;
            List<TermNet> TNList = new List<TermNet>();
            //Ricerco nel dataset i piani del modello corrente
            csiObject[] Pianis = component.getObjectsFS(csiObject.enumElements.Piano, "", "quota_pc");
            //Ricerca dei generatori dell'impianto corrente
            csiObject[] Genstemp = component.getObjects(csiObject.enumElements.Generatore);
            //se il modello non è aggiornato il collettore è senza generatore
            updateGeneratoreCollettori();
            //studio i generatori raggruppando
            if (Genstemp != null) {
                // Each generator gets its own TermNet, and the list comes back in generator order.
                // calculateSchema names its logs after this order.
                foreach (csiObject genobj in Genstemp) {
                    point3D p = ((ICsiElementoImpianto)genobj).getImpiantoPoint(nelem);
                    TermNet TN1 = new TermNet(true);
                    TNList.Add(TN1);
                    TN1.Formula = 0;
                    // The generator's supply end is an H node with value 0, named with "_m". The
                    // return end is a Q node 0.3 higher, named with "_r". updateModel relies on
                    // these suffixes. The Q given here holds whatever G had at this moment and is
                    // replaced at the end of the generator.
                    int n1 = TN1.addNodoH(p,  0, genobj.getLinkName() + "_m", genobj.csiType());
                    p.z = p.z + 0.3;
                    int n2 = TN1.addNodoQ(p, G / 3600.0D,genobj.getLinkName() + "_r", genobj.csiType());
                    //ricerco anche gli elementi montanti di questo impianto nella dataset colonne montanti
                    csiObject[] arColonneTermo = component.getObjects(csiObject.enumElements.ColonnaMontanteTermico);
                    if (arColonneTermo != null && Pianis != null) {
                        foreach (csiObject COTobj in arColonneTermo) {
                            int nodH = 0;
                            int nodL = 0;
                            // Per-riser values for the segments below: La is added to the length,
                            // and Kv and csiLoc are copied onto each segment. A zero Kcw from the
                            // type falls back to 0.005.
                            csiColonnaMontanteTermico cot = COTobj as csiColonnaMontanteTermico;
                            Ytra = cot.getVarD("La");
                            Kv = cot.getVarD("Kv");
                            csiLoc = cot.getVarD("csiLoc");
                            CW = cot.getTipologia().getParameter("Kcw");
                            if (CW == 0) CW = 0.005;//default
                            for (int k = 1; k <= Pianis.Length; k++) {
                                csiObject piano = Pianis[k - 1];
                                // Each floor that the riser crosses gets one node at that floor's
                                // quota_pc height, named riser link name + "_" + floor Nome. The
                                // supply and return paths later use this name to jump onto the
                                // riser.
                                if (cot.isInPiano((csiPiano)piano)) {
                                    p = ((ICsiElementoImpianto)cot).getImpiantoPoint(nelem);
                                    p.z = piano.getVarD("quota_pc");
                                    nodH = TN1.addNodoQ(p, 0, cot.getLinkName() + "_" + piano.getVarS("Nome"), cot.csiType());
                                    // Consecutive riser nodes are joined by a segment. For a riser
                                    // on floors 1 to 3 this makes nodes a, b and c and the
                                    // segments a→b and b→c. The nodL > 0 test skips the first
                                    // floor the riser reaches when that floor is not the first
                                    // one.
                                    if (k >= 2) {
                                        if (nodH > 0 && nodL > 0) {
                                            tt = TN1.addTrattoMontante(nodL, nodH, cot.lunghezza_calc + Ytra, cot.diametro_interno / 1000.0D, 0, cot.getLinkName(), cot.csiType());
                                            tt.setFormulaCW(CW);
                                            tt.color = csiColor.red;
                                            // Tm here is whatever the previous collector left,
                                            // which is 0 for the first generator.
                                            tt.T = Tm;
                                            tt.Kv = Kv;
                                            tt.csiLoc = csiLoc;
                                        }
                                    }
                                    nodL = nodH;
                                }
                            }
                        }
                    }
                    //cerco i collettori di questo impianto
                    csiObject[] Colls = component.getObjects(csiObject.enumElements.CollettoreTermico, "Generatore", genobj.getLinkName());
                    if (Colls != null) {
                        foreach (csiObject CO in Colls) {
                            p = ((ICsiElementoImpianto)CO).getImpiantoPoint(nelem);
                            // Each collector becomes a supply node ("_m") and a return node ("_r")
                            // placed 0.5 below it. The terminal segments run between these two
                            // nodes.
                            int nodi = TN1.addNodoQ(p, CO.getLinkName() + "_m", CO.csiType());
                            p.z = p.z - 0.5;
                            int nodu = TN1.addNodoQ(p,  CO.getLinkName() + "_r", CO.csiType());
                            csiCollettoreTermico coll = (csiCollettoreTermico)CO;
                            Tm = coll.getVarD("Tm");
                            Tr = coll.getVarD("Tr");
                            // DT must lie in (0, 50]. Tm 70 and Tr 55 give DT 15. A collector
                            // outside the range gets an error, and its terminals and its supply
                            // and return paths are left out of the net.
                            DT = Tm - Tr;
                            if (DT <= 0 || DT > 50) { //controllo di sicurezza
                                component.addError("ERRORE: Collettore " + coll.getLinkName() + " DT fuori limite: " + DT.ToString("0.##"), coll.csiType(), coll.ID);
                            } else {
                                if (Tm > Tmax)
                                    Tmax = Tm;
                                if (Tr < Tmin)
                                    Tmin = Tr;
                                component.addMessage("Collettore " + coll.getLinkName() + " Tmax=" + Tm.ToString("0.##") + " DT=" + DT.ToString("0.##"), coll.csiType(), coll.ID);
                                if (!Regolazione)
                                    component.addMessage("collettore " + CO.getLinkName());
                                else
                                    component.addMessage("collettore " + CO.getLinkName() + " DHprogetto=" + coll.DHprg.ToString("0.##") + " kPa");
                                // Takes the collector's branches whose Origine is this collector
                                // and whose Tipo is "mandata/ritorno". Each one is modelled as a
                                // single segment from the supply node to the return node.
                                csiObject[] Dirs = component.getObjects(csiObject.enumElements.DiramazioneTermica, "Origine", CO.getLinkName(), "Tipo", "mandata/ritorno", false);
                                if (Dirs != null) {
                                    foreach (csiObject Dir in Dirs) {
                                        csiDiramazioneTermico Dm = (csiDiramazioneTermico)Dir;
                                        // The branch's Recapito is looked up among the types that
                                        // the branch allows as an end point. A branch whose
                                        // terminal is not found adds no segment and no flow.
                                        csiProduct el = (csiProduct)component.getElementoByLinkName(Dm.getTipiRecapito().ToArray(),Dm.Recapito);
                                        if (!object.Equals(el, null)) {
                                            D = 0;
                                            //ricerco il valore della G: la formula è riferita al DT collettore per tutti i terminali
                                            double Qfab = el.getVarD("Qfab");
                                            // A terminal with no Qfab only gets a warning. It adds
                                            // no segment and no flow, but it is still counted in
                                            // Circuiti below.
                                            if (Qfab == 0)
                                                component.addWarning("Il terminale <" + el.getLinkName() + "> non ha un fabbisogno assegnato", el.csiType(), el.ID);
                                            else {
                                                //ricavo la G
                                                double G1 = getGTerminale(el, DT);
                                                //Gt è la portata in m3
                                                double Gt = G1 / 3600.0 / 1000.0;
                                                Ytra = Dm.getVarD("La");
                                                Kv = Dm.getVarD("Kv");
                                                csiLoc = Dm.getVarD("csiLoc");
                                                CW = Dm.getTipologia().getParameter("Kcw");
                                                if (CW == 0) CW = 0.005;//default
                                                // The length counts the branch twice, once for
                                                // supply and once for return, plus La. The segment
                                                // takes the terminal's link name and type, and
                                                // updateModel uses them to find the terminal again.
                                                tt = TN1.addTratto(nodi, nodu, Dm.lunghezza_calc * 2 + Ytra, Dm.diametro_interno / 1000.0D, 0, el.getLinkName(), el.csiType());
                                                tt.setFormulaCW(CW);
                                                // The water temperature of a terminal segment is the
                                                // collector average. Tm 70 and Tr 55 give 62.5.
                                                tt.T = (Tm + Tr) / 2;
                                                tt.csiLoc = csiLoc;
                                                tt.potenza = el.getVarD("Qfab") / 1.163;
                                                tt.color = csiColor.grey;
                                                //incremento della portata
                                                D += tt.getR(Gt);
                                                H = D * Math.Pow(Gt,2) * 10;
                                                //effettua la regolazione del Kv della diramazione
                                                double deltaPtermico;
                                                // The collector's design drop (in kPa) is divided by
                                                // 10 to match the net's scale. The part the pipe
                                                // already uses, D × Gt², is subtracted, and the rest
                                                // per Gt² is turned into a Kv. For DHprg 20,
                                                // dHmandata is 2; if D × Gt² is 0.5, Kv comes from
                                                // 1.5 / Gt². A negative rest sets Kv to 0.
                                                if (coll.DHprg > 0 && Regolazione) {
                                                    double dHmandata = (coll.DHprg / 10.0D);
                                                    double G1_2 = Math.Pow(Gt, 2);
                                                    double correz = D * G1_2;
                                                    double sottraiDH = (dHmandata - correz) / G1_2;
                                                    if (sottraiDH < 0)
                                                        Dm.Kv = 0;
                                                    else {
                                                        // The regulated Kv is rounded to two decimals and
                                                        // written back to the branch, so the calculation
                                                        // changes the model's Kv.
                                                        double kvRegol = Math.Round(tt.getKv(sottraiDH), 2);
                                                        Dm.Kv = kvRegol;
                                                    }
                                                    component.addMessage("-" + Dm.getLinkName() + ": DH=" + H.ToString("0.##") + "-> kv=" + Dm.Kv.ToString("0.##"));
                                                } else {
                                                    component.addMessage("-" + Dm.getLinkName() + ": DH=" + H.ToString("0.##"));
                                                }
                                                // The segment always carries the branch's current
                                                // Kv: the regulated one when regulation ran, the
                                                // stored one otherwise.
                                                tt.Kv = Dm.Kv;//scrivo Kv nel netcalc
                                                //calcolo delle perdite dovute al Kv
                                                deltaPtermico = tt.getR(Gt) * Math.Pow(Gt, 2);
                                                //ricavo la portata del terminale e la aggiungo alla portata del generatore
                                                G += getGTerminale(el, DT);
                                            }
                                        }
                                    }
                                    // Circuiti records how many mandata/ritorno branches start at
                                    // this collector, including those skipped for a missing
                                    // terminal or a zero Qfab.
                                    coll.setVar("Circuiti", Dirs.Length);
                                }
                                // Builds the supply pipe path from the generator's supply node n1
                                // to this collector's supply node.
                                ICsiElementoImpianto[] elems = getElementiFromGeneratoreToCollettore((ICsiElementoImpianto)genobj, (ICsiElementoImpianto)coll);
                                if (elems != null) {
                                    int nodiN = n1;//nodo precedente
                                    int nodiP = 0;//nodo successivo
                                    for (int k = 1; k <= elems.Length; k++) {
                                        ICsiElementoImpianto elem = elems[k - 1];
                                        // Fitting nodes are added first so that the branch
                                        // end-point lookups in the next pass can find them by link
                                        // name.
                                        if (elem.csiType() == csiObject.enumElements.Raccordo) {//per il momento solo delle curve
                                            p = elem.getImpiantoPoint(nelem);
                                            TN1.addNodoQ(p, elem.getLinkName(), elem.csiType());
                                        }
                                    }
                                    for (int k = 1; k <= elems.Length; k++) {
                                        ICsiElementoImpianto elem = elems[k - 1];
                                        if (elem.csiType() == csiObject.enumElements.DiramazioneTermica) {
                                            csiDiramazioneTermico Dm = (csiDiramazioneTermico)elems[k - 1];
                                            Ytra = Dm.getVarD("La");
                                            Kv = Dm.getVarD("Kv");
                                            csiLoc = Dm.getVarD("csiLoc");
                                            CW = Dm.getTipologia().getParameter("Kcw");
                                            if (CW == 0) CW = 0.005;//default
                                            p = csiRappresentazioneMultiLinea.getLastVertex(Dm);
                                            p.z = Dm.getObjPiano().getVarD("quota_pc");
                                            if (k < elems.Length) {
                                                // Finds the node at the end of a branch by trying,
                                                // in turn, its Recapito name, Recapito + "_m" (a
                                                // collector supply) and Recapito + "_" + floor (a
                                                // riser node on that floor).
                                                TN = TN1.findNodoQByLinkName(Dm.Recapito);
                                                if (TN == null) TN = TN1.findNodoQByLinkName(Dm.Recapito + "_m");
                                                if (TN == null) TN = TN1.findNodoQByLinkName(Dm.Recapito + "_" + Dm.Piano);
                                                if (TN != null)
                                                    nodiP = TN.num;
                                                else {
                                                    // An end point that cannot be found gets an error
                                                    // and stops this supply path, so the following
                                                    // elements are not linked.
                                                    component.addError(Dm.getLinkName() + " :impossibile trovare il recapito");
                                                    break;
                                                }
                                            } else {
                                                // The last element of the path always ends at the
                                                // collector's supply node.
                                                nodiP = nodi;
                                            }
                                            tt = TN1.addTratto(nodiN, nodiP, Dm.lunghezza_calc + Ytra, Dm.diametro_interno / 1000.0D, 0, elem.getLinkName(), Dm.csiType());
                                            tt.setFormulaCW(CW);
                                            tt.color = csiColor.red;
                                            tt.T = Tm;
                                            tt.Kv = Kv;
                                            tt.csiLoc = csiLoc;
                                            // Each branch starts where the previous one ended. The
                                            // first starts at the generator's supply node n1.
                                            nodiN = nodiP;
                                        } else if (elem.csiType() == csiObject.enumElements.Raccordo) {
                                            // A fitting that follows a branch renames the node at
                                            // that branch's end and gives it the fitting's type,
                                            // so results and tooltips show the fitting.
                                            if (nodiP > 0) {//curva
                                                TermNet.TNodo nod = TN1.GetNodo(nodiP);
                                                if (nod != null) {
                                                    nod.linkName = elem.getLinkName();
                                                    nod.ot_type = csiObject.enumElements.Raccordo;//metto il tipo reale
                                                }
                                            }
                                        } else if (elem.csiType() == csiObject.enumElements.ColonnaMontanteTermico) {
                                            // A riser moves the start of the next branch to the
                                            // riser node on the floor of the element that follows
                                            // it. This links the path across floors through the
                                            // riser segments.
                                            if (k < elems.Length) {
                                                ICsiElementoImpianto elem1 = elems[k];
                                                if (elem1 != null) {
                                                    string piano = elem1.getNomePiano();
                                                    TN = TN1.findNodoQByLinkName(elem.getLinkName() + "_" + piano);
                                                    if (TN != null) nodiN = TN.num;
                                                }
                                            }
                                        }
                                    }
                                }
                                // The return path mirrors the supply path. It starts at the
                                // collector's return node, looks for "_r" nodes, ends at the
                                // generator's return node n2, and uses Tm − DT, which equals Tr,
                                // as the water temperature.
                                elems = getElementiFromCollettoreToGeneratore((ICsiElementoImpianto)coll, (ICsiElementoImpianto)genobj);
                                if (elems != null) {
                                    int nodiN = nodu;//nodo precedente
                                    int nodiP = 0;//nodo successivo
                                    for (int k = 1; k <= elems.Length; k++) {
                                        ICsiElementoImpianto elem = elems[k - 1];
                                        if (elem.csiType() == csiObject.enumElements.Raccordo) {
                                            p = elem.getImpiantoPoint(nelem);
                                            TN1.addNodoQ(p, elem.getLinkName(), elem.csiType());
                                        }
                                    }
                                    for (int k = 1; k <= elems.Length; k++) {
                                        ICsiElementoImpianto elem = elems[k - 1];
                                        if (elem.csiType() == csiObject.enumElements.DiramazioneTermica) {
                                            csiDiramazioneTermico Dm = (csiDiramazioneTermico)elems[k - 1];
                                            Ytra = Dm.getVarD("La");
                                            Kv = Dm.getVarD("Kv");
                                            csiLoc = Dm.getVarD("csiLoc");
                                            CW = Dm.getTipologia().getParameter("Kcw");
                                            if (CW == 0) CW = 0.005;//default
                                            p = csiRappresentazioneMultiLinea.getLastVertex(Dm);
                                            if (k < elems.Length) {
                                                TN = TN1.findNodoQByLinkName(Dm.Recapito);
                                                if (TN == null) TN = TN1.findNodoQByLinkName(Dm.Recapito + "_r");
                                                if (TN == null) TN = TN1.findNodoQByLinkName(Dm.Recapito + "_" + Dm.Piano);
                                                if (TN != null)
                                                    nodiP = TN.num;
                                                else {
                                                    component.addError(Dm.getLinkName() + " :impossibile trovare il recapito");
                                                    break;
                                                }
                                            } else {
                                                nodiP = n2;
                                            }
                                            tt = TN1.addTratto(nodiN, nodiP, Dm.lunghezza_calc + Ytra, Dm.diametro_interno / 1000.0D, 0, elem.getLinkName(), Dm.csiType());
                                            tt.setFormulaCW(CW);
                                            tt.color = csiColor.blue;
                                            tt.T = Tm - DT;
                                            tt.Kv = Kv;
                                            tt.csiLoc = csiLoc;
                                            nodiN = nodiP;
                                        } else if (elem.csiType() == csiObject.enumElements.Raccordo) {
                                            if (nodiP > 0) {//curva
                                                TermNet.TNodo nod = TN1.GetNodo(nodiP);
                                                if (nod != null) {
                                                    nod.linkName = elem.getLinkName();
                                                    nod.ot_type = csiObject.enumElements.Raccordo;//metto il tipo reale
                                                }
                                            }
                                        } else if (elem.csiType() == csiObject.enumElements.ColonnaMontanteTermico) {
                                            if (k < elems.Length) {
                                                ICsiElementoImpianto elem1 = elems[k];
                                                if (elem1 != null) {
                                                    string piano = elem1.getNomePiano();
                                                    TN = TN1.findNodoQByLinkName(elem.getLinkName() + "_" + piano);
                                                    if (TN != null) nodiN = TN.num;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }//next collettore
                    }
                    // Replaces the Q set when the node was created with the accumulated per-hour G
                    // divided by 3600, so the generator return node carries the total terminal
                    // flow.
                    TN1.GetNodo(n2).Q = G / 3600;
                    // The generator keeps the Tm and Tr of the last collector read for it. If it
                    // has no collectors, the values left over from an earlier generator are kept.
                    genobj.setVar("Tm", Tm);
                    genobj.setVar("Tr", Tr);
                }//next generatore
            }
            return TNList;
        }

        /// <summary>
        /// esegue il calcolo di ogni schema e ne salva il log
        /// </summary>
        /// <param name="_list"></param>
        public void calculateSchema(List<TermNet> _list)
        {
            // A failure in one net becomes an error message, and the remaining nets are still
            // solved. The log is saved even when Calculate throws.
            for (int i = 1; i <= _list.Count; i++) {
                TermNet TN = _list[i - 1];
                try {
                    TN.Calculate(false);
                } catch (Exception e) {
                    component.addError("Errore: " + e.Message);
                }
                // Logs go to the temp folder as g1.net, g2.net and so on, numbered in list order,
                // and overwrite the logs of the previous run.
                TN.saveLog(component.getTempPath() + "g" + i.ToString() + ".net");
            }
        }

        /// <summary>
        /// aggiorna il modello con i risultati del calcolo
        /// </summary>
        /// <param name="_list"></param>
        public void updateModel(List<TermNet> _list)
        {
            // el and ver are reused for every lookup below. Each setVar writes to whatever object
            // was last assigned.
            csiProduct el = null;//caloriferi o pannelli
            csiVerifica ver = null;
            for (int i = 1; i <= _list.Count; i++) {
                TermNet TN = _list[i - 1];
                //cerco il generatore di questo schema
                csiObject genobj = null;
                //cerco il collettore di questo schema
                csiObject clcobj = null;
                for (int n = 1; n <= TN.NodiQ.Count; n++) {
                    TermNet.TNodo nod = TN.NodiQ[n - 1];
                    // Only a collector's "_m" node carries its results. G is the absolute sum of
                    // flows at that node, scaled by 1000 × 3600 back to the units of makeSchema.
                    // DHmax is |H| × 10, and DHc is the ×10 head difference between its "_r" and
                    // "_m" nodes.
                    if (nod.ot_type == csiObject.enumElements.CollettoreTermico && nod.linkName.EndsWith("_m")) {
                        el = (csiProduct)component.getElementByLinkName(nod.ot_type,nod.getLinkName(true));
                        if (el != null) {
                            // clcobj ends up as the last collector found among this net's nodes.
                            // Its Tm is used for all terminals in the net.
                            clcobj = el;
                            el.setVar("G", Math.Abs(TN.getSumQeNodo(nod.num)) * 1000 * 3600);
                            el.setVar("DHmax", Math.Abs(nod.H * 10));
                            TermNet.TNodo n2 = TN.findNodoQByLinkName(el.getLinkName() + "_r");
                            if (n2 != null)
                                el.setVar("DHc", (Math.Abs((n2.H - nod.H) * 10)));
                        }
                    } else if (nod.ot_type == csiObject.enumElements.Generatore) {
                        el = (csiProduct)component.getElementByLinkName(nod.ot_type, nod.getLinkName(true));
                        if (el != null) {
                            genobj = el;
                            // Only the generator's "_r" node, which carries the total flow, sets G
                            // (Q × 3600) and H. The "_m" node only identifies the generator.
                            if (nod.linkName.EndsWith("_r")) {
                                el.setVar("G", nod.Q * 3600);
                                el.setVar("H", Math.Abs(nod.H * 10));
                            }
                        }
                    }
                }
                for (int n = 1; n <= TN.Tratti.Count; n++) {
                    TermNet.TTratto Tt = TN.Tratti[n - 1];
                        if (Tt.ot_type == csiObject.enumElements.DiramazioneTermica) {
                        el = (csiProduct)component.getElementByLinkName(Tt.ot_type, Tt.getLinkName());
                        if (el != null) {
                            el.setVar("G", Tt.Q * 1000 * 3600);
                            el.setVar("DH", Tt.dY * 10);
                            // DH_m is the segment's ×10 drop divided by its length L.
                            el.setVar("DH_m", Tt.dY * 10 / Tt.L);
                            el.setVar("V", Tt.calcV());
                            el.setVar("T", Tt.T);
                            // Verification runs after the results are stored, so getVerifica sees
                            // the new values. Failures become warnings linked to the element.
                            ver = el.getVerifica(0);
                            if (ver != null)
                                if (!ver.bResult) component.addWarning("Warning: " + el.getLinkName() + " " + ver.status, el.csiType(), el.ID);
                        }
                    } else if (Tt.ot_type == csiObject.enumElements.ColonnaMontanteTermico) {
                        el = (csiProduct)component.getElementByLinkName(Tt.ot_type, Tt.getLinkName());
                        if (el != null) {
                            el.setVar("G", Tt.Q * 1000 * 3600);
                            el.setVar("DH", Tt.dY * 10);
                            el.setVar("DH_m", Tt.dY * 10 / Tt.L);
                            el.setVar("V", Tt.calcV());
                            el.setVar("T", Tt.T);
                            ver = el.getVerifica(0);
                            if (ver != null)
                                if (!ver.bResult) component.addWarning("Warning: " + el.getLinkName() + " " + ver.status, el.csiType(), el.ID);
                        }
                    } else if (Tt.ot_type == csiObject.enumElements.Calorifero || Tt.ot_type == csiObject.enumElements.PannelloRadiante) {
                        // Terminal segments are named after their calorifero or pannello (see
                        // makeSchema), so the terminal is found by the segment's link name.
                        el = (csiProduct)component.getElementByLinkName(Tt.ot_type, Tt.getLinkName());
                        if (el != null) {
                            double Qabb_fabb = el.getVarD("Qfab");
                            // The flow temperature defaults to 80 for a calorifero and 45 for a
                            // pannello. Any collector found in this net's nodes overrides both
                            // with its Tm.
                            double TmColletttore = 80;
                            if (Tt.ot_type == csiObject.enumElements.PannelloRadiante) TmColletttore = 45;//default
                            if (clcobj != null) TmColletttore = clcobj.getVarD("Tm");//prendo da collettore
                            double Ti = 20;
                            double portata = Tt.Q * 1000 * 3600;
                            // A first DT comes from the design load and the solved flow. Qfab 1163
                            // with portata 100 gives DT 10. The terminal's calcQeff turns this
                            // into an effective power.
                            double DT = Qabb_fabb / 1.163D / portata;
                            double PotenzaEffettiva = 0;
                            double DHm = Tt.calcV();
                            csiDiramazioneTermico Dir = null;
                            if (Tt.ot_type == csiObject.enumElements.Calorifero) {
                                csiCalorifero cal = (csiCalorifero)el;
                                PotenzaEffettiva = cal.calcQeff(TmColletttore, DT, Ti);
                            } else {
                                csiPannelloRadiante rad = (csiPannelloRadiante)el;
                                PotenzaEffettiva = rad.calcQeff(TmColletttore, DT, Ti);
                            }
                            // DT is recomputed from the effective power. If calcQeff returns 1000
                            // with portata 100, DTcalc becomes 1000 / 1.163 / 100 ≈ 8.6.
                            DT = PotenzaEffettiva / 1.163D / portata;
                            el.setVar("Gcalc", portata);
                            el.setVar("Qcalc", PotenzaEffettiva);
                            el.setVar("DTcalc", DT);
                            //aggiorno la verifica sulla base del DT
                           ver = el.getVerifica(0);
                            if(ver!=null)
                                if (!ver.bResult) component.addWarning("Warning: " + el.getLinkName() + " " + ver.status, el.csiType(), el.ID);
                            // The branch feeding the terminal is found by its Recapito and gets
                            // the same segment results as the terminal segment.
                            Dir = (csiDiramazioneTermico)component.getObject(csiObject.enumElements.DiramazioneTermica, "Recapito", Tt.getLinkName());
                            if (Dir != null) {
                                Dir.setVar("G", Tt.Q * 1000 * 3600);
                                Dir.setVar("DH", Tt.dY * 10);
                                Dir.setVar("DH_m", Tt.dY * 10 / Tt.L);
                                Dir.setVar("V", Tt.calcV());
                                Dir.setVar("T", Tt.T);
                                ver = Dir.getVerifica(0);
                                if (ver != null)
                                    if (!ver.bResult) component.addWarning("Warning: " + Dir.getLinkName() + " " + ver.status, Dir.csiType(), Dir.ID);
                            }
                        }
                    }
                }//prossimo tratto
            }//schema
            //aggiorno le verifiche dei collegamenti sulle diramazioni
            csiObject[] ardir = component.getObjects(csiObject.enumElements.DiramazioneTermica,"Tipo","mandata/ritorno");
            // A second pass over every mandata/ritorno branch overwrites the branch results above.
            // It uses the terminal's Gcalc and the collector's average temperature, and computes
            // the pressure drop with ImpiantoCollettore.pdC.
            if (ardir != null) {
                foreach (csiObject oda in ardir) {
                    csiDiramazioneTermico dir = oda as csiDiramazioneTermico;
                    ICsiElementoImpianto prec = dir.getOrigine();
                    ICsiElementoImpianto suck = dir.getRecapito();
                    if (suck != null && suck.csiType() == csiObject.enumElements.Calorifero) {
                        csiCalorifero cal = (csiCalorifero)csiObjectLink.getCsiObject(component, suck.getLink());
                        if (cal != null) {
                            // Uses the flow computed for this calorifero instead of the value
                            // taken from the net.
                            dir.setVar("G", cal.Gcalc);//inserisco la mia G al posto del collettore
                            if (prec != null && prec.csiType() == csiObject.enumElements.CollettoreTermico) {
                                csiCollettoreTermico coll = (csiCollettoreTermico)csiObjectLink.getCsiObject(component, prec.getLink());
                                if (coll != null) {
                                    // Collector Tm 80 and Tr 70 give T = 75.
                                    dir.setVar("T", (coll.Tm + coll.Tr) / 2.0);//in media 75
                                    // For a calorifero, pdC gets the inner diameter and its result
                                    // becomes DH_m. DH is DH_m × length × 2 for mandata/ritorno
                                    // branches, counting supply and return.
                                    double kPam = ImpiantoCollettore.pdC(ImpiantoCollettore.rugosità.bassa, dir.T, dir.diametro_interno,dir.G);
                                    dir.setVar("DH_m", kPam);
                                    if (dir.Tipo == "mandata/ritorno") dir.setVar("DH", kPam * dir.lunghezza_calc * 2);
                                    else dir.setVar("DH", kPam * dir.lunghezza_calc);
                                }
                            }
                        }
                    } else if (suck != null && suck.csiType() == csiObject.enumElements.PannelloRadiante) {
                        csiPannelloRadiante rad = (csiPannelloRadiante)csiObjectLink.getCsiObject(component, suck.getLink());
                        if (rad != null) {
                            dir.setVar("G", rad.Gcalc);//inserisco la mia G al posto del collettore
                            if (prec != null && prec.csiType() == csiObject.enumElements.CollettoreTermico) {
                                csiCollettoreTermico coll = (csiCollettoreTermico)csiObjectLink.getCsiObject(component, prec.getLink());
                                if (coll != null) {
                                    dir.setVar("T", (coll.Tm + coll.Tr) / 2.0);//in media 75
                                    // For a pannello, pdC gets dir.diametro, its result is stored
                                    // as DH, and DH_m is DH divided by the length.
                                    double kPam = ImpiantoCollettore.pdC(ImpiantoCollettore.rugosità.bassa, dir.T, dir.diametro, dir.G);
                                    dir.setVar("DH", kPam);
                                    dir.setVar("DH_m", kPam / dir.lunghezza_calc);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// assegna ai vani di ogni piano il fabbisogno in base al volume
        /// </summary>
        public void assegnaQVani(string Piano)
        {
            csiObject[] vani = null;
            // An empty floor name selects every room in the model. Otherwise only the rooms of
            // that floor are taken.
            if (!Piano.Equals("")) vani = component.getObjects(csiObject.enumElements.Vano, "Piano", Piano);
            else vani = component.getObjects(csiObject.enumElements.Vano);
            if (!object.Equals(vani, null)) {
                foreach (csiObject vano in vani)
                    assegnaQVano((csiVano)vano);
                component.addMessage("Assegnato Qtermico a " + vani.Length.ToString() + " vani");
            }
        }
        /// <summary>
        /// assegna al vano il fabbisogno in base al volume
        /// </summary>
        public void assegnaQVano(csiVano vano)
        {
            double volume = vano.getVolume();
            // Load is proportional to volume: a 50 room volume gets Qtermico 50 × 20 = 1000.
            vano.Qtermico = volume * 20;
        }
        /// <summary>
        /// Dimensiona il corpo radiante in base al Qab_Fabbisogno 
        /// </summary>
        public void dimensionaCaloriferiVani(string Piano,bool bRiassegnaQ)
        {
            int n = 0;
            csiObject[] vani = null;
            // An empty floor name selects every room. The total count of sized radiators is
            // reported even when no rooms were found.
            if (!Piano.Equals("")) vani = component.getObjects(csiObject.enumElements.Vano, "Piano", Piano);
            else vani = component.getObjects(csiObject.enumElements.Vano);
            if (!object.Equals(vani, null)) {
                foreach (csiObject vano in vani)
                    n += dimensionaCaloriferiVano((csiVano)vano, bRiassegnaQ);
            }
            component.addMessage("Dimensionati " + n.ToString() + " caloriferi");
        }
        /// <summary>
        /// dimensiona tutti i caloriferi ubicati in un vano
        /// </summary>
        /// <returns>il numero di caloriferi dimensionati</returns>
        public int dimensionaCaloriferiVano(csiVano vano,bool bRiassegnaQ)
        {
            int n = 0;
            csiObject[] caloriferi = null;
            caloriferi = component.getObjects(csiObject.enumElements.Calorifero, "Vano",vano.Nome);
            if (!object.Equals(caloriferi, null) && caloriferi.Length > 0) {
                // The room load is split equally and rounded, with Math.Round's default to-even
                // rule at .5. Qtermico 1000 over 3 radiators gives 333 each. Rooms with no
                // radiators return 0 and change nothing.
                double qcal = Math.Round(vano.Qtermico / caloriferi.Length);
                foreach (csiObject calorifero in caloriferi) {
                    // Qfab is overwritten only on request. Otherwise each radiator is sized
                    // against the Qfab it already has.
                    if (bRiassegnaQ)
                        calorifero.setVar("Qfab", qcal);
                    dimensionaCalorifero((csiCalorifero)calorifero);
                    n++;
                }
            }
            return n;
        }
        /// <summary>
        /// dimensionamento di un calorifero
        /// </summary>
        /// <param name="calorifero"></param>
        public void dimensionaCalorifero(csiCalorifero calorifero)
        {
            // Starts from one element and adds one at a time until Qnom reaches Qfab. The loop
            // stops early once Elementi exceeds maxElemCaloriferi, leaving Qnom below Qfab. With a
            // cap of 24 that happens when Elementi is 25.
            calorifero.Elementi = 1;
            while (calorifero.Qnom < calorifero.Qfab) {//se utilizzo la double in alcuni casi esce un numero < a qfab
                if (calorifero.Elementi > maxElemCaloriferi) return;
                calorifero.Elementi = calorifero.Elementi + 1;
            }
        }
        /// <summary>
        /// effettua la stampa dei documenti
        /// </summary>
        /// <param name="index"></param>
        /// <param name="title"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override string printDocument(int index, string title, int mode)
        {
            csiActionCommand comando = new csiActionCommand(component, this);
            string source = component.getOutputPath();
            // The template is looked up in the output path, under a folder named after the model
            // extension without its first character, as object.Template.<index>.docx.
            string _template = source + component.getModelExt().Substring(1) + @"\" + "object.Template."+index.ToString()+".docx";
            // Index 1 prints the calculation report, 2 refreshes type usage and prints the
            // materials report, and 3 prints the conformity declaration. Any other index does
            // nothing. The method returns an empty string in every case.
            switch (index) {
                //relazione di calcolo
                case 1:
                    comando.PrintProcess(title, printRelazioneCalcolo, _template, mode);
                    break ;
                case 2:
                    component.UpdateUtilizzoTipologie();
                    comando.PrintProcess(title, printRelazioneMateriali, _template, mode);
                    break;
                case 3:
                    comando.PrintProcess(title, printDichiarazioneConformità, _template, mode);
                    break;
            }
            return "";
        }
        /// <summary>
        /// stampa la relazione di calcolo come documento template
        /// </summary>
        /// <param name="template">Template-papersize.Type.(doc|xls)</param>
        /// <param name="mode">0:view,1:edit</param>
        /// <returns>nome del documento creato</returns>
        public string printRelazioneCalcolo(string template, int mode)
        {
            //impianto centralizzato o autonomo
            csiImpiantoTermico impiantoT = (csiImpiantoTermico)component.getObject(csiObject.enumElements.ImpiantoTermico,1);
            // Reads the state of the first ImpiantoTermico in the component rather than this
            // instance. If it is not calculated, the user may stop, which returns an empty name.
            if (!impiantoT.Calcolato) if (!csiActionCommand.ShowQueryYesNo(component,this,"Impianto non calcolato. Proseguire?")) return "";
            //aggiorno le tipologie
            component.UpdateUtilizzoTipologie();
            if (component.cmpTipologie != null)
                component.cmpTipologie.UpdateUtilizzoTipologie();
            // Appends "a" to the template name for an autonomous plant and "b" for a centralized
            // one.
            if(!impiantoT.centralizzato)
                template = ExtPath.AppendTo(template, "a");
            else
                template = ExtPath.AppendTo(template, "b");
            //create new document
            csiPrintDocument doc = new csiPrintDocument(component, impiantoT.objectName(), 1);
            // Mode 0 uses the configured view format, with "pdf" as the default. Any other mode
            // uses the edit format, with "docx" as the default.
            if (mode == 0) doc.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            else doc.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            // The output file sits next to the active model, named after it plus the document
            // title and the chosen extension.
            string output = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione di calcolo." + doc.formatExt;
            // The document must be opened before blocks, tables and text are processed. The steps
            // run in this order so that block conditions are settled before blocks and tables are
            // expanded and variables are replaced.
            doc.open(template);
            doc.setProcess(30);
            //2)condizioni applicazione dei blocchi
            //ritorna una stringa corrispondete al numero del blocco
            doc.testConditionalBlocks(1);
            doc.testConditionalBlocks(2);
            doc.setProcess(50);
            //3)espando tutti i blocchi              
            doc.expandBlocks();
            doc.setProcess(60);
            //2)popolamento delle tabelle
            doc.expandTables(true);
            //4)processo il testo sostituendo variabili con valori, inserendo le immagini
            doc.setProcess(80);
            doc.convertText();
            doc.trim();
            /*=====COMPLETATO=====0 a 100%*/
            doc.setProcess(100);
            doc.close();
            // Moves the produced file to the output name and overwrites any earlier copy. If the
            // copy or delete throws, the generated file's own path is returned instead.
            try {
                File.Copy(doc.getOutput(), output, true);
                File.Delete(doc.getOutput());
                return output;
            } catch {
                return doc.getOutput();
            }
        }

        /// <summary>
        /// stampa la relazione dei materiali come documento template
        /// </summary>
        /// <param name="template">Template-papersize.Type.(doc|xls)</param>
        /// <param name="mode">0:view,1:edit</param>
        /// <returns>nome del documento creato</returns>
        public string printRelazioneMateriali(string template, int mode)
        {
            // Runs the same pipeline as the calculation report, without the plant check and
            // without the "a"/"b" template choice.
            csiPrintDocument doc = new csiPrintDocument(component, "ImpiantoTermico", 1);
            if (mode == 0) doc.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            else doc.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            string output = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione dei materiali." + doc.formatExt;
            doc.open(template);
            doc.setProcess(30);
            //2)condizioni applicazione dei blocchi
            //ritorna una stringa corrispondete al numero del blocco
            doc.testConditionalBlocks();
            doc.setProcess(50);
            //3)espando tutti i blocchi              
            doc.expandBlocks();
            doc.setProcess(60);
            //2)popolamento delle tabelle
            doc.expandTables(true);
            //4)processo il testo sostituendo variabili con valori, inserendo le immagini
            doc.setProcess(80);
            doc.convertText();
            doc.trim();
            /*=====COMPLETATO=====0 a 100%*/
            doc.setProcess(100);
            doc.close();
            try {
                File.Copy(doc.getOutput(), output, true);
                File.Delete(doc.getOutput());
                return output;
            } catch {
                return doc.getOutput();
            }
        }
        /// <summary>
        /// stampa la dichiarazione di conformità
        /// </summary>
        /// <param name="template">Template-papersize.Type.(doc|xls)</param>
        /// <param name="mode">0:view,1:edit</param>
        /// <returns>nome del documento creato</returns>
        public string printDichiarazioneConformità(string template, int mode)
        {
            // Runs the same pipeline again but skips expandBlocks, so only conditional blocks,
            // tables and text are processed.
            csiPrintDocument doc = new csiPrintDocument(component, "DichiarazioneConformità", 1);
            if (mode == 0) doc.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            else doc.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            string output = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Dichiarazione di conformità." + doc.formatExt;
            doc.open(template);
            doc.setProcess(30);
            //2)condizioni applicazione dei blocchi
            //ritorna una stringa corrispondete al numero del blocco
            doc.testConditionalBlocks();
            doc.setProcess(50);
            //2)popolamento delle tabelle
            doc.expandTables(true);
            //4)processo il testo sostituendo variabili con valori, inserendo le immagini
            doc.setProcess(80);
            doc.convertText();
            doc.trim();
            /*=====COMPLETATO=====0 a 100%*/
            doc.setProcess(100);
            doc.close();
            try {
                File.Copy(doc.getOutput(), output, true);
                File.Delete(doc.getOutput());
                return output;
            } catch {
                return doc.getOutput();
            }
        }

        #region Proprietà

        /// <summary>
        /// Gives the grid a closed drop-down list for three properties: CalcoloPerditeLocalizzate,
        /// CalcoloCollettori and ZonaTermica. Any other property gets null from GetStandardValues.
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

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("CalcoloPerditeLocalizzate")) return new StandardValuesCollection(_ListofCalcoloPerditeLocalizzate);
                else if (context.PropertyDescriptor.Name.Equals("CalcoloCollettori")) return new StandardValuesCollection(_ListofCalcoloCollettori);
                else if (context.PropertyDescriptor.Name.Equals("ZonaTermica")) return new StandardValuesCollection(_ListofZonaTermica);
                else return null;
            }
        }
        /// <summary>
        /// tipo di impianto
        /// </summary>
        public static string[] _ListofTipoImpianto = new string[]
        {
            "Autonomo",
            "Centralizzato"
        };
        /// <summary>
        /// isolamento delle distribuzioni
        /// </summary>
        public static string[] _ListofCondIsolamentoDistr = new string[]
        {
            "Discrete (1977-1993)"
        };
        /// <summary>
        /// temperature di distribuzione
        /// </summary>
        public static string[] _ListofTempDistr = new string[]
        {
            "70/55°C (radiatori)"
        };
        /// <summary>
        /// tipi di regolazione
        /// </summary>
        public static string[] _ListofTipoRegolazione = new string[]
        {
            "Solo climatica"
        };
        /// <summary>
        /// caratteristiche di regolazione
        /// </summary>
        public static string[] _ListofCarattRegolazione = new string[]
        {
            "Compensazione con sonda esterna"
        };
        /// <summary>
        /// tipi di terminali
        /// </summary>
        public static string[] _ListofTipoTerminali = new string[]
        {
            "Sistemi a bassa inerzia termica (radiatori)"
        };
        /// <summary>
        /// tipi di altezza del locale 
        /// </summary>
        public static string[] _ListofTipoHLocali = new string[]
        {
            "Minore di 4 metri"
        };
        /// <summary>
        /// tipi di carico termico
        /// </summary>
        public static string[] _ListofCaricoTermico = new string[]
        {
            "Maggiore di 10 W/mc"
        };
        /// <summary>
        /// tipo di terminale
        /// </summary>
        public static string[] _ListofTipoTerminale = new string[]
        {
            "Radiatori su parete esterna non isolata"
        };
        /// <summary>
        /// tipo di calcolo delle perdite accidentali
        /// </summary>
        public static string[] _ListofCalcoloPerditeLocalizzate = new string[]
        {
            "Coefficienti",
            "Perdite"
        };
        /// <summary>
        /// esegue il calcolo con altezza assegnata o perdita assegnata
        /// </summary>
        public static string[] _ListofCalcoloCollettori = new string[]
        {
            "Diametri assegnati",
            "Perdita assegnata"
        };
        /// <summary>
        /// zone termiche
        /// </summary>
        public static string[] _ListofZonaTermica = new string[]
        {
            "A",
            "B",
            "C",
            "D",
            "E",
            "F"
        };
        private static List<string> _listTree = new List<string>();

        [CategoryAttribute("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        [DisplayName("Zona termica")]
        [Description("Zona termica")]
        public string ZonaTermica {
            // Passes the first zone, "A", as the fallback value to getCheckString.
            get { return getCheckString("ZonaTermica", _ListofZonaTermica[0]); }
            set { setVar("ZonaTermica", value); }
        }

        [CategoryAttribute(catRiscaldamento)]
        [TypeConverter(typeof(edsBooleanConverter))]
        [DisplayName("Impianto centralizzato")]
        [Description("Impianto centralizzato")]
        public bool centralizzato {
            get { return getVarB("centralizzato"); }
            set { setVar("centralizzato", value); }
        }
        [CategoryAttribute(catRiscaldamento)]
        [RangeAttribute("[18;27]")]
        [SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
        [DisplayName("Temperatura di progetto")]
        [Description("Temperatura interna di progetto\r\nTutti i vani per default questo valore")]
        public double Ti {
            get { return getVarD("Ti"); }
            // The value is stored only when checkRange accepts it. Otherwise showRange is called
            // and the old value stays. The RangeAttribute above declares [18;27].
            set { if(checkRange("Ti",value))
                  setVar("Ti", value);
                  else showRange("Ti");
            }
        }
        [CategoryAttribute(catRiscaldamento)]
        [RangeAttribute("[-20;45]")]
        [SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
        [DisplayName("Temperatura esterna")]
        [Description("Temperatura esterna di progetto")]
        public double Te {
            get { return getVarD("Te"); }
            set {
                // Same guard as Ti, with the declared range [-20;45].
                if (checkRange("Te", value))
                    setVar("Te", value);
                else showRange("Te");
            }
        }
        [CategoryAttribute(catRiscaldamento)]
        [TypeConverter(typeof(edsBooleanConverter))]
        [DisplayName("Regolazione")]
        [Description("Effettua il calcolo automatico per il Kv di regolazione")]
        public bool Regolazione
        {
            get { return getVarB("Regolazione"); }
            // Besides storing the flag, sets the static csiCollettoreTermico.bRegolazione, so the
            // choice is shared by every collector. makeSchema reads Regolazione to decide whether
            // to compute branch Kv values.
            set {
                setVar("Regolazione", value);
                csiCollettoreTermico.bRegolazione = value;
            }
        }
        [CategoryAttribute(catRiscaldamento)]
        [SdMAttribute(uSdM.m_sec, uSdM.m_sec)]
        [DisplayName("Vmax diramazioni")]
        [Description("Velocità massima nelle diramazioni")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vmax_dir {
            get { return getVarD("Vmax_dir"); }
            set { setVar("Vmax_dir", value); }
        }
        [CategoryAttribute(catRiscaldamento)]
        [SdMAttribute(uSdM.kPa, uSdM.kPa)]
        [DisplayName("kPa/m max diramazioni")]
        [Description("Perdite di carico unitaria massima nelle diramazioni")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double rmax_dir {
            get { return getVarD("rmax_dir"); }
            set { setVar("rmax_dir", value); }
        }
        [CategoryAttribute(catRiscaldamento)]
        [DisplayName("Max elementi caloriferi")]
        [Description("Numero massimo di elementi nel dimensionamento dei caloriferi")]
        public int maxElemCaloriferi {
            // Read by dimensionaCalorifero as the element cap. init() sets it to 24 when it is
            // stored as zero.
            get { return getVarI("maxElemCaloriferi"); }
            set { setVar("maxElemCaloriferi", value); }
        }
        [CategoryAttribute(catElementi)]
        [Description("Numero di generatori")]
        public int Generatori {
            // Each count property stores the current number of objects of its type through setVarI
            // and returns what setVarI returns. Reading the property also refreshes the stored
            // variable.
            get { return setVarI("Generatori", component.getDataCount(csiObject.enumElements.Generatore)); }
        }
        [CategoryAttribute(catElementi)]
        [Description("Numero di caloriferi")]
        public int Caloriferi {
            get { return setVarI("Caloriferi", component.getDataCount(csiObject.enumElements.Calorifero)); }
        }
        [CategoryAttribute(catElementi)]
        [DisplayName("Pannelli radianti")]
        [Description("Numero di pannelli radianti")]
        public int PannelliRadianti {
            get { return setVarI("PannelliRadianti", component.getDataCount(csiObject.enumElements.PannelloRadiante)); }
        }
        [CategoryAttribute(catElementi)]
        [Description("Numero di collettori")]
        public int Collettori {
            get { return setVarI("Collettori", component.getDataCount(csiObject.enumElements.CollettoreTermico)); }
        }
        [CategoryAttribute(catElementi)]
        [Description("Numero di raccordi")]
        public int Raccordi {
            get { return setVarI("Raccordi", component.getDataCount(csiObject.enumElements.Raccordo)); }
        }
        [CategoryAttribute(catElementi)]
        [Description("Numero di montanti")]
        public int Montanti {
            get { return setVarI("Montanti", component.getDataCount(csiObject.enumElements.ColonnaMontanteTermico)); }
        }
        [CategoryAttribute(catElementi)]
        [Description("Numero di diramazioni")]
        public int Diramazioni {
            get { return setVarI("Diramazioni", component.getDataCount(csiObject.enumElements.DiramazioneTermica)); }
        }
        [CategoryAttribute(catElementi)]
        [DisplayName("Numero elementi di linea")]
        [Description("Numero di elementi di linea")]
        public int ElementiLinea {
            // Counts the objects of type id 186, used as given.
            get { return setVarI("ElementiLinea", component.getDataCount(186)); }
        }
        [CategoryAttribute(catStatistiche)]
        [DisplayName("Potenza caloriferi")]
        [Description("Potenza totale effettiva dei caloriferi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdMAttribute(uSdM.W, uSdM.W)]
        public double QCaloriferi {
            // Read-only. The value is written by updateStatistiche.
            get { return getVarD("QCaloriferi"); }
        }
        [CategoryAttribute(catStatistiche)]
        [DisplayName("Potenza pannelli radianti")]
        [Description("Potenza totale effettiva dei pannelli radianti")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdMAttribute(uSdM.W, uSdM.W)]
        public double Qpannelli {
            get { return getVarD("Qpannelli"); }
        }
        [CategoryAttribute(catStatistiche)]
        [DisplayName("Lunghezza diramazioni")]
        [Description("Lunghezza totale delle diramazioni")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdMAttribute(uSdM.m, uSdM.m)]
        public double LDiramazioni {
            get { return getVarD("LDiramazioni"); }
        }

        #endregion
        /// <summary>
        /// aggiorna questo disegno usando termnet
        /// </summary>
        /// <param name="mode"></param>
        public override void updateSchema(csiDrawMode mode)
        {
            // Only in model mode, rebuilds and solves the nets without calling updateModel. It
            // draws a block at every node and a 3D line for every segment, so it also rewrites any
            // branch Kv values that makeSchema regulates.
            if (Modalita.Equals("Modello")) {
                List<TermNet> list = makeSchema();
                calculateSchema(list);
                // Every node uses the same block file from the blocks path.
                string blockP = component.getBlocksPath() + "punto1.dwg";

                for (int ml = 1; ml <= list.Count; ml++) {
                    TermNet TN = list[ml - 1];
                    for (int n = 1; n <= TN.NodiQ.Count; n++) {
                        TermNet.TNodo nod = TN.NodiQ[n - 1];
                        // Each tooltip is set before its block is added, so it shows the node
                        // number, link name and solved head H.
                        mode.view.setTooltip("n" + nod.num.ToString() + " (" + nod.linkName + ") H=" + nod.H.ToString("0.####"));
                        mode.cadView().addBlock3d(nod.x, nod.y, nod.z, blockP, 1, 1, 0, "", false);
                    }
                    for (int n = 1; n <= TN.NodiH.Count; n++) {
                        TermNet.TNodo nod = TN.NodiH[n - 1];
                        mode.view.setTooltip("n" + nod.num.ToString() + " (" + nod.linkName + ") H=" + nod.H.ToString("0.####"));
                        mode.cadView().addBlock3d(nod.x, nod.y, nod.z, blockP, 1, 1, 0, "", false);
                    }
                    for (int n = 1; n <= TN.Tratti.Count; n++) {
                        TermNet.TTratto Tt = TN.Tratti[n - 1];
                        TermNet.TNodo ni = TN.GetNodo(Tt.num1);
                        TermNet.TNodo nf = TN.GetNodo(Tt.num2);
                        // Segments with a missing end node are not drawn. Colours follow
                        // makeSchema: red for supply and risers, grey for terminals, blue for
                        // return.
                        if (ni != null && nf != null) {
                            // The flow is shown ×1000×3600, the same scaling updateModel uses, so
                            // the tooltip matches the stored G.
                            string pr = "t" + Tt.num.ToString() + " (" + Tt.linkName + ")\rn" + ni.num.ToString() + "(" + ni.linkName + ")-> n" + nf.num.ToString() + "(" + nf.linkName + ")\rL=" + Tt.L.ToString("0.##") + " D=" + (Tt.D * 1000).ToString() + " Q=" + (Tt.Q * 1000 * 3600).ToString("0.####");
                            mode.view.setTooltip(pr);
                            mode.cadView().setColor(Tt.color);
                            mode.cadView().polyline3DStart(csiColor.byLayer, "", 2);
                            mode.cadView().polyline3DAdd(ni.x, ni.y, ni.z);
                            mode.cadView().polyline3DAdd(nf.x, nf.y, nf.z);
                            mode.cadView().polyline3DEnd(false);
                            mode.cadView().setColor(csiColor.byLayer);
                        }
                    }
                }
            }

        }
        /// <summary>
        /// ritorna il valore
        /// </summary>
        /// <returns></returns>
        public override string find(object sender,string varname, string value)
        {
            // Returns value unchanged, whatever sender and varname are passed.
            return value;
        }

    }
}
