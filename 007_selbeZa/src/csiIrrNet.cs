/*
 * Holds the component for an irrigation network model: it registers and creates its object types,
 * filters tree nodes, gathers statistics, and checks and solves the hydraulics. check validates
 * csiPozzettoIrriguo and csiCondottaIrrigua data and, for "acq" models, calls calculate, which
 * picks calculateReteCollettiva or calculateRetePrivata. Both build an IrrNet of nodes and tratti,
 * solve it, then write flows, heads and pressures back and rebuild vertex codes through makeVertex
 * and setCodeVertex. The EPANET path fills the shared epanet, condotte, pozzetti and calcOptions
 * fields in makeModelEPANET before makeModelPipesEPANET reads them. simulate runs the external
 * solver and loads its output through retrieveResultsEPANET.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using Google.Maps.StaticMaps;
using System.Xml;
using uzLib.lib.extension;

namespace selbeZa
{
    /// <summary>
    /// 
    /// </summary>
    public class csiIrrNet : csiComponent
    {
        /// <summary>
        /// Cached csiTerritorio. checkModel, checkProgetto and most calculation and import methods
        /// fill it before they read ground elevations through getZ.
        /// </summary>
        private csiTerritorio territorio = null;
        /// <summary>
        /// Main csiReteIrrigua (type 5033, index 1). checkModel loads it lazily and checkProgetto
        /// loads it directly. makeVertex, importStandardFiles and ExportModelToJson read it without
        /// loading it, so one of those loaders has to run first.
        /// </summary>
        private csiReteIrrigua rete_irrigua = null;
        /// <summary>
        /// Project settings used by calcHmax, posizionamento_pozzetti and checkBloccoInterno. Only
        /// checkProgetto sets this field, so it must run before any of them.
        /// </summary>
        private csiProgettoReteIrrigua progetto = null;

        /// <summary>
        /// Action identifiers compared with the action argument of ExecuteAction. ACT_CHECKRETE and
        /// ACT_CALCRETE are handled in this class, and any other code is passed to the base class.
        /// </summary>
        const int ACT_SAVEASEPANET = 2000;      //Save as EPANET .inp file
        const int ACT_CHECKRETE = 2001;      //Verifica idraulica della rete
        const int ACT_CALCRETE = 2002;      //Calcola la rete idrica

        /// <summary>
        /// Working state for the EPANET export. makeModelEPANET assigns epanet, condotte, pozzetti
        /// and calcOptions, and makeModelPipesEPANET then reads them. Calling the pipe step on its
        /// own would find these fields unset or stale. fill also assigns calcOptions.
        /// </summary>
        private EPANET epanet = null;
        private csiObject[] condotte = null;
        private csiObject[] pozzetti = null;
        private csiCalcoloReteAcquedotto calcOptions = null;

        public csiIrrNet(string path) : base(path, "")
        {
        }

        /// <summary>
        /// On load, makes sure the single object of type 5033 exists, then makes index 1 the
        /// current object.
        /// </summary>
        public override void onLoad(bool bNew)
        {
            base.onLoad(bNew);

            //Creazione dell'unico oggetto del componente
            checkSingleObj(5033);
            setCurrentObject(5033, 1);

            // Clears the modified flag so that creating the single object on load does not leave
            // the document marked as changed.
            setModified(false);
        }

        /// <summary>
        /// Identity values for the host: version text, info name, application code 67, driver name
        /// and root image index. Each is returned as a constant.
        /// </summary>
        public override string getVersion()
        {
            return "1.0.1";
        }

        public override string getInfo()
        {
            return "ReteIrrigazione";
        }

        public override int getCodeApp()
        {
            return 67;
        }

        public override string getDriverName()
        {
            return "IrrNet";
        }

        public override int getRootImage()
        {
            return 176;
        }

        /// <summary>
        /// The main object is index 1 of type 5033, the same object that onLoad creates and that
        /// getNomeAcquedotto casts to csiReteIrrigua.
        /// </summary>
        public override csiObject getMainObject()
        {
            return getObject(5033, 1);
        }

        /// <summary>
        /// Returns a 14-slot statistics array. With bEsploraDati false, it reads the live objects
        /// of types 295 and 143. With it true, it reads type 210 entries filtered by TipoElemento
        /// and follows each entry's Link to the real object.
        /// </summary>
        public override double[] calcStatisticheRete(bool bEsploraDati)
        {
            // Slot layout: 0 total Lunghezza, 1 summed Q of delivery pozzetti, 2 lowest and 3
            // highest pendenza, 4 pozzetti counted, 5–7 counts by Funzione, 8 condotte counted,
            // 9–12 counts of types 151, 148, 152 and 153. Nothing writes slot 13, so it stays 0.
            double[] results = new double[14];

            csiObject[] condotte = null;
            if (!bEsploraDati)
            {
                condotte = getObjects(295);
                if (condotte != null)
                {
                    foreach (csiCondottaIrrigua c in condotte)
                    {
                        results[8]++;       //Number of elements
                        results[0] += c.Lunghezza; //Sum of lenghts

                        // Slots 2 and 3 start at 0, so the minimum can only move below zero and
                        // the maximum only above it. For example, slopes 0.5 and 1.2 give a
                        // minimum of 0 and a maximum of 1.2.
                        if (c.pendenza < results[2]) results[2] = c.pendenza;
                        if (c.pendenza > results[3]) results[3] = c.pendenza;
                    }
                }

                csiObject[] pozzetti = getObjects(143);
                if (!Object.Equals(pozzetti, null))
                {
                    foreach (csiPozzettoIrriguo p in pozzetti)
                    {
                        results[4]++;       //Number of elements

                        // Funzione is compared exactly. In this branch "presa" counts into slot 5
                        // and "alimentazione" into slot 6. "erogazione" adds its Q to slot 1 and
                        // counts into slot 7. Any other Funzione is counted only in slot 4.
                        if (p.Funzione.Equals("presa")) results[5] += 1;
                        else if (p.Funzione.Equals("alimentazione")) results[6]++;
                        else if (p.Funzione.Equals("erogazione"))
                        {
                            results[1] += p.Q;
                            results[7] += 1;
                        }
                    }
                }

                results[9] = getDataCount(151);
                results[10] = getDataCount(148);
                results[11] = getDataCount(152);
                results[12] = getDataCount(153);
            }
            else
            {
                // In exploration mode, slot 8 takes the number of matching type 210 entries before
                // links are resolved. An entry whose Link does not resolve still counts there but
                // adds no length or slope.
                condotte = getObjects(210, "TipoElemento", "condotta");
                if (condotte != null)
                {
                    results[8] = condotte.Length;
                    foreach (csiProduct p in condotte)
                    {
                        csiCondottaIrrigua c = (csiCondottaIrrigua)csiObjectLink.getCsiObject(this, p.Link);
                        if (c != null)
                        {
                            results[0] += c.Lunghezza; //Sum of lenghts
                            if (c.pendenza < results[2]) results[2] = c.pendenza;
                            if (c.pendenza > results[3]) results[3] = c.pendenza;
                        }
                    }
                }

                csiObject[] pozzetti = getObjects(210, "TipoElemento", "PozzettoIrriguo");
                if (pozzetti != null)
                {
                    foreach (csiProduct elem in pozzetti)
                    {
                        csiPozzettoIrriguo p = (csiPozzettoIrriguo)csiObjectLink.getCsiObject(this, elem.Link);
                        if (p != null)
                        {
                            results[4]++;       //Number of elements
                            // This branch matches "presa irrigua" into slot 5 and "presa settore"
                            // into slots 1 and 7, so slot 6 stays 0 in exploration mode.
                            if (p.Funzione.Equals("presa irrigua")) results[5] += 1;
                            else if (p.Funzione.Equals("presa settore"))
                            {
                                results[1] += p.Q;
                                results[7] += 1;
                            }
                        }
                    }
                }

                // Here the equipment counts come straight from type 210 filtered by TipoElemento,
                // not from the linked objects.
                results[9] = getDataCount(210, "TipoElemento", "Apparecchiatura");
                results[10] = getDataCount(210, "TipoElemento", "Pompa");
                results[11] = getDataCount(210, "TipoElemento", "BloccoAncoraggio");
                results[12] = getDataCount(210, "TipoElemento", "PezzoSpeciale");
            }

            return results;
        }

        /// <summary>
        /// Gestione delle azioni su actionBar, toolbar e menu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="action"></param>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        public override void ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            csiActionCommand csiCmd = new csiActionCommand(this, sender);
            // Check runs check(). Calculate runs calculate(0), and mode 0 solves the network even
            // when validation errors were logged. Every other action goes to the base class.
            switch (action)
            {
                case ACT_CHECKRETE: check(); break;
                case ACT_CALCRETE: calculate(0); break;
                default: base.ExecuteAction(sender, action, param1, param2, param3); break;
            }
        }

        /// <summary>
        /// Decides whether a tree node may appear. Outside the isEI case, everything is left to the
        /// base class. Inside it, each listed node type or caption is hidden unless its flag is
        /// set: "ACQ.7" (held in bCalc) for types 514, 538, 175 and 3170, "DTM", "profili
        /// longitudinali", "interrate", "Simulazione", and the app flag "ACQ.8" for the "Tavole
        /// grafiche" caption.
        /// </summary>
        public override bool canAddNode(csiDataNode node)
        {
            if (csiTaskManager.isEI())
            {
                bool bCalc = csiActionCommand.CheckFlag(this, this, "ACQ.7", false);
                if ((node.ot_type == 514) ||
                    (node.ot_type == 538) ||
                    (node.ot_type == 175))
                    if (!bCalc) return false;
                if ((node.ot_type == 500) ||
                    (node.ot_type == 171) ||
                    (node.ot_type == 524))
                    if (!csiActionCommand.CheckFlag(this, this, "DTM", false))
                        return false;
                if ((node.ot_type == 5026) ||
                    (node.ot_type == 467) ||
                    (node.ot_type == 483) ||
                    (node.ot_type == 466))
                    if (!csiActionCommand.CheckFlag(this, this, "profili longitudinali", false))
                        return false;
                if (node.ot_type == 3124)
                    if (!csiActionCommand.CheckFlag(this, this, "interrate", false))
                        return false;
                if (node.ot_type == 177)
                    if (!csiActionCommand.CheckFlag(this, this, "Simulazione", false))
                        return false;
                if (node.ot_type == 3170)
                    if (!bCalc)
                        return false;
                // Type 5026 is tested twice. It needs "profili longitudinali" above and, when its
                // caption contains "terreno", also needs "DTM".
                if (node.ot_type == 5026)
                    if (node.caption.Contains("terreno"))
                        if (!csiActionCommand.CheckFlag(this, this, "DTM", false))
                            return false;
                // Caption tests apply to any node type, not only to the types listed above.
                if (node.caption.Contains("Movimenti di terra"))
                    if (!csiActionCommand.CheckFlag(this, this, "profili longitudinali", false))
                        return false;
                if (node.caption.Equals("Tavole grafiche"))
                    if (!app.getFlag("ACQ.8"))
                        return false;
            }
            // A node that passes every gate here must still pass the base class test.
            return base.canAddNode(node);
        }

        public string getNomeAcquedotto()
        {
            return ((csiReteIrrigua)getMainObject()).Nome;
        }

        /// <summary>
        /// Returns index 1 of type 5020 cast to csiAcquedotto. getModelInfo reads Nome and Ambito
        /// from it.
        /// </summary>
        public csiAcquedotto getAcquedotto()
        {
            return (csiAcquedotto)getObject(5020, 1);
        }

        /// <summary>
        /// Answers "Tipo" with a constant, "Nome" and "Descrizione" from the csiAcquedotto, and
        /// sends any other name to the base class.
        /// </summary>
        public override string getModelInfo(string varname)
        {
            if (varname.Equals("Tipo")) return "Acquedotto";
            else if (varname.Equals("Nome")) return getAcquedotto().getName();
            else if (varname.Equals("Descrizione")) return getAcquedotto().Ambito;
            else
                return base.getModelInfo(varname);
        }

        /// <summary>
        /// Loads the main network and the territorio only when the cached fields are still null, so
        /// repeated calls cost nothing and keep the same instances.
        /// </summary>
        public void checkModel()
        {
            if (rete_irrigua == null)
                rete_irrigua = (csiReteIrrigua)getObject(5033, 1);
            if (territorio == null)
                territorio = (csiTerritorio)getObject(113, 1);
        }

        /// <summary>
        /// Rebuilds the vertex objects and stamps them with codes from pozzetti, equipment, pumps
        /// and notes, then recalculates the main object.
        /// </summary>
        public override void makeVertex()
        {
            checkModel();

            // Every type 155 object is cleared before each csiCondottaIrrigua calls its own
            // makeVertex. Because setCodeVertex below appends codes (bParzialCode true) to
            // whatever vertex objects exist, skipping the clear would leave earlier codes in
            // place.
            clearData(155);     // tutti i vertici superstiti

            csiObject[] condotte = getObjects(295);
            // With no condotte the method returns here, so no codes are set and the final recalc
            // does not run.
            if (condotte == null || condotte.Length == 0)
                return;

            for (int i = 1; i <= condotte.Length; i++)
                ((csiCondottaIrrigua)condotte[i-1]).makeVertex();

            csiObject[] pozzetti = getObjects(658);
            if (pozzetti != null && pozzetti.Length != 0)
            {
                for (int i = 1; i <= pozzetti.Length; i++)
                {
                    csiPozzettoIrriguo p = (csiPozzettoIrriguo)pozzetti[i - 1];
                    // A "presa irrigua" pozzetto tags with "ZH" and its Q only when it sits on
                    // pipe ends (LinkPos empty or "0"). Any other pozzetto with positive Q tags
                    // with "ZQ", either on the pipe ends listed in Link or on the numbered vertex
                    // given by LinkPos.
                    if (p.Funzione.Equals("presa irrigua"))
                    {
                        if (p.LinkPos.Equals("") || p.LinkPos.Equals("0"))
                            setCodeVertex("ZH", p.Link, true, "Q", p.Q, p.Nome);
                    }
                    else if (p.Q>0)
                    {
                        if (p.LinkPos.Equals("") || p.LinkPos.Equals("0"))
                            setCodeVertex("ZQ", p.Link, true, "Q", p.Q, p.Nome);
                        else
                            setCodeVertex("ZQ", p.Link, p.LinkPos, true, "Q", p.Q, "", p.Nome);
                    }
                }
            }

            csiObject[] apparecchiature = getObjects(151);
            if (apparecchiature != null && apparecchiature.Length != 0)
            {
                for (int i = 1; i <= apparecchiature.Length; i++)
                {
                    csiApparecchiatura a = (csiApparecchiatura)apparecchiature[i-1];
                    // Only equipment for which isInterno holds is marked "A", and its tooltip text
                    // goes into the vertex Info.
                    if (a.isInterno())
                        setCodeVertex("A", a.Link, a.LinkPos, true, "", 0, a.getTooltip(new csiDrawMode()), "");
                }
            }

            //Simbologia delle pompe
            csiObject[] pompe = getObjects(148);
            if (!Object.Equals(pompe, null) && pompe.Length != 0)
            {
                for (int i = 1; i <= pompe.Length; i++)
                {
                    csiPompa p = (csiPompa)pompe[i - 1];
                    // Pumps are marked "P" only when LinkPos names a vertex. A pump with an empty
                    // LinkPos gets no code.
                    if (!p.LinkPos.Equals(""))
                        setCodeVertex("P", p.Link, p.LinkPos, true, "", 0, p.getTooltip(new csiDrawMode()), "");
                }
            }

            //Simbologia delle note
            csiObject[] notes = getObjects(142);
            if (notes != null && notes.Length != 0)
            {
                for (int i = 1; i <= notes.Length; i++)
                {
                    csiAnnotazione n = (csiAnnotazione)notes[i - 1];
                    // A note is placed only when its Link resolves to a csiEMTrasporto and the
                    // derived vertex name exists among the type 155 objects.
                    csiEMTrasporto c = (csiEMTrasporto)csiObjectLink.getCsiObject(this, n.Link);
                    if (c != null)
                    {
                        // The vertex name is the element's Nome, a dot, and Posizione without its
                        // first eight characters. Several notes on one vertex are joined with ";",
                        // so descriptions "a" then "b" give "a;b".
                        string link = c.Nome + "." + n.Posizione.Substring(8);
                        csiVerticeCondotta v = (csiVerticeCondotta)getObject(155, "Nome", link);
                        if (v != null)
                        {
                            if (v.Info.Equals(""))
                                v.Info = n.Descrizione;
                            else v.Info = v.Info + ";" + n.Descrizione;
                        }
                    }
                }
            }

            // rete_irrigua was loaded by checkModel at the top. recalc("Rete") then runs on the
            // main object once all codes are set.
            rete_irrigua.recalc("Rete");
        }

        /// <summary>
        /// Esegue il controllo preventivo del modello
        /// Se non ci sono errori bloccanti, esegue il calcolo del modello
        /// </summary>
        /// <returns></returns>
        public List<csiObjectMsgLink> check()
        {
            // usaNodi chooses how topology is checked. Without it, each pozzetto is linked
            // geometrically with findElements and pipes are compared for overlap. With it, each
            // pipe's Origine and Recapito names are validated instead.
            bool usaNodi = csiParser.resolveB(this, "Acquedotto.usaNodi");

            addMessage("INIZIO CONTROLLO");

            addMessage("CHECK POZZETTI");
            bool bOne = false;
            bool bPresa = false;
            // bEpanet holds when the model extension is "acq". Only then are zero flow, a missing
            // presa and missing delivery pozzetti reported, and only then does a clean check go on
            // to calculate.
            bool bEpanet = getModelExt().Equals("acq");
            csiObject[] pozzetti = getObjects(143);
            if (pozzetti != null)
            {
                for (int i = 1; i <= pozzetti.Length; i++)
                {
                    csiPozzettoIrriguo p = (csiPozzettoIrriguo)pozzetti[i - 1];

                    if (!usaNodi)
                    {
                        // findElements refreshes the pozzetto's Link from the geometry. An empty
                        // Link afterwards means no element was found, and the pozzetto is reported
                        // as isolated.
                        p.findElements();
                        if (p.Link.Equals(""))
                            addCheckMessage("Il pozzetto " + p.Nome + " è isolato", p.csiType(), p.ID);
                    }

                    if (p.Funzione.Equals("erogazione")) 
                    { 
                        // bOne becomes true once a delivery pozzetto passes the flow test. When
                        // bEpanet is false, any "erogazione" pozzetto sets it.
                        if (bEpanet && p.Q == 0)
                            addCheckMessage("Il pozzetto di erogazione " + p.Nome + " ha portata nulla", p.csiType(), p.ID);
                        else
                            bOne = true; 
                    }
                    if (p.Funzione.Equals("presa")) bPresa = true;
                }
            }
            if (bEpanet && !bPresa) addCheckMessage("Non esistono nodi presa: impossibile calcolare");
            if (bEpanet && !bOne) addCheckMessage("Non esistono pozzetti di erogazione: impossibile calcolare");

            addMessage("CHECK CONDOTTE");
            // From here the variable holds type 295 objects cast to csiCondottaIrrigua. A null
            // result falls into the else branch, whose null checks then do nothing, so only an
            // empty array reports that no condotte exist.
            pozzetti = getObjects(295);
            if (pozzetti != null && pozzetti.Length == 0)
                addCheckMessage("Non sono presenti condotte");
            else
            {
                if (!usaNodi)
                {
                    List<Tuple<string, string>> saveTuple = new List<Tuple<string, string>>();
                    // Pipe ends count as coincident when Equal2D holds within L = 0.1 in either
                    // orientation. For example, a pipe from (0,0) to (50,0) and another from
                    // (50,0.05) to (0,0) are flagged. The double loop compares every ordered pair,
                    // so the cost grows with the square of the pipe count.
                    double L = 0.1;         //10 cm
                    if (pozzetti != null)
                    {
                        for (int i = 1; i <= pozzetti.Length; i++)
                        {
                            csiCondottaIrrigua c1 = (csiCondottaIrrigua)pozzetti[i - 1];
                            point3D p1 = csiRappresentazioneMultiLinea.getFirstVertex(c1);
                            point3D p2 = csiRappresentazioneMultiLinea.getLastVertex(c1);
                            for (int k = 1; k <= pozzetti.Length; k++)
                            {
                                if (i != k)
                                {
                                    csiCondottaIrrigua c2 = (csiCondottaIrrigua)pozzetti[k - 1];
                                    point3D p3 = csiRappresentazioneMultiLinea.getFirstVertex(c2);
                                    point3D p4 = csiRappresentazioneMultiLinea.getLastVertex(c2);
                                    if ((p1.Equal2D(p3, L) && p2.Equal2D(p4, L)) ||
                                        (p1.Equal2D(p4, L) && p2.Equal2D(p3, L)))
                                    {
                                        // The pair is looked up by Nome in both orders, so the
                                        // (c1,c2) and (c2,c1) visits of the double loop raise one
                                        // message instead of two.
                                        if (!saveTuple.Any(t => t.Item1 == c1.Nome && t.Item2 == c2.Nome) &&
                                            !saveTuple.Any(t => t.Item1 == c2.Nome && t.Item2 == c1.Nome))
                                        {
                                            addCheckMessage("Le condotte[" + c1.Nome + "," + c2.Nome + "] potrebbero essere sovrapposte", c1.csiType(), c1.ID);
                                            saveTuple.Add(new Tuple<string, string>(c1.Nome, c2.Nome));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (pozzetti != null)
                    {
                        foreach (csiObject c in pozzetti)
                        {
                            // Origine and Recapito must be set and must not hold the placeholder
                            // "(non assegnato)". A pipe failing this gets one message and is not
                            // tested further.
                            string origine = c.getVarS("Origine");
                            string recapito = c.getVarS("Recapito");
                            if (origine.Equals("") || origine.Equals("(non assegnato)") || recapito.Equals("") || recapito.Equals("(non assegnato)"))
                            {
                                addCheckMessage("La condotta[" + c.getVarS("Nome") + "] non ha l'origine o il recapito assegnato", c.csiType(), c.ID);
                                continue;
                            }
                            else
                            {
                                // Each name must resolve to a type 143 element by link name. An
                                // unknown origin and an unknown destination each produce their own
                                // message.
                                if (getElementByLinkName(143, origine)==null)
                                    addCheckMessage("La condotta[" + c.getVarS("Nome") + "] ha l'origine errata", c.csiType(), c.ID);
                                if (getElementByLinkName(143, recapito) == null)
                                    addCheckMessage("La condotta[" + c.getVarS("Nome") + "] ha il recapito errato", c.csiType(), c.ID);
                            }
                        }
                    }                   
                }
            }

            // Only messages of kind checkmodel decide the outcome. If there are none and bEpanet
            // holds, the result of calculate(1) is returned; that call clears the messages,
            // rebuilds the model and stops before solving.
            if (getCountMessages(csiObjectMsgLink.Tipo.checkmodel) == 0)
            {
                if (bEpanet)
                {
                    return (calculate(1));
                }
                else addCommentMessage("CONTROLLO DEL MODELLO ESEGUITO");
            }
            else
            {
                addCommentMessage("ATTENZIONE CI SONO PROBLEMI DI MODELLO");
            }

            return messages;
        }
        

        /// <summary>
        /// Esegue il calcolo della rete.
        /// </summary>
        /// <returns></returns>
        public override List<csiObjectMsgLink> calculate(int mode)
        {
            // Chooses the solver by the network's Tipo: "rete collettiva" goes to
            // calculateReteCollettiva, and any other value goes to calculateRetePrivata.
            if (csiParser.resolve(this, "ReteIrrigua.Tipo") == "rete collettiva")
                return (calculateReteCollettiva(mode));
            return (calculateRetePrivata(mode));
        }

        /// <summary>
        /// Esegue il calcolo della rete.
        /// </summary>
        /// <returns></returns>
        public List<csiObjectMsgLink> calculateReteCollettiva(int mode)
        {
            // Modes: 0 solves regardless of logged errors, 1 validates and reports duplicate nodes
            // without solving, 2 solves only when no error was logged, and 100 stops once the
            // model is built. units 0.01 is passed to every addNodoH and addNodoQ call.
            double units = 0.01;
            clearMessages();
            string msg;
            double Kgs = 0;
            string key_Kgs = "GS";
            string key2_Kgs = "Kgs";

            csiObject[] condotte = null;
            csiObject[] vent = null;
            csiObject[] pompe = null;
            csiObject[] valvole = null;
            csiPozzettoIrriguo p = null;

            territorio = (csiTerritorio)getTerritorio();
            List<string> tipologie = new List<string>();
            csiReteIrrigua r = (csiReteIrrigua)getObject(5033, 1);
            // A missing main object or calculation object returns null, not the message list, so
            // the caller gets nothing to display in those cases.
            if (r == null) return null;
            csiCalcoloReteIrrigua c = (csiCalcoloReteIrrigua)getObject(3135, 1);
            if (c == null) return null;
            double Kp = c.Kp; //coefficiente di utilizzo;
            string Formula = c.Formula; // formule di calcolo;
            double Precisione = c.Precisione; //precisione;

            // The matching entry of IrrNet._ListofFormulaEx decides which tipologia parameter is
            // read (key2_Kgs) and how it is converted (key_Kgs). A Formula that matches no entry
            // keeps the "GS" and "Kgs" defaults.
            if (Formula.Equals(IrrNet._ListofFormulaEx[0])) { key_Kgs = "CW"; key2_Kgs = "Kcw"; }
            else if (Formula.Equals(IrrNet._ListofFormulaEx[1])) { key_Kgs = "GS"; key2_Kgs = "Kgs"; }            
            else if (Formula.Equals(IrrNet._ListofFormulaEx[2])) { key_Kgs = "MON"; key2_Kgs = "Khw"; }            
            else if (Formula.Equals(IrrNet._ListofFormulaEx[3])) { key_Kgs = "DY"; key2_Kgs = "Kgs"; }
            else if (Formula.Equals(IrrNet._ListofFormulaEx[4])) { key_Kgs = "DY2"; key2_Kgs = "Kgs"; }

            // bCalculate stays false until the end of a full run. executeProcess and its label
            // report progress at 0, 30, 60, 80 and 100.
            bCalculate = false;
            executeProcess = 0;
            executeProcessLabel = "Creazione modello di calcolo";
            point3D P;
            int nodeIn = 0;
            int nodeFin = 0;
            IrrNet ret = null;
            try
            {
                // If the IrrNet module cannot be created, the exception text is logged and the
                // method returns before any object is touched.
                ret = new IrrNet(true);
            }
            catch (Exception e)
            {
                addError("Impossibile usare il modulo di calcolo: " + e.Message);
                return (messages);
            }
            // IrrNet.Formula is 0 for "CW", 1 for "GS", "DY" and "DY2", and 2 for "MON". The three
            // keys that share 1 differ only in the coefficient computed per tipologia below.
            if (key_Kgs.Equals("CW")) ret.Formula = 0;
            else if (key_Kgs.Equals("GS") || key_Kgs.Equals("DY") || key_Kgs.Equals("DY2")) ret.Formula = 1;
            else if (key_Kgs.Equals("MON")) ret.Formula = 2;
            ret.precisione = Precisione;

            addCommentMessage("Formula: " + Formula);
            addCommentMessage("Precisione: " + Precisione.ToString());

            // At least one "presa irrigua" object of type 658 is required, and isSS allows only
            // one. Both conditions are logged as errors, but neither stops the method at this
            // point.
            int nHpresa = getDataCount(658, "Funzione", "presa irrigua");
            if (nHpresa == 0)
                addError("Non esistono pozzetti presa: impossibile calcolare");
            if (nHpresa>1 && csiTaskManager.isSS())
                addError("Impossibile inserire più pozzetti di presa in questa versione");


            int i, j, k;
            int n_condotte = 0;
            int n_valvole = 0;
            int n_pompe = 0;
            condotte = getObjects(295);
            if (condotte != null)
                n_condotte = condotte.Length;
            if (n_condotte == 0)
                addError("Non sono presenti condotte");
            else
                addCommentMessage("Numero di condotte: " + n_condotte.ToString());

            // Qo is reset on every condotta so that disabled or skipped pipes end up with zero
            // flow instead of a value from a previous run.
            for (i = 1; i <= n_condotte; i++) condotte[i - 1].setVar("Qo", 0);
            // With explicit nodes, every csiPozzettoIrriguo becomes an IrrNet node up front, keyed
            // by its link name. "presa irrigua" becomes a fixed-head node with H. "presa settore"
            // becomes a demand node with Q times Kp, so Q 20 and Kp 0.8 give 16. Anything else
            // becomes a zero-demand node. Pipes then look these nodes up by name.
            if (r.usaNodi)
            {
                vent = getObjects(658);
                if (vent != null)
                    foreach (csiObject pp in vent)
                    {
                        p = pp as csiPozzettoIrriguo;
                        P = new point3D(p.getX(0), p.getY(0), p.qt);
                        if (p != null && p.Funzione.Equals("presa irrigua")) nodeIn = ret.addNodoH(P.x, P.y, P.z, p.H, units, p.getLinkName());
                        else if (p != null && p.Funzione.Equals("presa settore")) nodeIn = ret.addNodoQ(P.x, P.y, P.z, p.Q * Kp, units, p.getLinkName());
                        else if (p != null)
                            nodeIn = ret.addNodoQ(P.x, P.y, P.z, 0, units, p.getLinkName());
                    }

            }
            for (i = 1; i <= n_condotte; i++)
            {
                csiCondottaIrrigua con = (csiCondottaIrrigua)condotte[i - 1];
                msg = con.objectName() + "." + con.Nome;

                // Disabled pipes are only reported and get no tratto. Their ends do not enter the
                // network.
                if (con.Disabilitato)
                {
                    addCommentMessage(msg + " disabilitata", 295, con.ID);
                    continue;
                }

                // Pipes of Tipo "settoriale" are left out of the network, and their flow, head
                // loss and end heads are set to zero.
                if (con.Tipo=="settoriale")
                {
                    con.Qo = 0;
                    con.setVar("DH", 0);
                    con.HIni = 0;
                    con.HEnd = 0;
                    continue;
                }

                // Coordinates are loaded into con.coords. A pipe without coordinates is warned
                // about and skipped.
                con.coords = con.loadCoords(0);
                if (con.coords == null) 
                { 
                    addWarning(msg + " non ha coordinate", 295, con.ID); 
                    continue; 
                }

                // This test reads ReteIrrigua.usaNodi through csiParser. Without explicit nodes,
                // each pipe end becomes a node at its first or last vertex, with elevation from
                // territorio.getZ.
                if (!csiParser.resolveB(this, "ReteIrrigua.usaNodi"))
                {
                    P = csiRappresentazioneMultiLinea.getFirstVertex(con);
                    if (P == null) continue;
                    double zIni = territorio.getZ(P.x, P.y, uSdM.m, false);
                    // The LIKE pattern matches anywhere in the pozzetto's Link, so a Link listing
                    // several pipe ends separated by ";" is found for each of them. Only the first
                    // match is used. With no match, the node is named after the pipe with ".I" or
                    // ".E" appended.
                    csiObject[] objList = getObjectsFS(658, "Link LIKE '%" + con.getLink() + ".I%'", "");
                    if (objList != null && objList.Length > 0)
                    {
                        p = (csiPozzettoIrriguo)objList[0];
                        if (p != null && p.Funzione.Equals("presa irrigua")) nodeIn = ret.addNodoH(P.x, P.y, zIni, p.H, units, p.getLinkName());
                        else if (p != null && p.Funzione.Equals("presa settore")) nodeIn = ret.addNodoQ(P.x, P.y, zIni, p.Q * Kp, units, p.getLinkName());
                        else if (p != null)
                            nodeIn = ret.addNodoQ(P.x, P.y, zIni, 0, units, p.getLinkName());
                    }
                    else
                    {
                        nodeIn = ret.addNodoQ(P.x, P.y, zIni, 0, units, msg + ".I");
                    }

                    P = csiRappresentazioneMultiLinea.getLastVertex(con);
                    if (P == null) continue;
                    double zFin = territorio.getZ(P.x, P.y, uSdM.m, false);
                    objList = getObjectsFS(658, "Link LIKE '%" + con.getLink() + ".E%'", "");
                    if (objList != null && objList.Length > 0)
                    {
                        p = (csiPozzettoIrriguo)objList[0];
                        if (p != null && p.Funzione.Equals("presa irrigua")) nodeFin = ret.addNodoH(P.x, P.y, zFin, p.H, units, p.getLinkName());
                        else if (p != null && p.Funzione.Equals("presa settore")) nodeFin = ret.addNodoQ(P.x, P.y, zFin, p.Q * Kp, units, p.getLinkName());
                        else if (p != null)
                            nodeFin = ret.addNodoQ(P.x, P.y, zFin, 0, units, p.getLinkName());
                    }
                    else
                    {
                        nodeFin = ret.addNodoQ(P.x, P.y, zFin, 0, units, msg + ".E");
                    }
                }
                else
                {
                    string nodeInName = con.Origine;
                    string nodeFinName = con.Recapito;
                    if (nodeInName.Equals("") || nodeInName.Equals("(non assegnato)") ||
                        nodeFinName.Equals("") || nodeFinName.Equals("(non assegnato)"))
                    {
                        addError("La condotta[" + con.getVarS("Nome") + "] non ha l'origine o il recapito assegnato", con.csiType(), con.ID);
                        return (messages);
                    }
                    else
                    {
                        // With explicit nodes, the pipe joins the nodes named by Origine and
                        // Recapito. A missing assignment or a num of 0 ends the whole calculation
                        // at once and returns the messages gathered so far.
                        nodeIn = ret.findNodoByLinkName(nodeInName).num;
                        nodeFin = ret.findNodoByLinkName(nodeFinName).num;
                        if (nodeIn==0 || nodeFin==0)
                        {
                            addError("Condotta[" + con.getVarS("Nome") + "]: i pozzetti di origine o di recapito non sono disponbili", con.csiType(), con.ID);
                            return (messages);
                        }
                    }
                }

                int n_T = ret.Tratti.Count;
                // The coefficient block runs only for the first pipe with each tipologia name.
                // tipologie records the names already processed and also gives the count reported
                // later.
                csiTipologia t = con.getTipologia();
                if (!tipologie.Contains(t.Nome))
                {
                    // Kgs is read from the parameter named by key2_Kgs. A value of zero or less is
                    // logged as an error, but assembly continues.
                    Kgs = t.getParameter(key2_Kgs);
                    if (Kgs <= 0)
                        addError("La tipologia " + t.Nome + " non ha un coefficiente di scabrezza valido", 208, con.getTipologia().ID);
                    // "MON" turns the coefficient into 10.675·K^−1.852. For example, K = 130 gives
                    // about 10.675 / 8224 ≈ 0.0013.
                    if (key_Kgs.Equals("MON"))
                        Kgs = 10.675 * Math.Pow(Kgs, -1.852);
                    else if (key_Kgs.Equals("CW"))
                        Kgs /= 1000;
                    else if (key_Kgs.Equals("DY"))
                    {
                        // For "DY" the tipologia value is only logged and then replaced. With an
                        // inner diameter of 100, Di = 0.1 and beta = 0.00164 + 0.00042 = 0.00206.
                        // Di^(1/3) ≈ 0.464, so Kgs' = √(10.3 / 0.000956) ≈ 103.8.
                        double Di = con.diametroInterno / 1000;
                        double beta = 0.00164 + 0.000042 / Di;
                        double Kgs2 = Math.Sqrt(10.3 / (beta * Math.Pow(Di,1.0/3.0)));
                        this.addMessage("Condotta:" + con.Nome + " Di=" + ExtConvert.ToString(Di) + " Kgs=" + ExtConvert.ToString(Kgs) + " beta=" + ExtConvert.ToString(beta) + "=>Kgs'=" + ExtConvert.ToString(Kgs2));
                        Kgs = Kgs2;
                    }
                    else if (key_Kgs.Equals("DY2"))
                    {
                        // "DY2" doubles beta in the denominator. With the same 100 inner diameter,
                        // Kgs' = √(10.3 / 0.001912) ≈ 73.4.
                        double Di = con.diametroInterno / 1000;
                        double beta = 0.00164 + 0.000042 / Di;
                        double Kgs2 = Math.Sqrt(10.3 / (2*beta * Math.Pow(Di,1.0/3.0)));
                        this.addMessage("Condotta:" + con.Nome + " Di=" + ExtConvert.ToString(Di) + " Kgs=" + ExtConvert.ToString(Kgs) + " 2*beta=" + ExtConvert.ToString(2*beta) + "=>Kgs'=" + ExtConvert.ToString(Kgs2));
                        Kgs = Kgs2;
                    }
                    tipologie.Add(t.Nome);
                }

                int indT = 0;
                double diam = 0, spess = 0, lung = 0;
                try
                {
                    // Outer diameter and wall thickness are taken in metres from the tipologia's
                    // Forma2D. The length is lunghezza_calc.
                    diam = t.Forma2D.getDiametro(uSdM_L.m);
                    double diamInt = t.Forma2D.getDiametroInterno(uSdM_L.m);
                    spess = t.Forma2D.getSpessore(uSdM_L.m);
                    lung = con.lunghezza_calc;
                    // A zero diameter or zero length logs an error and continues to the next pipe,
                    // skipping pumps, valves and connections for this one.
                    if (diam <= 0)
                    { 
                        addError("Il diametro della tubazione è nullo.", 295, con.ID); 
                        continue; 
                    }
                    if (lung <= 0)
                    {
                        addError("La lunghezza della condotta è nulla.", 295, con.ID);
                        continue;
                    }
                    // addTratto returns a 1-based index; a positive value means the tratto was
                    // added, and indT − 1 addresses it in Tratti. The tratto's linkName is what
                    // maps results back to the pipe after solving.
                    indT = ret.addTratto(nodeIn, nodeFin, lung, diam, spess, Kgs, 0);
                    if (indT > 0)
                    {
                        ret.Tratti[indT - 1].linkName = con.getLinkName();
                        // For "MON" the tratto also gets exponents 1.852 and −4.871 alongside the
                        // converted coefficient.
                        if (key_Kgs.Equals("MON"))
                        {
                            ret.Tratti[indT - 1].coeff_a = 1.852;
                            ret.Tratti[indT - 1].coeff_b = -4.871;
                        }
                    }
                    // con.Link is overwritten with the tratto index as text. calculateRetePrivata
                    // reads it back after solving, while this method maps results by linkName.
                    con.Link = indT.ToString();
                }
                catch (Exception e)
                {
                    // An exception leaves indT at 0, so the pump and valve blocks below skip this
                    // pipe.
                    addError("Impossibile utilizzare la condotta. " + e.Message, 295, con.ID);
                }

                if (indT > 0)
                {
                    // Pumps are found by the pipe's link. More than one is logged as an error, but
                    // the first is still placed.
                    pompe = getObjects(148, "Link", con.getLink());
                    if (pompe != null)
                    {
                        if (pompe.Length > 1)
                            addError("La condotta " + con.Nome + " ha più di una pompa", 295, con.ID);
                        csiPompa pom = (csiPompa)pompe[0];
                        // The pump position is its progressive distance as a fraction of
                        // lunghezza_calc, rounded to two decimals. For example, 37.5 on a 150
                        // length gives 0.25.
                        double punto = Math.Round(pom.getProg() / con.lunghezza_calc, 2);
                        ret.setPompa(indT, punto, pom.getCurva());
                        n_pompe++;
                        string pompaName = pom.Nome;
                    }

                }

                if (indT > 0)
                {
                    // Valves are equipment of type 151 on this pipe whose Funzione starts with
                    // "valvola". More than one, or a valve together with a pump, is logged as an
                    // error. The first valve is placed.
                    valvole = getObjectsFS(151, "Link='" + con.getLink() + "' AND Funzione LIKE 'valvola%'", "");
                    if (valvole != null)
                    {
                        if (valvole.Length > 1)
                            addError("La condotta " + con.Nome + " ha più di una valvola", 295, con.ID);
                        else if (valvole.Length>0 && pompe!=null && pompe.Length>0)
                            addError("La condotta " + con.Nome + " ha più di un dispositivo", 295, con.ID);
                        csiApparecchiatura valv = (csiApparecchiatura)valvole[0];
                        double punto = Math.Round(valv.getProg() / con.lunghezza_calc, 2);
                        // A tipologia without a DN parameter (0) is treated as DN 100 before
                        // setValvola receives it with the valve's K and DY.
                        double DN = valv.getTipologia().getParameter("DN");
                        if (DN == 0) DN = 100;
                        ret.setValvola(indT, punto, DN, valv.K, valv.DY);
                        n_valvole++;
                        string valvolaName = valv.Nome;
                    }
                }

                // Pozzetti attached along this pipe (LinkPos set) with positive Q are added to the
                // tratto by the pipe's Nome as distributed connections. Their Q is not multiplied
                // by Kp.
                pozzetti = getObjectsFS(658, "Link='" + con.getLink() + "' AND LinkPos<>'' AND Q>0", "");
                if (pozzetti != null && pozzetti.Length>0)
                {
                    for (k = 1; k <= pozzetti.Length; k++)
                    {
                        double Q = pozzetti[k - 1].getVarD("Q");
                        ret.addAllacciamentoTratto(con.Nome, Q);
                    }
                }
            }


            msg = "Numero di tipologie tubazioni: ";
            int n_tipologie = tipologie.Count;
            addCommentMessage(msg + n_tipologie.ToString());
            addCommentMessage("Numero di valvole: " + n_valvole.ToString());
            addCommentMessage("Numero di pompe: " + n_pompe.ToString());

            // Both sums are reported with at most two decimals and then added. For example, 12.5
            // at nodes plus 3.25 along tratti is reported as 15.75.
            double Qnodi = ret.getSumQNodi();
            double Qtratti = ret.getSumQTratti();
            addCommentMessage("Portate erogate nei nodi: " + Qnodi.ToString("0.##"));
            addCommentMessage("Portata distribuite dei tratti e riportate nei nodi: " + Qtratti.ToString("0.##"));
            double Qerogata = Qnodi + Qtratti;
            addCommentMessage("Portata erogata totale: " + Qerogata.ToString("0.##"));

            // Every type 295 object is checked with getCheck in verify mode, including ones
            // skipped above. Each failed check becomes an error.
            int nCondotte = getDataCount(295);
            for (int ncon = 1; ncon <= nCondotte; ncon++)
            {
                csiObject con = getObject(295, ncon);
                csiCheck check = con.getCheck(csiObject.checkMode.verify);
                if (check != null && !check.bResult)
                    addError(con.objectName() + "." + con.getName() + ": " + check.status, con.csiType(), con.ID);
            }

            // Mode 1 stops on any warning or error so far, and mode 2 stops only on errors. Either
            // way c.Verifica records why, and the method returns before solving.
            if (mode == 1)
            {
                if (getCountMessages(csiObjectMsgLink.Tipo.warning) != 0 || 
                    getCountMessages(csiObjectMsgLink.Tipo.error) != 0)
                {
                    executeProcess = 100;
                    c.Verifica = "ATTENZIONE CI SONO WARNINGS E/O ERRORI";
                    addCommentMessage(c.Verifica);
                    return (messages);
                }
            }
            if (mode == 2)
            {
                if (getCountMessages(csiObjectMsgLink.Tipo.error) > 0)
                {
                    executeProcess = 100;
                    c.Verifica = "ATTENZIONE CI SONO ERRORI IMPOSSIBILE PROSEGUIRE IL CALCOLO";
                    addCommentMessage(c.Verifica);
                    return (messages);
                }
            }


            // Mode 1 ends here in every case, after logging each duplicate-node message from the
            // assembled network as an error.
            if (mode == 1)
            {
                //Analisi preventiva dei nodi secondo i soli codici
                List<string> warnings = ret.checkNodiDuplicati();
                if (warnings.Count > 0)
                {
                    foreach (string warning in warnings)
                        addError(warning);
                }
                return (messages);
            }
            if (mode == 100)
            {
                return (messages);
            }
            executeProcess = 30;
            executeProcessLabel = "Calcolo rete";
            // A solver exception saves the IrrNet log next to the active file name in the temp
            // path, logs the exception and each solver message, and shows a message box.
            try
            {
                ret.Calculate();
            }
            catch (Exception e)
            {
                ret.saveLog(getTempPath() + getActiveFileName(2) + ".log");
                addError("Impossibile effettuare il calcolo: " + e.Message);
                foreach (string _m in ret.msg)
                    addError(_m);
                csiActionCommand.ShowMessage(this, this, "Impossibile effettuare il calcolo: " + e.Message);
                return (messages);
            }
            // The log is also written after a successful solve, so the same file holds the latest
            // run either way.
            ret.saveLog(getTempPath() + getActiveFileName(2) + ".log");

            executeProcess = 60;
            executeProcessLabel = "Calcolo portate";
            // Results go back through each tratto's linkName. A tratto whose linkName no longer
            // resolves to a csiCondottaIrrigua is only warned about.
            for (j = 1; j <= ret.Tratti.Count; j++)
            {
                csiCondottaIrrigua con = (csiCondottaIrrigua)csiObjectLink.getCsiObjectByKeyName(this, ret.Tratti[j - 1].linkName);
                if (con == null)
                {
                    addWarning("Errore nel recupero dati condotta: " + ret.Tratti[j - 1].linkName);
                    continue;
                }
                int num = ret.Tratti[j - 1].num;
                con.setVarD("Qo", ret.getTrattoQ(num));
                con.setVarD("DH", ret.getTrattoDH(num));
                con.setVarD("V", ret.getTrattoV(num));
                con.setVarD("HIni", ret.getTrattoHIni(num));
                con.setVarD("HEnd", ret.getTrattoHEnd(num));

                //Per la condotta se esistono le coordinate, calcola i punti massimo e minimo in termini di pressione sul terreno
                con.coords = con.loadCoords(0);
                if (con.coords != null && con.coords.Length > 0)
                {
                    double minQuotaTerreno = 0;
                    double maxQuotaTerreno = 0;
                    double zTerritorio = territorio.getZ(con.coords[0].x, con.coords[0].y, uSdM.m, false);
                    double press = con.getPterr(1);

                    minQuotaTerreno = press; maxQuotaTerreno = press;
                    for (int kk = 2; kk <= con.coords.Length; kk++)
                    {
                        zTerritorio = territorio.getZ(con.coords[kk - 1].x, con.coords[kk - 1].y, uSdM.m, false);
                        press = con.getPterr(kk);
                        if (press < minQuotaTerreno) minQuotaTerreno = press;
                        if (press > maxQuotaTerreno) maxQuotaTerreno = press;
                    }

                    con.setVarD("Pmin", minQuotaTerreno);
                    con.setVarD("Pmax", maxQuotaTerreno);
                }
            }
            // makeVertex runs after the pipe results are written and before the pozzetto update
            // below. The interior-vertex lookup there (type 155 by Nome) depends on the vertices
            // it rebuilds.
            makeVertex();

            // Without explicit nodes, each pozzetto is updated from the pipes listed in its Link.
            // A "presa irrigua" first has its Q set to 0.
            if (!r.usaNodi)
                for (i = 1; i <= getDataCount(658); i++)
                {
                    p = (csiPozzettoIrriguo)getObject(658, i);
                    if (p.Funzione.Equals("presa irrigua"))
                        p.setVar("Q", 0);   //presa irrigua non calcola la portata;
                    if (!p.Link.Equals(""))
                    {
                        // Link holds several pipe ends separated by ";". csiObjectLink resolves
                        // each one to a pipe and to a position: "I", "E", or something else.
                        string[] a = p.Link.Split(';');
                        if (a != null && a.Length > 0)
                            for (j = 1; j <= a.Length; j++)
                            {
                                string linkText = a[j - 1];
                                csiCondottaIrrigua cond = (csiCondottaIrrigua)csiObjectLink.getCsiObject(this, linkText);
                                if (cond != null)
                                {
                                    if (csiObjectLink.getPos(this, linkText).Equals("I"))
                                    {
                                        // A "presa" gains the Qo of pipes listed with position "I"
                                        // and loses that of pipes with "E": 12 out and 4 in change
                                        // Q by +8. Any other Funzione takes the head at that pipe
                                        // end, and the last listed link sets the final value.
                                        if (p.Funzione.Equals("presa"))
                                            p.setVar("Q", p.Q + cond.Qo);
                                        else
                                            p.setVar("H", cond.HIni);
                                    }
                                    else if (csiObjectLink.getPos(this, linkText).Equals("E"))
                                    {
                                        if (p.Funzione.Equals("presa"))
                                            p.setVar("Q", p.Q - cond.Qo);
                                        else
                                            p.setVar("H", cond.HEnd);
                                    }
                                    else if (!p.LinkPos.Equals(""))
                                    {
                                        csiVerticeCondotta v = (csiVerticeCondotta)getObject(155, "Nome", cond.Nome + "." + p.LinkPos);
                                        if (v != null)
                                            p.setVar("H", v.H);
                                    }
                                }
                            }
                    }
                    // forcesUpdate runs for every pozzetto, including those with an empty Link.
                    p.forcesUpdate();
                }
            else
            {
                // With explicit nodes, results come from the solved node lists. Fixed-head nodes
                // store Q with its sign reversed, while demand nodes store Q as solved. Both store
                // H.
                foreach (IrrNet.TNodo nod in ret.NodiH)
                {
                    p = (csiPozzettoIrriguo)csiObjectLink.getCsiObjectByName(this, nod.linkName);
                    if (p != null)
                    {
                        p.setVar("Q", -nod.Q);
                        p.setVar("H", nod.H);
                        p.forcesUpdate();
                    }
                }
                foreach (IrrNet.TNodo nod in ret.NodiQ)
                {
                    p = (csiPozzettoIrriguo)csiObjectLink.getCsiObjectByName(this, nod.linkName);
                    if (p != null)
                    {
                        p.setVar("Q", nod.Q);
                        p.setVar("H", nod.H);
                        p.forcesUpdate();
                    }
                }
            }            

            //Eseguo la verifica delle condotte secondo l'opzione
            executeProcess = 80;
            executeProcessLabel = "Verifica idraulica elementi";
            // When CalcoloReteIrrigua.Verifiche is set, each pipe's Verifica flag is reset to 0
            // and set to 1 when its hydraulic check fails. Each failure also becomes a warning.
            if (csiParser.resolveB(this, "CalcoloReteIrrigua.Verifiche"))
            {
                int n = 0;
                for (int ncon = 1; ncon <= getDataCount(295); ncon++)
                {
                    csiCondottaIrrigua con = (csiCondottaIrrigua)getObject(295, ncon);
                    con.setVarI("Verifica", 0);
                    csiVerificaIdraulica v = con.getVerificaIdraulica(0);
                    if (v != null && !v.bResult)
                    {
                        addWarning(con.objectName() + "." + con.Nome + ": " + v.status, con.csiType(), con.ID);
                        n++;
                        con.setVarI("Verifica", 1);
                    }
                }
                if (n == 0)
                    addCommentMessage("Verifica limiti eseguita senza riscontri");
            }

            executeProcess = 100;
            executeProcessLabel = "Calcolo terminato";
            // The summary in c.Verifica counts both kinds. For example, 2 errors and 3 warnings
            // give "ATTENZIONE 2 errori 3 avvertenze", and none give "Verifica OK".
            int numWarn = getCountMessages(csiObjectMsgLink.Tipo.warning);
            int numErr = getCountMessages(csiObjectMsgLink.Tipo.error);
            if (numErr > 0 && numWarn > 0)
                c.Verifica = "ATTENZIONE " + numErr.ToString() + " errori " + numWarn.ToString() + " avvertenze";
            else if (numErr > 0)
                c.Verifica = "ATTENZIONE " + numErr.ToString() + " errori";
            else if (numWarn > 0)
                c.Verifica = "ATTENZIONE " + numWarn.ToString() + " avvertenze";
            else
                c.Verifica = "Verifica OK";
            bCalculate = true;
            return (messages);
        }

        /// <summary>
        /// Esegue il calcolo della rete.
        /// </summary>
        /// <returns></returns>
        public List<csiObjectMsgLink> calculateRetePrivata(int mode)
        {
            // Follows the same stages as calculateReteCollettiva, with these differences. The
            // required source Funzione is "presa". Pipes of Tipo "settoriale" get no special
            // treatment. Start-node roles include "alimentazione". Diameter and length errors
            // point at the tipologia. A failed solve also writes a .json dump. Results come back
            // through con.Link.
            double units = 0.01;
            clearMessages();
            string msg;
            double Kgs = 0;
            string key_Kgs = "GS";
            string key2_Kgs = "Kgs";

            csiObject[] condotte = null;
            csiObject[] vent = null;
            csiObject[] pompe = null;
            csiObject[] valvole = null;
            csiPozzettoIrriguo p = null;

            territorio = (csiTerritorio)getTerritorio();
            List<string> tipologie = new List<string>();
            csiReteIrrigua r = (csiReteIrrigua)getObject(5033, 1);
            if (r == null) return null;
            csiCalcoloReteIrrigua c = (csiCalcoloReteIrrigua)getObject(3135, 1);
            if (c == null) return null;
            double Kp = c.Kp; //coefficiente di utilizzo;
            string Formula = c.Formula; // formule di calcolo;
            double Precisione = c.Precisione; //precisione;

            if (Formula.Equals(IrrNet._ListofFormulaEx[0])) { key_Kgs = "CW"; key2_Kgs = "Kcw"; }
            else if (Formula.Equals(IrrNet._ListofFormulaEx[1])) { key_Kgs = "GS"; key2_Kgs = "Kgs"; }            
            else if (Formula.Equals(IrrNet._ListofFormulaEx[2])) { key_Kgs = "MON"; key2_Kgs = "Khw"; }            
            else if (Formula.Equals(IrrNet._ListofFormulaEx[3])) { key_Kgs = "DY"; key2_Kgs = "Kgs"; }
            else if (Formula.Equals(IrrNet._ListofFormulaEx[4])) { key_Kgs = "DY2"; key2_Kgs = "Kgs"; }

            bCalculate = false;
            executeProcess = 0;
            executeProcessLabel = "Creazione modello di calcolo";
            point3D P;
            int nodeIn = 0;
            int nodeFin = 0;
            IrrNet ret = null;
            try
            {
                ret = new IrrNet(true);
            }
            catch (Exception e)
            {
                addError("Impossibile usare il modulo di calcolo: " + e.Message);
                return (messages);
            }
            if (key_Kgs.Equals("CW")) ret.Formula = 0;
            else if (key_Kgs.Equals("GS") || key_Kgs.Equals("DY") || key_Kgs.Equals("DY2")) ret.Formula = 1;
            else if (key_Kgs.Equals("MON")) ret.Formula = 2;
            ret.precisione = Precisione;

            addCommentMessage("Formula: " + Formula);
            addCommentMessage("Precisione: " + Precisione.ToString());

            // Here the source pozzetti counted are those whose Funzione is exactly "presa".
            int nHpresa = getDataCount(658, "Funzione", "presa");
            if (nHpresa == 0)
                addError("Non esistono pozzetti presa: impossibile calcolare");
            if (nHpresa > 1 && csiTaskManager.isSS())
                addError("Impossibile inserire più pozzetti di presa in questa versione");


            int i, j, k;
            int n_condotte = 0;
            int n_valvole = 0;
            int n_pompe = 0;
            condotte = getObjects(295);
            if (condotte != null)
                n_condotte = condotte.Length;
            if (n_condotte == 0)
                addError("Non sono presenti condotte");
            else
                addCommentMessage("Numero di condotte: " + n_condotte.ToString());

            for (i = 1; i <= n_condotte; i++) condotte[i - 1].setVar("Qo", 0);
            if (r.usaNodi)
            {
                vent = getObjects(658);
                if (vent != null)
                    foreach (csiObject pp in vent)
                    {
                        p = pp as csiPozzettoIrriguo;
                        P = new point3D(p.getX(0), p.getY(0), p.qt);
                        if (p != null && p.Funzione.Equals("presa irrigua")) nodeIn = ret.addNodoH(P.x, P.y, P.z, p.H, units, p.getLinkName());
                        else if (p != null && p.Funzione.Equals("presa settore")) nodeIn = ret.addNodoQ(P.x, P.y, P.z, p.Q * Kp, units, p.getLinkName());
                        else if (p != null)
                            nodeIn = ret.addNodoQ(P.x, P.y, P.z, 0, units, p.getLinkName());
                    }

            }
            for (i = 1; i <= n_condotte; i++)
            {
                csiCondottaIrrigua con = (csiCondottaIrrigua)condotte[i - 1];
                msg = con.objectName() + "." + con.Nome;

                if (con.Disabilitato)
                {
                    addCommentMessage(msg + " disabilitata", 295, con.ID);
                    continue;
                }

                con.coords = con.loadCoords(0);
                if (con.coords == null) 
                { 
                    addWarning(msg + " non ha coordinate", 295, con.ID); 
                    continue; 
                }

                if (!csiParser.resolveB(this, "ReteIrrigua.usaNodi"))
                {
                    P = csiRappresentazioneMultiLinea.getFirstVertex(con);
                    if (P == null) continue;
                    double zIni = territorio.getZ(P.x, P.y, uSdM.m, false);
                    csiObject[] objList = getObjectsFS(658, "Link LIKE '%" +con.getLink()  + ".I%'", "");
                    if (objList != null && objList.Length > 0)
                    {
                        p = (csiPozzettoIrriguo)objList[0];
                        // At a pipe start, "presa" gives a fixed-head node with H. "alimentazione"
                        // gives a node with demand −Q (Q 5 becomes −5). "erogazione" gives demand
                        // Q times Kp. Any other matched pozzetto gives a zero-demand node.
                        if (p != null && p.Funzione.Equals("presa")) nodeIn = ret.addNodoH(P.x, P.y, zIni, p.H, units, p.getLinkName());
                        else if (p != null && p.Funzione.Equals("alimentazione")) nodeIn = ret.addNodoQ(P.x, P.y, zIni, -p.Q, units, p.getLinkName());
                        else if (p != null && p.Funzione.Equals("erogazione")) nodeIn = ret.addNodoQ(P.x, P.y, zIni, p.Q * Kp, units, p.getLinkName());
                        else if (p != null)
                            nodeIn = ret.addNodoQ(P.x, P.y, zIni, 0, units, p.getLinkName());
                    }
                    else
                    {
                        nodeIn = ret.addNodoQ(P.x, P.y, zIni, 0, units, msg + ".I");
                    }

                    P = csiRappresentazioneMultiLinea.getLastVertex(con);
                    if (P == null) continue;
                    double zFin = territorio.getZ(P.x, P.y, uSdM.m, false);
                    objList = getObjectsFS(658, "Link LIKE '%" + con.getLink() + ".E%'", "");
                    if (objList != null && objList.Length > 0)
                    {
                        p = (csiPozzettoIrriguo)objList[0];
                        if (p != null && p.Funzione.Equals("presa irrigua")) nodeFin = ret.addNodoH(P.x, P.y, zFin, p.H, units, p.getLinkName());
                        else if (p != null && p.Funzione.Equals("presa settore")) nodeFin = ret.addNodoQ(P.x, P.y, zFin, p.Q * Kp, units, p.getLinkName());
                        else if (p != null)
                            nodeFin = ret.addNodoQ(P.x, P.y, zFin, 0, units, p.getLinkName());
                    }
                    else
                    {
                        nodeFin = ret.addNodoQ(P.x, P.y, zFin, 0, units, msg + ".E");
                    }
                }
                else
                {
                    string nodeInName = con.Origine;
                    string nodeFinName = con.Recapito;
                    if (nodeInName.Equals("") || nodeInName.Equals("(non assegnato)") ||
                        nodeFinName.Equals("") || nodeFinName.Equals("(non assegnato)"))
                    {
                        addError("La condotta[" + con.getVarS("Nome") + "] non ha l'origine o il recapito assegnato", con.csiType(), con.ID);
                        return (messages);
                    }
                    else
                    {
                        nodeIn = ret.findNodoByLinkName(nodeInName).num;
                        nodeFin = ret.findNodoByLinkName(nodeFinName).num;
                        if (nodeIn==0 || nodeFin==0)
                        {
                            addError("Condotta[" + con.getVarS("Nome") + "]: i pozzetti di origine o di recapito non sono disponbili", con.csiType(), con.ID);
                            return (messages);
                        }
                    }
                }

                int n_T = ret.Tratti.Count;
                csiTipologia t = con.getTipologia();
                if (!tipologie.Contains(t.Nome))
                {
                    Kgs = t.getParameter(key2_Kgs);
                    if (Kgs <= 0)
                        addError("La tipologia " + t.Nome + " non ha un coefficiente di scabrezza valido", 208, con.getTipologia().ID);
                    if (key_Kgs.Equals("MON"))
                        Kgs = 10.675 * Math.Pow(Kgs, -1.852);
                    else if (key_Kgs.Equals("CW"))
                        Kgs /= 1000;
                    else if (key_Kgs.Equals("DY"))
                    {
                        double Di = con.diametroInterno / 1000;
                        double beta = 0.00164 + 0.000042 / Di;
                        double Kgs2 = Math.Sqrt(10.3 / (beta * Math.Pow(Di,1.0/3.0)));
                        this.addMessage("Condotta:" + con.Nome + " Di=" + ExtConvert.ToString(Di) + " Kgs=" + ExtConvert.ToString(Kgs) + " beta=" + ExtConvert.ToString(beta) + "=>Kgs'=" + ExtConvert.ToString(Kgs2));
                        Kgs = Kgs2;
                    }
                    else if (key_Kgs.Equals("DY2"))
                    {
                        double Di = con.diametroInterno / 1000;
                        double beta = 0.00164 + 0.000042 / Di;
                        double Kgs2 = Math.Sqrt(10.3 / (2*beta * Math.Pow(Di,1.0/3.0)));
                        this.addMessage("Condotta:" + con.Nome + " Di=" + ExtConvert.ToString(Di) + " Kgs=" + ExtConvert.ToString(Kgs) + " 2*beta=" + ExtConvert.ToString(2*beta) + "=>Kgs'=" + ExtConvert.ToString(Kgs2));
                        Kgs = Kgs2;
                    }
                    tipologie.Add(t.Nome);
                }

                int indT = 0;
                double diam = 0, spess = 0, lung = 0;
                try
                {
                    diam = t.Forma2D.getDiametro(uSdM_L.m);
                    double diamInt = t.Forma2D.getDiametroInterno(uSdM_L.m);
                    spess = t.Forma2D.getSpessore(uSdM_L.m);
                    lung = con.lunghezza_calc;
                    if (diam <= 0)
                    { 
                        // Diameter and length errors here point at the pipe's tipologia (type 208)
                        // rather than at the pipe itself.
                        addError("Il diametro della tubazione è nullo.", 208, con.getTipologia().ID); 
                        continue; 
                    }
                    if (lung <= 0)
                    {
                        addError("La lunghezza della condotta è nulla.", 208, con.getTipologia().ID);
                        continue;
                    }
                    indT = ret.addTratto(nodeIn, nodeFin, lung, diam, spess, Kgs, 0);
                    if (indT > 0)
                    {
                        ret.Tratti[indT - 1].linkName = con.getLinkName();
                        if (key_Kgs.Equals("MON"))
                        {
                            ret.Tratti[indT - 1].coeff_a = 1.852;
                            ret.Tratti[indT - 1].coeff_b = -4.871;
                        }
                    }
                    con.Link = indT.ToString();
                }
                catch (Exception e)
                {
                    addError("Impossibile utilizzare la condotta. " + e.Message, 295, con.ID);
                }

                if (indT > 0)
                {
                    pompe = getObjects(148, "Link", con.getLink());
                    if (pompe != null)
                    {
                        if (pompe.Length > 1)
                            addError("La condotta " + con.Nome + " ha più di una pompa", 295, con.ID);
                        csiPompa pom = (csiPompa)pompe[0];
                        double punto = Math.Round(pom.getProg() / con.lunghezza_calc, 2);
                        ret.setPompa(indT, punto, pom.getCurva());
                        n_pompe++;
                        string pompaName = pom.Nome;
                    }

                }

                if (indT > 0)
                {
                    valvole = getObjectsFS(151, "Link='" + con.getLink() + "' AND Funzione LIKE 'valvola%'", "");
                    if (valvole != null)
                    {
                        if (valvole.Length > 1)
                            addError("La condotta " + con.Nome + " ha più di una valvola", 295, con.ID);
                        else if (valvole.Length>0 && pompe!=null && pompe.Length>0)
                            addError("La condotta " + con.Nome + " ha più di un dispositivo", 295, con.ID);
                        csiApparecchiatura valv = (csiApparecchiatura)valvole[0];
                        double punto = Math.Round(valv.getProg() / con.lunghezza_calc, 2);
                        double DN = valv.getTipologia().getParameter("DN");
                        if (DN == 0) DN = 100;
                        ret.setValvola(indT, punto, DN, valv.K, valv.DY);
                        n_valvole++;
                        string valvolaName = valv.Nome;
                    }
                }

                pozzetti = getObjectsFS(658, "Link='" + con.getLink() + "' AND LinkPos<>'' AND Q>0", "");
                if (pozzetti != null && pozzetti.Length>0)
                {
                    for (k = 1; k <= pozzetti.Length; k++)
                    {
                        double Q = pozzetti[k - 1].getVarD("Q");
                        ret.addAllacciamentoTratto(con.Nome, Q);
                    }
                }
            }


            msg = "Numero di tipologie tubazioni: ";
            int n_tipologie = tipologie.Count;
            addCommentMessage(msg + n_tipologie.ToString());
            addCommentMessage("Numero di valvole: " + n_valvole.ToString());
            addCommentMessage("Numero di pompe: " + n_pompe.ToString());

            double Qnodi = ret.getSumQNodi();
            double Qtratti = ret.getSumQTratti();
            addCommentMessage("Portate erogate nei nodi: " + Qnodi.ToString("0.##"));
            addCommentMessage("Portata distribuite dei tratti e riportate nei nodi: " + Qtratti.ToString("0.##"));
            double Qerogata = Qnodi + Qtratti;
            addCommentMessage("Portata erogata totale: " + Qerogata.ToString("0.##"));

            int nCondotte = getDataCount(295);
            for (int ncon = 1; ncon <= nCondotte; ncon++)
            {
                csiObject con = getObject(295, ncon);
                csiCheck check = con.getCheck(csiObject.checkMode.verify);
                if (check != null && !check.bResult)
                    addError(con.objectName() + "." + con.getName() + ": " + check.status, con.csiType(), con.ID);
            }

            if (mode == 1)
            {
                if (getCountMessages(csiObjectMsgLink.Tipo.warning) != 0 || 
                    getCountMessages(csiObjectMsgLink.Tipo.error) != 0)
                {
                    executeProcess = 100;
                    c.Verifica = "ATTENZIONE CI SONO WARNINGS E/O ERRORI";
                    addCommentMessage(c.Verifica);
                    return (messages);
                }
            }
            if (mode == 2)
            {
                if (getCountMessages(csiObjectMsgLink.Tipo.error) > 0)
                {
                    executeProcess = 100;
                    c.Verifica = "ATTENZIONE CI SONO ERRORI IMPOSSIBILE PROSEGUIRE IL CALCOLO";
                    addCommentMessage(c.Verifica);
                    return (messages);
                }
            }


            if (mode == 1)
            {
                //Analisi preventiva dei nodi secondo i soli codici
                List<string> warnings = ret.checkNodiDuplicati();
                if (warnings.Count > 0)
                {
                    foreach (string warning in warnings)
                        addError(warning);
                }
                return (messages);
            }
            if (mode == 100)
            {
                return (messages);
            }
            executeProcess = 30;
            executeProcessLabel = "Calcolo rete";
            try
            {
                ret.Calculate();
            }
            catch (Exception e)
            {
                ret.saveLog(getTempPath() + getActiveFileName(2) + ".log");
                // Besides the log, a failed solve dumps the assembled network with asJson to a
                // .json file beside it.
                ret.asJson(getTempPath() + getActiveFileName(2) + ".json");
                addError("Impossibile effettuare il calcolo: " + e.Message);
                foreach (string _m in ret.msg)
                    addError(_m);
                csiActionCommand.ShowMessage(this, this, "Impossibile effettuare il calcolo: " + e.Message);
                return (messages);
            }
            ret.saveLog(getTempPath() + getActiveFileName(2) + ".log");

            executeProcess = 60;
            executeProcessLabel = "Calcolo portate";
            // Results are mapped back by pipe index. Link, set to the tratto number during
            // assembly, selects the result. An empty Link is warned about, and "0" is skipped
            // silently.
            for (j = 1; j <= getDataCount(295); j++)
            {
                csiCondottaIrrigua con = (csiCondottaIrrigua)getObject(295, j);
                if (con.Link.Equals(""))
                {
                    addWarning("Errore nel recupero dati condotta: " + con.Nome);
                    continue;
                }
                int num = Convert.ToInt32(con.Link);
                if (num == 0) continue;
                con.setVarD("Qo", ret.getTrattoQ(num));
                con.setVarD("DH", ret.getTrattoDH(num));
                con.setVarD("V", ret.getTrattoV(num));
                con.setVarD("HIni", ret.getTrattoHIni(num));
                con.setVarD("HEnd", ret.getTrattoHEnd(num));

                //Per la condotta se esistono le coordinate, calcola i punti massimo e minimo in termini di pressione sul terreno
                con.coords = con.loadCoords(0);
                if (con.coords != null && con.coords.Length > 0)
                {
                    double minQuotaTerreno = 0;
                    double maxQuotaTerreno = 0;
                    double zTerritorio = territorio.getZ(con.coords[0].x, con.coords[0].y, uSdM.m, false);
                    double press = con.getPterr(1);

                    minQuotaTerreno = press; maxQuotaTerreno = press;
                    for (int kk = 2; kk <= con.coords.Length; kk++)
                    {
                        zTerritorio = territorio.getZ(con.coords[kk - 1].x, con.coords[kk - 1].y, uSdM.m, false);
                        press = con.getPterr(kk);
                        if (press < minQuotaTerreno) minQuotaTerreno = press;
                        if (press > maxQuotaTerreno) maxQuotaTerreno = press;
                    }

                    con.setVarD("Pmin",minQuotaTerreno);
                    con.setVarD("Pmax",maxQuotaTerreno);
                }
            }
            makeVertex();

            if (!r.usaNodi)
                for (i = 1; i <= getDataCount(658); i++)
                {
                    p = (csiPozzettoIrriguo)getObject(658, i);
                    if (p.Funzione.Equals("presa irrigua"))
                        p.setVar("Q", 0);   //presa irrigua non calcola la portata;
                    if (!p.Link.Equals(""))
                    {
                        string[] a = p.Link.Split(';');
                        if (a != null && a.Length > 0)
                            for (j = 1; j <= a.Length; j++)
                            {
                                string linkText = a[j - 1];
                                csiCondottaIrrigua cond = (csiCondottaIrrigua)csiObjectLink.getCsiObject(this, linkText);
                                if (cond != null)
                                {
                                    if (csiObjectLink.getPos(this, linkText).Equals("I"))
                                    {
                                        if (p.Funzione.Equals("presa"))
                                            p.setVar("Q", p.Q + cond.Qo);
                                        else
                                            p.setVar("H", cond.HIni);
                                    }
                                    else if (csiObjectLink.getPos(this, linkText).Equals("E"))
                                    {
                                        if (p.Funzione.Equals("presa"))
                                            p.setVar("Q", p.Q - cond.Qo);
                                        else
                                            p.setVar("H", cond.HEnd);
                                    }
                                    else if (!p.LinkPos.Equals(""))
                                    {
                                        csiVerticeCondotta v = (csiVerticeCondotta)getObject(155, "Nome", cond.Nome + "." + p.LinkPos);
                                        if (v != null)
                                            p.setVar("H", v.H);
                                    }
                                }
                            }
                    }
                    p.forcesUpdate();
                }
            else
            {
                foreach (IrrNet.TNodo nod in ret.NodiH)
                {
                    p = (csiPozzettoIrriguo)csiObjectLink.getCsiObjectByName(this, nod.linkName);
                    if (p != null)
                    {
                        p.setVar("Q", -nod.Q);
                        p.setVar("H", nod.H);
                        p.forcesUpdate();
                    }
                }
                foreach (IrrNet.TNodo nod in ret.NodiQ)
                {
                    p = (csiPozzettoIrriguo)csiObjectLink.getCsiObjectByName(this, nod.linkName);
                    if (p != null)
                    {
                        p.setVar("Q", nod.Q);
                        p.setVar("H", nod.H);
                        p.forcesUpdate();
                    }
                }
            }            

            //Eseguo la verifica delle condotte secondo l'opzione
            executeProcess = 80;
            executeProcessLabel = "Verifica idraulica elementi";
            if (csiParser.resolveB(this, "CalcoloReteIrrigua.Verifiche"))
            {
                int n = 0;
                for (int ncon = 1; ncon <= getDataCount(295); ncon++)
                {
                    csiCondottaIrrigua con = (csiCondottaIrrigua)getObject(295, ncon);
                    con.setVarI("Verifica", 0);
                    csiVerificaIdraulica v = con.getVerificaIdraulica(0);
                    if (v != null && !v.bResult)
                    {
                        addWarning(con.objectName() + "." + con.Nome + ": " + v.status, con.csiType(), con.ID);
                        n++;
                        con.setVarI("Verifica", 1);
                    }
                }
                if (n == 0)
                    addCommentMessage("Verifica limiti eseguita senza riscontri");
            }

            executeProcess = 100;
            executeProcessLabel = "Calcolo terminato";
            int numWarn = getCountMessages(csiObjectMsgLink.Tipo.warning);
            int numErr = getCountMessages(csiObjectMsgLink.Tipo.error);
            if (numErr > 0 && numWarn > 0)
                c.Verifica = "ATTENZIONE " + numErr.ToString() + " errori " + numWarn.ToString() + " avvertenze";
            else if (numErr > 0)
                c.Verifica = "ATTENZIONE " + numErr.ToString() + " errori";
            else if (numWarn > 0)
                c.Verifica = "ATTENZIONE " + numWarn.ToString() + " avvertenze";
            else
                c.Verifica = "Verifica OK";
            bCalculate = true;
            return (messages);
        }

        /// <summary>
        /// Reports on one csiSettoreIrriguo without solving anything. It gives the area, then the
        /// "presa settore" pozzetto whose Settore equals the sector's Descrizione together with its
        /// Q and Pmin, then the number of "settoriale" condotte in the sector. Each missing piece
        /// ends the report with a message.
        /// </summary>
        public List<csiObjectMsgLink> calculateSettoreIrriguo(csiObject csiObj, int mode)
        {
            csiSettoreIrriguo settore = csiObj as csiSettoreIrriguo;
            // The "0.##" format keeps at most two decimals, so 12.5 prints as "12.5" and 3.0 as
            // "3".
            addMessage(string.Format("{0} Area={1:0.##} ha", settore.Descrizione,settore.Superficie));

            csiPozzettoIrriguo presa = (csiPozzettoIrriguo)this.getObject(658, "Funzione", "presa settore", "Settore", settore.Descrizione);
            if (presa == null)
            {
                addMessage("Non esiste la presa per questo settore!");
                return (messages);
            }
            addMessage(string.Format("Q={0:0.##} l/s Pmin={1:0.##} m", presa.Q, presa.Pmin));

            csiObject[] condotte = this.getObjects(295, "Tipo", "settoriale", "Settore", settore.Descrizione, false);
            if (condotte == null || condotte.Length == 0)
            {
                addMessage("Non esistono condotte in questo settore!");
                return (messages);
            }
            addMessage(string.Format("Condotte n° {0}", condotte.Length));

            return messages;
        }

        public csiCalcoloReteIrrigua getCalcoloReteIrrigua()
        {
            return (csiCalcoloReteIrrigua)this.getObject(3135, 1);
        }

        /// <summary>
        /// Restituisce la rete
        /// </summary>
        /// <returns></returns>
        public IrrNet makeNet()
        {
            // Builds an IrrNet from the current data without solving it and returns it, or returns
            // null on a failure. Formula and Precisione come from csiParser, and problems go into
            // the warnings list rather than the message list.
            double units = 0.01;
            double Kgs = 0;
            string key_Kgs = "GS";
            string key2_Kgs = "Kgs";

            csiObject[] condotte = null;
            csiObject[] vent = null;
            csiPozzettoIrriguo p = null;

            territorio = (csiTerritorio)getTerritorio();
            List<string> tipologie = new List<string>();
            csiReteIrrigua r = (csiReteIrrigua)getObject(5033, 1);
            if (r == null) return null;
            string Formula = csiParser.resolve(this, "CalcoloReteIrrigua.Formula"); // formule di calcolo;
            double Precisione = csiParser.resolveD(this, "CalcoloReteIrrigua.Precisione"); //precisione;

            // Only the first three entries of AcqNet._ListofFormulaEx are recognised here. Any
            // other text keeps "GS".
            if (Formula.Equals(AcqNet._ListofFormulaEx[0])) { key_Kgs = "CW"; key2_Kgs = "Kcw"; }
            else if (Formula.Equals(AcqNet._ListofFormulaEx[1])) { key_Kgs = "GS"; key2_Kgs = "Kgs"; }
            else if (Formula.Equals(AcqNet._ListofFormulaEx[2])) { key_Kgs = "MON"; key2_Kgs = "Khw"; }

            point3D P;
            int nodeIn = 0;
            int nodeFin = 0;
            IrrNet ret = null;
            try
            {
                ret = new IrrNet();
            }
            catch (Exception e)
            {
                addWarning("Impossibile usare il modulo di calcolo: " + e.Message);
                return null;
            }
            // The no-argument IrrNet constructor is used here, unlike the calculation methods.
            if (key_Kgs.Equals("CW")) ret.Formula = 0;
            else if (key_Kgs.Equals("GS")) ret.Formula = 1;
            else if (key_Kgs.Equals("MON")) ret.Formula = 2;
            ret.precisione = Precisione;

            addWarning("Formula: " + Formula);
            addWarning("Precisione: " + Precisione.ToString());

            // The start pozzetto is searched among type 143 and the end pozzetto among type 658.
            // Matched nodes are named Nome plus "[presa]" or "[erogazione]" or plain Nome.
            // Unmatched ends are named "*".
            int nHpresa = getDataCount(658, "Funzione", "presa irrigua");

            int i, j, k;
            int n_condotte = 0;
            int n_valvole = 0;
            int n_pompe = 0;
            condotte = getObjects(295);
            if (condotte != null)
                n_condotte = condotte.Length;

            for (i = 1; i <= n_condotte; i++) condotte[i - 1].setVar("Qo", 0);

            for (i = 1; i <= n_condotte; i++)
            {
                csiCondottaIrrigua con = (csiCondottaIrrigua)condotte[i - 1];
                string msg = con.objectName() + "." + con.Nome;

                P = csiRappresentazioneMultiLinea.getFirstVertex(con);
                if (P == null) continue;
                double zIni = territorio.getZ(P.x, P.y, uSdM.m, false);
                //Impostazione vertice iniziale:
                //Per trovare i nodi relativi agli estremi della condotta devo avere salvato il link con la chiave dell'oggetto
                csiObject[] objList = getObjectsFS(143, "Link LIKE '%" + con.getLink() + ".I%'", "");
                if (objList != null && objList.Length > 0)
                {
                    p = (csiPozzettoIrriguo)objList[0];
                    if (p != null && p.Funzione.Equals("presa irrigua")) nodeIn = ret.addNodoH(P.x, P.y, zIni, p.H, units, p.Nome + "[presa]");
                    else if (p != null && p.Funzione.Equals("presa settore")) nodeIn = ret.addNodoQ(P.x, P.y, zIni, p.Q, units, p.Nome + "[erogazione]");
                    else if (p != null) nodeIn = ret.addNodoQ(P.x, P.y, zIni, 0, units, p.Nome);
                }
                else
                {
                    nodeIn = ret.addNodoQ(P.x, P.y, zIni, 0, units, "*");
                }
                //Impostazione vertice finale
                P = csiRappresentazioneMultiLinea.getLastVertex(con);
                if (P == null) continue;
                double zFin = territorio.getZ(P.x, P.y, uSdM.cm, false);
                objList = getObjectsFS(658, "Link LIKE '%" + con.getLink() + ".E%'", "");
                if (objList != null && objList.Length > 0)
                {
                    p = (csiPozzettoIrriguo)objList[0];
                    if (p != null && p.Funzione.Equals("presa irrigua")) nodeFin = ret.addNodoH(P.x, P.y, zFin, p.H, units, p.Nome + "[presa]");
                    else if (p != null && p.Funzione.Equals("presa settore")) nodeFin = ret.addNodoQ(P.x, P.y, zFin, p.Q, units, p.Nome + "[erogazione]");
                    else if (p != null) nodeFin = ret.addNodoQ(P.x, P.y, zFin, 0, units, p.Nome);
                }
                else
                {
                    nodeFin = ret.addNodoQ(P.x, P.y, zFin, 0, units, "*");
                }


                //Impostazione tratto
                int n_T = ret.Tratti.Count;
                csiTipologia t = con.getTipologia();
                if (!tipologie.Contains(t.Nome))
                {
                    Kgs = t.getParameter(key2_Kgs);
                    if (Kgs <= 0)
                    {
                        // An invalid roughness coefficient stops the build. The message is added
                        // to warnings and null is returned.
                        warnings.Add(new csiObjectMsgLink("La tipologia " + t.Nome + " non ha un coefficiente di scabrezza valido", 208, con.getTipologia().ID));
                        return null;
                    }
                    if (key_Kgs.Equals("MON"))
                        Kgs = 4.727 * Math.Pow(Kgs, -1.852);
                    else if (key_Kgs.Equals("CW"))
                        Kgs /= 1000;
                    tipologie.Add(t.Nome);
                }

                int indT = 0;
                try
                {
                    // Tratti here use the inner diameter and getLunghezza(false), not
                    // lunghezza_calc.
                    double diam = t.Forma2D.getDiametroInterno(uSdM_L.m);
                    double spess = t.Forma2D.getSpessore(uSdM_L.m);
                    // An exception while adding the tratto stops the build. The message goes to
                    // warnings and null is returned.
                    indT = ret.addTratto(nodeIn, nodeFin, con.getLunghezza(false), diam, spess, Kgs, 0);
                }
                catch (Exception e)
                {
                    warnings.Add(new csiObjectMsgLink("Impossibile utilizzare la condotta. " + e.Message, 295, con.ID));
                    return null;
                }

                if (indT > 0)
                {
                    objList = getObjects(148, "Link", con.getLink());
                    if (objList != null)
                    {
                        csiPompa pom = (csiPompa)objList[0];
                        // The pump position uses the vertex number in LinkPos. For example, a
                        // progressive distance of 40 on a Lunghezza of 160 gives 0.25.
                        double punto = Math.Round(csiRappresentazioneMultiLinea.getProg(con, Convert.ToInt32(pom.LinkPos), false) / con.Lunghezza, 2);
                        ret.setPompa(indT, punto, pom.getCurva());
                        n_pompe++;
                        string pompaName = pom.Nome;
                    }

                }

                if (indT > 0)
                {
                    // Only equipment whose Funzione is exactly "Valvola di regolazione" is placed.
                    // DN is divided by 1000, so DN 150 is passed as 0.15.
                    objList = getObjects(151, "Link", con.getLink(), "Funzione", "Valvola di regolazione", false);
                    if (objList != null)
                    {
                        csiApparecchiatura valv = (csiApparecchiatura)objList[0];
                        double punto = Math.Round(valv.getProg() / con.Lunghezza, 2);
                        double DN = valv.getTipologia().getParameter("DN");
                        ret.setValvola(indT, punto, DN / 1000, valv.K, valv.DY);
                        n_valvole++;
                        string valvolaName = valv.Nome;
                    }
                }

                objList = getObjectsFS(658, "Link='" + con.getLink() + "' AND LinkPos<>'' AND Q>0", "");
                if (objList != null && objList.Length>0)
                {
                    for (k = 1; k <= objList.Length; k++)
                    {
                        double Q = objList[k - 1].getVarD("Q");
                        ret.addAllacciamentoTratto(con.Nome, Q);
                    }
                }
            }
            
            // The network is returned unsolved, with nodes, tratti, pumps, valves and connections
            // set.
            return (ret);
        }
        /// <summary>
        /// Imposta il codice dei vertici delle condotte dall'esterno.
        /// </summary>
        /// <param name="Code"></param>
        /// <param name="NomeCondotta"></param>
        /// <param name="ivertice"></param>
        /// <param name="bParzialCode"></param>
        /// <param name="Param"></param>
        /// <param name="value"></param>
        public void setCodeVertex(string Code, string NomeCondotta, int ivertice, bool bParzialCode, string Param, double value)
        {
            // Targets the vertex named pipe Nome, dot, index: "C1" and 3 give "C1.3". With
            // bParzialCode the code is appended, so an existing "A" plus "P" gives "AP"; otherwise
            // the code is replaced. A missing vertex is ignored.
            string link = NomeCondotta + "." + ivertice.ToString();
            csiVerticeCondotta v = (csiVerticeCondotta)getObject(155, "Nome", link);
            if (!Object.Equals(v, null))
            {
                if (bParzialCode) v.Codice += Code;
                else v.Codice = Code;
                if (!Param.Equals(""))
                    v.setVar(Param, value);
            }
        }

        public void setCodeVertex(string Code, string Link, string LinkPos, bool bParzialCode, string Param, double value, string Info, string Pozzetto)
        {
            // Link must split into exactly two dot-separated parts, a type and an ID. Any other
            // shape does nothing, and a non-numeric part makes Convert.ToInt32 throw.
            string[] pp = Link.Split('.');
            if (pp.Length == 2)
            {
                int type = Convert.ToInt32(pp[0]);
                int id = Convert.ToInt32(pp[1]);
                csiProduct con = (csiProduct)getObject(type, "ID", id.ToString());
                if (Object.Equals(con, null)) return;

                // LinkPos is used as the vertex suffix after the element's Nome, as in the index
                // overload.
                string link = con.Nome + "." + LinkPos;
                csiVerticeCondotta v = (csiVerticeCondotta)getObject(155, "Nome", link);
                if (!Object.Equals(v, null))
                {
                    if (bParzialCode) v.Codice += Code;
                    else v.Codice = Code;
                    if (!Param.Equals(""))
                        v.setVar(Param, value);
                    // Info accumulates: an existing "x" plus "y" gives "x;y". Pozzetto is
                    // overwritten on every call.
                    if (!Info.Equals(""))
                    {
                        if (!v.Info.Equals(""))
                            v.Info += ";" + Info;
                        else
                            v.Info = Info;
                    }
                    v.Pozzetto = Pozzetto;
                }
            }
        }

        public void setCodeVertex(string Code, string Links, bool bParzialCode, string Param, double value, string Pozzetto)
        {
            // Each ";"-separated entry must read type.id.pos. "I" maps to vertex 1 and "E" to the
            // last vertex, so "295.12.E" on a five-vertex pipe targets Nome plus ".5". Other
            // positions, shapes or unknown IDs are skipped.
            string[] pp = Links.Split(';');
            if (pp == null) return;
            for (int i = 1; i <= pp.Length; i++)
            {
                string[] a = pp[i - 1].Split('.');
                if (a.Length == 3)
                {
                    string link = "";
                    int type = Convert.ToInt32(a[0]);
                    int id = Convert.ToInt32(a[1]);
                    string pos = a[2];
                    csiProduct con = (csiProduct)getObject(type, "ID", id.ToString());
                    if (Object.Equals(con, null)) continue;
                    if (pos.Equals("I"))
                        link = con.Nome + ".1";
                    else if (pos.Equals("E"))
                        link = con.Nome + "." + csiRappresentazioneMultiLinea.getNumVertex(con).ToString();
                    else continue;
                    csiVerticeCondotta v = (csiVerticeCondotta)getObject(155, "Nome", link);
                    if (!Object.Equals(v, null))
                    {
                        if (bParzialCode) v.Codice += Code;
                        else v.Codice = Code;
                        if (!Param.Equals(""))
                            v.setVar(Param, value);
                        v.Pozzetto = Pozzetto;
                    }
                }
            }
        }

        /// <summary>
        /// Shifts condotte, topographic points (type 523) and free pozzetti by dx, dy. Pipe
        /// coordinates are edited in place and saved back with saveCoords.
        /// </summary>
        public override void traslateElements(double dx, double dy, double rotZ)
        {
            //Condotte - trasla tutti i punti
            csiObject[] condotte = getObjects(295);
            if (condotte != null)
            {
                foreach (csiEMTrasporto condotta in condotte)
                {
                    condotta.coords = condotta.loadCoords(0);
                    if (condotta.coords != null)
                    {
                        foreach (point3D p in condotta.coords)
                        {
                            p.x += dx; p.y += dy;
                        }
                        condotta.saveCoords(0, condotta.coords);
                    }
                }
            }

            csiObject[] punti = getObjects(523);
            if (punti != null)
            {
                foreach (csiObject punto in punti)
                    punto.moveLocation(null, dx, dy);
            }

            csiObject[] poz = getObjects(658);
            if (poz != null)
            {
                foreach (csiObject pozzetto in poz)
                {
                    // Pozzetti with a LinkPos are not moved by this step.
                    if (pozzetto.getVarS("LinkPos").Equals(""))
                        pozzetto.moveLocation(null, dx, dy);
                }
            }
        }

        public override csiSimulazione getSimulObject()
        {
            return null;
        }

        /// <summary>
        /// Type 183 is also the simulation object that retrieveResultsEPANET reads its start date
        /// and time from.
        /// </summary>
        public override int getSimulationType()
        {
            return 183;
        }

        public override void ExportModelToJson()
        {
            // The target folder is data\model\Acquedotto.<network Nome>\ under edsPath and is
            // created when missing. rete_irrigua has to be loaded beforehand, because this method
            // does not load it.
            string jsonFolderSave = edsPath + @"\data\model\Acquedotto." + getNomeAcquedotto() + @"\";
            if (!System.IO.Directory.Exists(jsonFolderSave)) System.IO.Directory.CreateDirectory(jsonFolderSave);
            //Il componente con la tipologia del progetto
            this.makeJsonFile(jsonFolderSave + "ReteIrrigua.1.json", rete_irrigua.toJson());

            //POZZETTI
            csiObject[] pozzetti = getObjects(658);
            if (pozzetti != null)
            {
                for (int i = 1; i <= pozzetti.Length; i++)
                {
                    // File names are objectName plus the 1-based position in the array, so the
                    // second pozzetto's name ends in "2.json".
                    this.makeJsonFile(jsonFolderSave + pozzetti[i - 1].objectName() + i.ToString() + ".json", pozzetti[i - 1].toJson());
                }
            }

            //CONDOTTE
            csiObject[] condotte = this.getObjects(295);
            if (condotte != null)
            {
                for (int i = 1; i <= condotte.Length; i++)
                {
                    this.makeJsonFile(jsonFolderSave + condotte[i - 1].objectName() + i.ToString() + ".json", condotte[i - 1].toJson());
                }
            }
        }

        public override void export2Kml(string filename)
        {
            XmlTextWriter w = new XmlTextWriter(filename, Encoding.UTF8);
            if (w == null) return;

            w.Close();
        }

        public override string importMask()
        {
            // File dialog filter text: a description and the pattern *.csi, separated by "|".
            return "Acquedotto Evnovo|*.csi";
        }

        /// <summary>
        /// Imports text and XML files from one folder in a fixed order. Each loader that reports
        /// failure stops the whole import. A file that is absent is simply skipped.
        /// </summary>
        public override void importStandardFiles(string path)
        {
            territorio = (csiTerritorio)getTerritorio();

            string filename = path + @"\territorio.txt";
            if (System.IO.File.Exists(filename))
            {
                if (territorio != null)
                    if (!territorio.loadExternalData(filename)) return;
            }

            filename = path + @"\acquedotto.txt";
            if (System.IO.File.Exists(filename))
            {
                // acquedotto.txt is loaded only when rete_irrigua has already been set by a loader
                // such as checkModel.
                if (rete_irrigua != null)
                    if (!rete_irrigua.loadExternalData(filename)) return;
            }

            filename = path + @"\tipologie.xml";
            if (System.IO.File.Exists(filename))
            {
                if (!getObject(208).loadExternalData(filename)) return;
            }

            // These four types are cleared whenever the import gets this far, even if their files
            // are absent later.
            clearData(523);
            clearData(658);
            clearData(295);
            clearData(5026);

            // Points are loaded before condotte, condotte before pozzetti, and pozzetti before
            // profiles.
            filename = path + @"\punti.txt";
            if (System.IO.File.Exists(filename))
            {
                if (!getObject(523).loadExternalData(filename)) return;
            }
            filename = path + @"\condotte.txt";
            if (System.IO.File.Exists(filename))
            {
                if (!getObject(295).loadExternalData(filename)) return;
            }
            filename = path + @"\pozzetti.txt";
            if (System.IO.File.Exists(filename))
            {
                if (!getObject(658).loadExternalData(filename)) return;
            }

            filename = path + @"\profili.txt";
            if (System.IO.File.Exists(filename))
            {
                if (!getObject(5026).loadExternalData(filename)) return;
            }
        }

        
        /// <summary>
        /// Importazione punti dal land xml
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public override bool importFromLandXML(string filename)
        {
            //prelevo le informazioni dall'oggetto di import
            csiImportLandXML impData = (csiImportLandXML)getObject(298, 1);
            // Needs import object 298. Its punti setting is passed to LandXML.read, and each point
            // read becomes a csiPuntoTopografico with its own name and coordinates.
            if (impData == null) return false;

            //creo e lettura dell'oggetto landXML che importa i dati direttamente dal file xml senza bisogno di fare la lettura con stream
            LandXML _land = new LandXML();
            _land.read(filename, impData.punti, false, false);

            //creazione dei punti del territorio
            foreach (LandXML.CgPoint _cgP in _land.points)
            {
                csiPuntoTopografico.add(this, _cgP.name, new point3D(_cgP.x, _cgP.y, _cgP.z));
            }
            
            return true;
        }

        #region createDataSet() && getObject()
        //Registrazione degli oggetti interni al componente
        public override void registerObjects()
        {
            // Registers each object type. Where given, the second and third arguments are the
            // library category path and the default entry name.
            base.registerObjects();
            registerObject(new csiReteIrrigua(this));
            registerObject(new csiPozzettoIrriguo(this));
            registerObject(new csiApparecchiatura(this), @"Materiali.apparecchiature.sfiati", @"SF-DN50");
            registerObject(new csiPezzoSpeciale(this), @"Materiali.tubazioni.pezzispeciali", @"PezzoSpeciale.default");
            registerObject(new csiBloccoAncoraggio(this), @"Manufatti.blocchiancoraggio", @"BloccoAncoraggio.default");
            registerObject(new csiPompa(this), @"Materiali.apparecchiature.pompe", @"Pompa.Default");
            registerObject(new csiVascaAccumulo(this), @"Manufatti.Vasche", @"Vasca");
            registerObject(new csiVerticeCondotta(this), @"Territorio.punti", @"VerticeInterno.default");
            registerObject(new csiIdranteAntincendioEsterno(this), @"Materiali.idranti.esterni", @"Idrante sprasuolo-DN50-2x45");

            // wizardData is dropped before the subcomponents register, so a fresh wizard is built
            // later.
            if (!Object.Equals(wizardData, null))
                wizardData = null;
            // Each subcomponent is bound to this component before it registers its own objects.
            foreach (ISubComponent sub in subComponents)
                if (!Object.Equals(sub, null))
                {
                    sub.setComponent(this);
                    sub.registerObjects();
                };
            // createDataSet runs after every registration. The wizard is created only afterwards
            // because it needs the dataset.
            createDataSet();

            //wizard dev'essere creato dopo il database
            if (wizardData == null)
                wizardData = new csiWizardDataAcqNet(this);

            // Resets the warnings list that makeNet fills.
            warnings = new List<csiObjectMsgLink>();
        }

        /// <summary>
        /// Builds the concrete object for the listed types. Other types go to the base class. Every
        /// non-null result then gets its data row.
        /// </summary>
        public override csiObject getObject(int ot_type, int index, bool bInit)
        {
            csiObject obj = null;
            switch (ot_type)
            {
                case 5033:  obj = new csiReteIrrigua(this, index); break;
                case 658: obj = new csiPozzettoIrriguo(this, index); break;
                case 151: obj = new csiApparecchiatura(this, index, bInit); break;
                case 152: obj = new csiBloccoAncoraggio(this, index, bInit); break;
                case 153: obj = new csiPezzoSpeciale(this, index, bInit); break;
                case 148: obj = new csiPompa(this, index, bInit); break;
                case 575: obj = new csiVascaAccumulo(this, index, bInit); break;
                case 155: obj = new csiVerticeCondotta(this, index); break;
                default:
                    obj = base.getObject(ot_type, index, bInit);
                    break;
            }
            if (obj != null)
                obj.createDataRow();

            return (obj);
        }
        #endregion

        #region Analisi rete irrigua

        /// <summary>
        /// Calcola l'altezza idrostatica massima del circuito
        /// </summary>
        /// <returns></returns>
        public bool checkProgetto()
        {
            // Loads territorio, the main network and the type 3333 project, then computes Hmax. It
            // returns true in every case.
            territorio = (csiTerritorio)getTerritorio();
            rete_irrigua = (csiReteIrrigua)getObject(5033, 1);
            progetto = (csiProgettoReteIrrigua)getObject(3333, 1);
            calcHmax();
            return true;
        }

        /// <summary>
        /// Trasforma la stringa di denominazione della selezione nell'oggetto da analizzare
        /// </summary>
        /// <returns></returns>
        public csiObject[] getCondotteRete()
        {
            // Turns ProgettoReteAcquedotto.Selezione into objects. "Tutta la rete" gives all type
            // 295 objects. "Esplora dati" follows the Link of each type 210 "Condotta" entry.
            // "profilo " plus a name gives the profile's elements. Any other text, or an empty
            // match, returns null.
            csiObject[] list = null;
            string profilo = csiParser.resolve(this, "ProgettoReteAcquedotto.Selezione");
            if (profilo.Equals("Tutta la rete"))
                list = getObjects(295);
            else if (profilo.Equals("Esplora dati"))
            {
                csiObject[] conns = getObjects(210, "TipoElemento", "Condotta");
                if (conns != null && conns.Length > 0)
                {
                    list = new csiObject[conns.Length];
                    for (int i = 1; i <= conns.Length; i++)
                    {
                        // An entry whose Link does not resolve leaves a null slot in the array.
                        list[i - 1] = csiObjectLink.getCsiObject(this, conns[i - 1].Link);
                    }
                }
            }
            else if (profilo.StartsWith("profilo "))
            {
                // The text after the eight-character prefix "profilo " is the profile Nome:
                // "profilo Nord" looks up "Nord".
                csiProfilo profilo1 = (csiProfilo)getObject(5026, "Nome", profilo.Substring(8));
                if (profilo1 != null)
                {
                    list = new csiObject[profilo1.Elementi.Length];
                    for (int j = 1; j <= profilo1.Elementi.Length; j++)
                    {
                        list[j - 1] = getObject(profilo1.Elementi[j - 1].ot_type, "ID", profilo1.Elementi[j - 1].objID.ToString());
                    }
                }
            }
            return (list);
        }

        /// <summary>
        /// Calcola l'altezza idrostatica massima
        /// </summary>
        public void calcHmax()
        {
            // Hmax becomes the highest H among "presa" pozzetti, starting from 0. Heads of 120 and
            // 95 give 120, and a network with no presa keeps 0.
            progetto.Hmax = 0;
            csiObject[] pozzetti = getObjects(143);
            if (Object.Equals(pozzetti, null)) return;
            foreach (csiPozzettoIrriguo p in pozzetti)
                if (p.Funzione.Equals("presa") && p.H > progetto.Hmax)
                    progetto.Hmax = p.H;
        }

        #region Definizione dei pozzetti di ispezione
        /// <summary>
        /// Places inspection pozzetti every passo along a profile and returns how many were added.
        /// Lmin is the smallest gap allowed before the extra pozzetto at the profile end.
        /// </summary>
        private int addPozzettiInProfiloPerProgressiva(csiProfilo profilo, double passo, double Lmin, string tipologia)
        {
            double Lc = profilo.getLunghezza(0);
            int npozzetti = 0;
            if (Lc > 0 && passo > 0)
            {
                double progressivaSave = 0;
                //Calcolo i vertici presenti in mezzeria alle condotte
                int NVertexProg = Convert.ToInt32(Lc / passo) + 1;
                if (NVertexProg > 1)
                {
                    for (int j = 1; j <= NVertexProg; j++)
                    {
                        double progressiva = 0;         //Progressiva reale della condotta
                        csiObject csiObj = null;
                        double progressivaLocale = (j - 1) * passo;
                        if (j == NVertexProg || progressivaLocale > Lc)
                        {
                            // The end pozzetto is added only when the distance from the last
                            // placed one exceeds Lmin. In the example, 95 − 80 = 15 > 10, so one
                            // is added at 95.
                            if ((Lc - progressivaSave) > Lmin)
                            {
                                csiObj = profilo.getElemByProg(Lc, out progressiva);
                                if (csiObj == null) break;
                                point3D pt = csiRappresentazioneMultiLinea.getPointByProg((csiProduct)csiObj, progressiva, false);
                                csiPozzettoIrriguo poz = csiPozzettoIrriguo.add(this, pt, csiObj.getLink(), "p" + progressiva.ToString("0"));
                                poz.Funzione = "ispezione";
                                poz.Tipologia = tipologia;
                                npozzetti++;
                            }
                            break;
                        }
                        // progressivaSave moves only when a pozzetto is actually placed, so the
                        // end test measures from the last real pozzetto.
                        csiObj = profilo.getElemByProg(progressivaLocale, out progressiva);
                        if (csiObj != null)
                        {
                            point3D pt = csiRappresentazioneMultiLinea.getPointByProg((csiProduct)csiObj, progressiva, false);
                            // Names are "p" plus the element's local progressive distance rounded
                            // to a whole number: 40.3 gives "p40".
                            csiPozzettoIrriguo poz = csiPozzettoIrriguo.add(this, pt, csiObj.getLink(), "p" + progressiva.ToString("0"));
                            poz.Funzione = "ispezione";
                            poz.Tipologia = tipologia;
                            npozzetti++;
                            progressivaSave = progressivaLocale;
                        }
                    }
                }
            }
            return (npozzetti);
        }

        /// <summary>
        /// Adds inspection pozzetti to one element by criterio: 1 places one every passo, 2 places
        /// them at ends and interior vertices, 3 at ends only, 4 at interior vertices only. It
        /// returns the count added, and any other criterio adds none.
        /// </summary>
        private int addPozzettiInCondotta(csiObject[] elements, csiProduct elem, int criterio, double passo, int pos, 
                                          double Lmin, double progIni, string tipologia)
        {
            double units = 1;
            int n_add = 0;
            point3D P = null;
            double L = elem.getLunghezza();
            int numVertex = csiRappresentazioneMultiLinea.getNumVertex(elem);
            csiPozzettoIrriguo p = null;
            if (criterio == 1 && passo > 0)
            {
                //Calcolo i vertici presenti in mezzeria alle condotte
                int NVertexProg = Convert.ToInt32(L / passo) + 1;
                if (NVertexProg > 1)
                {
                    for (int j = 1; j <= NVertexProg; j++)
                    {
                        double progressivaLocale = (j - 1) * passo;
                        if (progressivaLocale > L) break;
                        P = csiRappresentazioneMultiLinea.getPointByProg(elem, progressivaLocale, false);
                        p = csiPozzettoIrriguo.add(this, P, elem.getLink(), "p" + progressivaLocale.ToString("0"));
                        if (p != null) 
                        { 
                            p.Funzione = "ispezione"; 
                            p.Tipologia = tipologia;
                            n_add++; 
                        }
                    }
                }
            }
            if (criterio == 2 || criterio == 3)
            {
                //Calcolo il pozzetto d'origine
                #region Pozzetto all'origine
                P = csiRappresentazioneMultiLinea.getVertex(elem, 1);
                // An end touched by no other element (within 1 unit) gets a pozzetto linked to the
                // element with ".I" or ".E". A shared end gets an unlinked one that finds its
                // elements itself, but only when no type 143 object lies within 1.0.
                if (csiRappresentazioneMultiLinea.getConvergentElements(elements, P, units, elem.Nome).Length == 0)
                {
                    p = csiPozzettoIrriguo.add(this, new point3D(P.x, P.y, P.z), elem.getLink() + ".I", "");
                    if (p != null) { p.Funzione = "ispezione"; p.Tipologia = tipologia; n_add++; }
                }
                else if (Object.Equals(this.getNearestElemento(143, P, 1.0), null))
                {
                    p = csiPozzettoIrriguo.add(this, new point3D(P.x, P.y, P.z), "", "");
                    if (p != null) { p.findElements(); p.Funzione = "ispezione"; p.Tipologia = tipologia; n_add++; }
                }
                #endregion

                //Calcolo il pozzetto di fine tubazione
                #region Pozzetto al termine
                P = csiRappresentazioneMultiLinea.getVertex(elem, numVertex);
                if (csiRappresentazioneMultiLinea.getConvergentElements(elements, P, units, elem.Nome).Length == 0)
                {
                    p = csiPozzettoIrriguo.add(this, new point3D(P.x, P.y, P.z), elem.getLink() + ".E", "");
                    if (p != null) { p.Funzione = "ispezione"; p.Tipologia = tipologia; n_add++; }
                }
                else if (Object.Equals(this.getNearestElemento(143, P, 1.0), null))
                {
                    p = csiPozzettoIrriguo.add(this, new point3D(P.x, P.y, P.z), "", "");
                    if (p != null) { p.findElements(); p.Funzione = "ispezione"; p.Tipologia = tipologia; n_add++; }
                }
                #endregion
            }
            if (criterio == 2 || criterio == 4)
            {
                //Calcolo dei vertici interni
                for (int j = 2; j < numVertex; j++)
                {
                    P = csiRappresentazioneMultiLinea.getVertex(elem, j);
                    p = csiPozzettoIrriguo.add(this, new point3D(P.x, P.y, P.z), elem.getLink(), "v" + j.ToString());
                    if (p != null) { p.Funzione = "ispezione"; p.Tipologia = tipologia; n_add++; }
                }
            }
            return (n_add);
        }
        #endregion

        #region Posizionamento e calcolo apparecchiature 
        public void posizionamentoSfiati(bool bEsploraDati)
        {

        }

        public void posizionamentoScarichi(bool bEsploraDati)
        {

        }

        /// <summary>
        /// Runs checkProgetto, then tests each interior vertex of every enabled pipe that has more
        /// than two vertices. Results appear only as messages.
        /// </summary>
        public void posizionamentoBlocchiAncoraggio(bool bEsploraDati)
        {
            csiObject[] condotte = getObjects(295);
            if (condotte == null) return;
            checkProgetto();
            clearMessages();
            foreach (csiCondottaIrrigua c in condotte)
            {
                if (!c.Disabilitato)
                {
                    int n = csiRappresentazioneMultiLinea.getNumVertex(c);
                    if (n > 2)
                        for (int i = 2; i <= n - 1; i++)
                        {
                            checkBloccoInterno(c, i);
                        }
                }
            }
        }

        /// <summary>
        /// Posiziona i pozzetti di ispezione secondo il criterio del progetto
        /// </summary>
        public List<csiObjectMsgLink> posizionamento_pozzetti(int mode)
        {
            // Maps the project's text settings to a placement criterio and a selection, then adds
            // pozzetti and reports how many were added.
            int n_add = 0;
            clearMessages();
            if (!checkProgetto()) { addError("Impossibile inizializzare il progetto"); return messages; }

            int criterio = 0;
            // Order matters: any text containing "Progressiva" means criterio 1 before the other
            // tests run. Text matching none of the four cases leaves criterio 0, and then
            // addPozzettiInCondotta adds nothing.
            if (progetto.PosizionePozzetti.Contains("Progressiva"))
                criterio = 1; //per passo
            else if (progetto.PosizionePozzetti.Equals("Tutti i vertici"))
                criterio = 2; //tutti i vertici
            else if (progetto.PosizionePozzetti.Contains("estremità"))
                criterio = 3; //vertici alle estremita
            else if (progetto.PosizionePozzetti.Contains("interni"))
                criterio = 4; //vertici interni

            int nSelezione = 0;
            // A selection containing neither "Tutta la rete" nor "Esplora dati" is treated as a
            // profile Descrizione.
            if (progetto.Selezione.Contains("Tutta la rete"))
                nSelezione = 1;
            else if (progetto.Selezione.Contains("Esplora dati"))
                nSelezione = 2;
            else 
                nSelezione = 3;

            if (nSelezione == 1)
            {
                csiObject[] condotte = getCondotteRete();
                if (Object.Equals(condotte, null) || condotte.Length == 0) { addError("Non sono presenti condotte"); return messages; }
                //Faccio una ricerca dei pozzetti interni o terminali delle condotte
                foreach (csiCondottaIrrigua cond in condotte)
                {
                    if (!cond.Disabilitato)
                        n_add += this.addPozzettiInCondotta(condotte, cond, criterio, progetto.PassoPozzetti, 
                                                            0, 10, 0, progetto.TipologiaPozzetto);
                }
            }
            else if (nSelezione == 2)
            {
                addMessage("Funzionalità 'esplora rete' non supportata");
            }
            else if (nSelezione == 3)
            {
                csiProfilo profilo1 = (csiProfilo)getObject(5026, "Descrizione", progetto.Selezione);
                if (profilo1 != null)
                {
                    csiObject[] condotte = profilo1.getObjects();
                    if (Object.Equals(condotte, null) || condotte.Length == 0) { addError("Non sono presenti condotte nel profilo"); return messages; }
                    // Only an exact "Progressiva" uses profile-wide spacing. Other criteria go
                    // pipe by pipe within the profile, with Lmin fixed at 10.
                    if (progetto.PosizionePozzetti.Equals("Progressiva"))
                    {
                        n_add += this.addPozzettiInProfiloPerProgressiva(profilo1, progetto.PassoPozzetti, 10, progetto.TipologiaPozzetto);
                    }
                    else if (condotte != null && condotte.Length > 0)
                    {
                        foreach (csiCondottaIrrigua cond in condotte)
                        {
                            if (!cond.Disabilitato)
                                n_add += this.addPozzettiInCondotta(condotte, cond, criterio, progetto.PassoPozzetti, 
                                                                    0, 10, 0, progetto.TipologiaPozzetto);
                        }
                    }
                    else 
                    {
                        addError("Non sono presenti condotte nel profilo"); return (messages); 
                    }
                }
                else
                {
                    addError("Il profilo è inesistente");
                }
            }
            if (n_add > 0)
                addMessage("Inseriti " + n_add.ToString() + " pozzetti");
            return messages;
        }

        /// <summary>
        /// Verifica la necessità di un blocco di ancoraggio nel vertice interno della condotta
        /// </summary>
        /// <param name="c"></param>
        /// <param name="vertice"></param>
        /// <returns></returns>
        public bool checkBloccoInterno(csiCondottaIrrigua c, int vertice)
        {
            // Decides whether an interior vertex needs an anchor block. It needs checkProgetto to
            // have set progetto and territorio. The vertex deviation is in degrees and is
            // converted to radians, so 30° gives about 0.524.
            double deviazione = Math.Abs(csiRappresentazioneMultiLinea.getRotZVertex(c, vertice, 3));

            //Devo vedere se la curva supera il valore previsto 
            if (deviazione <= progetto.DevAngolareMin)
            {
                return false;
            }

            //Controllo che superi
            double rad = deviazione * Math.PI / 180;
            //Non considero gli spessori
            double Di = c.diametro / 1000;
            point3D P = c.getVertex(vertice);

            // Design head is Hmax minus the ground cover, times kPc. With Hmax 120, ground 100 and
            // pipe base 98.5, the head is (120 − 1.5)·kPc = 118.5·kPc.
            double Z_terr = territorio.getZ(P.x, P.y, uSdM.m, false);
            double Zbase = P.z;

            //Pressione massima da Z_terr
            double Hs = (progetto.Hmax - (Z_terr - Zbase)) * progetto.kPc;
            double Fsh = BloccoAncoraggio.calcSpintaCurvaPlanimetrica(Di * 1000, Hs, rad);

            // If the thrust does not exceed Rmin, no block is needed.
            if (Fsh <= progetto.Rmin)
            {
                addMessage("Vertice condotta: " + c.Nome + "." + vertice.ToString() + " Rmin=" + progetto.Rmin.ToString("0.##"));
                return false;
            }

            // lamda is etaSc·Fsh/f. A block is reported as inserted when the resulting rectangular
            // length exceeds twice the diameter in metres, for example 0.4 for a 200 diameter.
            double lamda = progetto.etaSc * Fsh / progetto.f;

            double Lb = BloccoAncoraggio.getLunghezzaBloccoRettangolare(lamda, Zbase);

            if (Lb > 2 * Di)
            {
                addMessage("Vertice condotta: " + c.Nome + "." + vertice.ToString() + " Wmin=" + lamda.ToString("0.##") + " blocco INSERITO");
                return true;
            }
            else
            {
                addMessage("Vertice condotta: " + c.Nome + "." + vertice.ToString() + " Wmin=" + lamda.ToString("0.##"));
                return false;
            }
        }

        public csiBloccoAncoraggio checkBloccoEsterno(csiCondottaIrrigua[] list)
        {
            return null;
        }

        public void definisciProfili()
        {
        }

        /// <summary>
        /// Aggiorna la portata dei pozzetti di erogazione
        /// </summary>
        public void aggiornaErogazionePozzetti(bool bEsploraDati)
        {
            // After checkProgetto, each "erogazione" pozzetto of type 143 gets its Q recomputed by
            // calcQ.
            checkProgetto();
            csiObject[] elements = getObjects(143, "Funzione", "erogazione");
            if (elements != null)
                foreach (csiObject element in elements)
                {
                    csiPozzettoIrriguo p = (csiPozzettoIrriguo)element;
                    p.setVar("Q", p.calcQ());
                }
        }

        public void calcolaErogazionePozzetti(bool bEsploraDati)
        {

        }
        #endregion
        #endregion

        #region funzioni di interfacciamento EPANET
        public bool SaveAsEpanetInp(string filename)
        {
            // Builds the EPANET model and writes it as .inp lines. Errors from getAsInpFile are
            // swallowed and leave no file. The method returns true whenever it completes.
            EPANET e = makeModelEPANET();

            string[] modelData = null;
            try
            {
                modelData = e.getAsInpFile();
            }
            catch (Exception )
            {
            }
            if (modelData != null)
            {
                System.IO.File.WriteAllLines(filename, modelData);
            }

            return (true);
        }

        /// <summary>
        /// Importa in modello CSI a partire da un epanet.
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public bool ImportFromEpanetInp(string filename)
        {
            // ReadAllLines is outside the try, so a missing file throws to the caller. Errors
            // during import or fill return false.
            string[] lines = System.IO.File.ReadAllLines(filename);
            if (lines != null)
            {
                EPANET e = new EPANET();
                try
                {
                    e.import(lines);
                    fill(e);
                }
                catch (Exception)
                {
                    return false;
                }
                return true;
            }
            else
                return false;
        }

        private void fill(EPANET epanet)
        {
            // The EPANET bounding box, scaled by 100, becomes the four-corner outline of the
            // territorio. For example, (10,20)–(30,40) gives (1000,2000), (3000,2000), (3000,4000)
            // and (1000,4000).
            point2D[] bb = epanet.getBoundingBox();
            if (bb != null)
            {
                territorio = (csiTerritorio)getTerritorio();
                if (territorio != null)
                {
                    List<point3D> coords = new List<point3D>();
                    coords.Add(new point3D(bb[0].x * 100, bb[0].y * 100));
                    coords.Add(new point3D(bb[1].x * 100, bb[0].y * 100));
                    coords.Add(new point3D(bb[1].x * 100, bb[1].y * 100));
                    coords.Add(new point3D(bb[0].x * 100, bb[1].y * 100));
                    territorio.saveCoords(0, coords.ToArray());
                }
            }

            getAcquedotto();
            // calcOptions is read from object 3132, the same source used by makeModelEPANET.
            calcOptions = (csiCalcoloReteAcquedotto)getObject(3132, 1);

            //Cancello gli oggetti che esistevano
            clearData(148);
            // Clears the listed object types before rebuilding them from the EPANET data.
            clearData(147);
            clearData(295);
            clearData(658);
            clearData(575);
            clearData(1111);
            clearData(1112);
            clearData(1113);
            clearData(905);

            //Prima fase: Impostazione delle tipologie solo delle condotte
            foreach (EPANET.Pipe p in epanet.pipes)
            {
                // Each pipe with a polyline gets a new tipologia and a csiCondottaIrrigua with
                // coordinates scaled by 100. The checkCategoriaTipologia call makes sure the
                // listed roughness parameters exist in the category.
                point3D[] linePoints = epanet.getLinkPolyline(p.Node1, p.Node2);
                if (linePoints != null)
                {
                    double diam = p.Diameter;
                    double roughness = p.Roughness;
                    // The tipologia name comes from getNextName with a prefix built from the
                    // diameter, such as "EPA-DN150_" for Diameter 150. The value passed to
                    // csiTipologia.add is Diameter/10.
                    string tip = getNextName(208, "EPA-DN" + diam.ToString() + "_");
                    checkCategoriaTipologia(@"Materiali.tubazioni", "Kgs;kms;kcb;kck;kcw;khz", 1, "Circolare");
                    csiTipologia.add(this, tip, "Import da EPANET", "Condotta",
                        @"Materiali.tubazioni", "Circolare", 0, 0, diam / 10, 0);
                    csiCondottaIrrigua.add(this, p.ID, point3D.toScale(linePoints, 100));
                }
            }
            // Curves, then simple controls and rule-based controls, are copied with their
            // description text.
            csiRPCurva.fill(this, epanet.curves);
            foreach (EPANET.Control c in epanet.controls)
                csiRPControllo.add(this, "Simple", c.Description);
            foreach (EPANET.Rule r in epanet.rules)
                csiRPControllo.add(this, "Rule-Based", r.Description);

            foreach (EPANET.Pump p in epanet.pumps)
            {
                point3D[] linePoints = epanet.getLinkPolyline(p.Node1, p.Node2);
                if (linePoints != null)
                {
                    csiCondottaIrrigua cond = csiCondottaIrrigua.add(this, p.ID, point3D.toScale(linePoints, 100));
                    // A pump link becomes a csiCondottaIrrigua. If its polyline has fewer than
                    // three points, expandVertex adds vertices before the pump is placed at
                    // LinkPos "2".
                    if (linePoints.Length < 3)
                        csiRappresentazioneMultiLinea.expandVertex(cond);
                    csiPompa.add(this, p.ID, cond.getLink(), "2");
                }
            }

            foreach (EPANET.Valve v in epanet.valves)
            {
                point3D[] linePoints = epanet.getLinkPolyline(v.Node1, v.Node2);
                if (linePoints != null)
                {
                    csiCondottaIrrigua cond = csiCondottaIrrigua.add(this, v.ID, point3D.toScale(linePoints, 100));
                    if (linePoints.Length < 3)
                        csiRappresentazioneMultiLinea.expandVertex(cond);
                }
            }

            // Junctions are handled after every link exists, so findElements can attach each new
            // pozzetto to the imported condotte. Each junction also gets a topographic point at
            // its unscaled x, y and Elevation.
            foreach (EPANET.Junction j in epanet.junctions)
            {
                csiPozzettoIrriguo poz = null;
                csiPuntoTopografico pMed = csiPuntoTopografico.add(this, "", new point3D(j.x, j.y, j.Elevation));
                // A nonzero BaseDemand gives an "erogazione" pozzetto carrying that demand. Zero
                // gives an "ispezione" pozzetto.
                if (j.BaseDemand != 0)
                {
                    poz = csiPozzettoIrriguo.add(this, j.ID, j.x * 100, j.y * 100, 0, "erogazione", 0, j.BaseDemand);
                }
                else
                {
                    poz = csiPozzettoIrriguo.add(this, j.ID, j.x * 100, j.y * 100, 0, "ispezione", 0, 0);
                }
                poz.findElements();
            }

            foreach (EPANET.Reservoir resr in epanet.reservoirs)
            {
                // Reservoirs become "presa" pozzetti with their Head. Tanks become a topographic
                // point plus a csiVascaAccumulo.
                csiPozzettoIrriguo.add(this, resr.ID, resr.x * 100, resr.y * 100, 0, "presa", resr.Head, 0);
            }

            foreach (EPANET.Tank v in epanet.tanks)
            {
                csiPuntoTopografico pMed = csiPuntoTopografico.add(this, "", new point3D(v.x, v.y, v.Elevation));
                csiVascaAccumulo vasca = csiVascaAccumulo.add(this, v.ID, v.x * 100, v.y * 100, 0);
            }
        }

        /// <summary>
        /// Restituisce la rete C# impostata a partire dallo stato attuale
        /// </summary>
        /// <returns></returns>
        private EPANET makeModelEPANET()
        {
            // Refreshes the shared fields, creates a new EPANET with a title built from the active
            // file name, and fills it through makeModelPipesEPANET.
            territorio = (csiTerritorio)getTerritorio();
            calcOptions = (csiCalcoloReteAcquedotto)getObject(3132, 1);
            condotte = getObjects(295);
            pozzetti = getObjects(658);

            epanet = new EPANET();
            epanet.title = "EXPORT FROM EVNOVO ACQUEDOTTI: " + getActiveFileName(0);
            makeModelPipesEPANET();
            return (epanet);
        }

        private csiObject findEpanetObject(point3D pt, double prec)
        {
            // Searches for a pozzetto of type 143 within 0.1, then a tank of type 575. The
            // tolerance is fixed at 0.1 here.
            csiObject csiObj = csiPozzetto.find(this, 143, pt, 0.1);
            if (Object.Equals(csiObj, null))
                csiObj = csiVascaAccumulo.find(this, 575, pt, 0.1);
            return (csiObj);
        }

        private void makeModelPipesEPANET()
        {
            int nwarn = 0;
            string strKgs = "";
            // The roughness parameter follows the formula text: "Hazen" reads Khz, "Gauckler" Kms,
            // "Darcy" Kcw. Any other text leaves the name empty.
            if (calcOptions.Formula.Contains("Hazen"))
                strKgs = "Khz";
            else if (calcOptions.Formula.Contains("Gauckler"))
                strKgs = "Kms";
            else if (calcOptions.Formula.Contains("Darcy"))
                strKgs = "Kcw";

            if (condotte != null)
            {
                foreach (csiObject obj in condotte)
                {
                    // nwarn counts pipes from 1 and gives synthesized node names, so the third
                    // pipe's unmatched ends are "3i" and "3e".
                    nwarn++;
                    double tol_pos = 0.1;
                    csiObject trovato = null;
                    var con = (csiCondottaIrrigua)obj;
                    con.coords = con.loadCoords(0);
                    string str = "";
                    double altezza = con.getTipologia().Forma2D.getAltezza(uSdM_L.m);
                    if (altezza == 0)
                        addWarning("Il progetto della condotta: " + con.Nome + " ha altezza nulla");
                    double Kgs = con.getTipologia().getParameter(strKgs);
                    // A zero roughness coefficient aborts the whole export at this pipe. Pipes
                    // processed earlier stay in the epanet object.
                    if (Kgs == 0) { addError("coefficiente di scabrezza non corretto nella condotta: " + con.Nome); return; }

                    point3D p = csiRappresentazioneMultiLinea.getFirstVertex(con);
                    if (p != null)              //Prima il nodo iniziale
                    {
                        double zTerr = territorio.getZ(p.x, p.y, uSdM.m, false);
                        // Node depth is ground minus pipe z minus tipologia height minus 0.1. For
                        // example, 100 − 98.5 − 0.2 − 0.1 = 1.2.
                        double prof = zTerr - p.z - altezza - tol_pos;
                        double domanda = 0;
                        string pattern = "";
                        str = "";
                        // A junction already within 0.1 is reused by name and gets no new
                        // coordinate. Otherwise a node is created, and its coordinate is added.
                        string node1 = epanet.findJunction(p.x, p.y, tol_pos);
                        if (node1.Equals(""))
                        {
                            trovato = findEpanetObject(p, 0.1);
                            if (trovato != null)
                            {
                                node1 = trovato.getVarS("Nome");
                                str = trovato.getLinkName();
                                // A pozzetto with "erogazione" becomes a junction with demand Q.
                                // "presa" becomes a reservoir with head H. Any other Funzione
                                // becomes a zero-demand junction. A tank object becomes a tank
                                // with fixed levels 0, 0 and 5 and diameter 5.
                                if (trovato.csiType() == 143)
                                {
                                    if (trovato.getVarS("Funzione").Equals("erogazione"))
                                    {
                                        domanda = trovato.getVarD("Q");
                                        epanet.addJunction(node1, prof, domanda, pattern, str);
                                    }
                                    else if (trovato.getVarS("Funzione").Equals("presa"))
                                    {
                                        double head = trovato.getVarD("H");
                                        epanet.addReservoir(node1, head, pattern, str);
                                    }
                                    else
                                        epanet.addJunction(node1, prof, 0, "", str);
                                }
                                else if (trovato.csiType() == 575)      //vasca
                                {
                                    double initlvl = 0;
                                    double minlvl = 0;
                                    double maxlvl = 5;
                                    double diameter = 5;
                                    epanet.addTank(node1, prof, initlvl, minlvl, maxlvl, diameter, 0, "", str);
                                }
                            }
                            else
                            {
                                node1 = nwarn.ToString() + "i"; //Creo un pozzetto intermedio
                                str = con.getLinkName();
                                epanet.addJunction(node1, prof, domanda, pattern, str);
                            }
                            epanet.addCoord(node1, p.x, p.y);
                        }
                        double diff = zTerr - con.coords[0].z;

                        str = "";
                        p = csiRappresentazioneMultiLinea.getLastVertex(con); //Poi il nodo finale
                        if (p != null)
                        {
                            double zTerrFin = territorio.getZ(p.x, p.y, uSdM.m, false);
                            prof = zTerrFin - p.z - altezza - tol_pos;
                            domanda = 0;
                            pattern = "";
                            string node2 = epanet.findJunction(p.x, p.y, tol_pos);
                            if (node2.Equals(""))
                            {
                                trovato = findEpanetObject(p, 0.1);
                                if (trovato != null)
                                {
                                    node2 = trovato.getVarS("Nome");
                                    str = trovato.getLinkName();
                                    if (trovato.csiType() == 143)
                                    {
                                        if (trovato.getVarS("Funzione").Equals("erogazione"))
                                        {
                                            domanda = trovato.getVarD("Q");
                                            epanet.addJunction(node2, prof, domanda, pattern, str);
                                        }
                                        else if (trovato.getVarS("Funzione").Equals("presa"))
                                        {
                                            double head = trovato.getVarD("H");
                                            epanet.addReservoir(node2, head, pattern, str);
                                        }
                                        else
                                            epanet.addJunction(node2, prof, 0, "", str);
                                    }
                                    else if (trovato.csiType() == 575) //vasca
                                    {
                                        double initlvl = 0;
                                        double minlvl = 0;
                                        double maxlvl = 5;
                                        double diameter = 5;
                                        epanet.addTank(node2, prof, initlvl, minlvl, maxlvl, diameter, 0, "", str);
                                    }
                                }
                                else
                                {
                                    node2 = nwarn.ToString() + "e"; //Creo un pozzetto intermedio
                                    str = con.getLinkName();
                                    epanet.addJunction(node2, prof, domanda, pattern, str);
                                }
                                epanet.addCoord(node2, p.x, p.y);
                            }
                            diff = zTerrFin - con.coords[con.coords.Length - 1].z;

                            //Adesso per la condotta:
                            //Controllo che non sia una pompa
                            double onStatus = 1;
                            string status = "Open";

                            // A pipe carrying a pump is written as a pump link, but only when the
                            // pump has a tipologia and a non-empty curve. The curve points are
                            // added under the tipologia's Nome.
                            csiObject[] pompe = getObjects(148, "Link", con.getLink());
                            if (pompe != null)
                            {
                                csiPompa pomp = (csiPompa)pompe[0];
                                csiTipologia tipolPompa = pomp.getTipologia();
                                if (tipolPompa != null)
                                {
                                    point2D[] pts = pomp.getCurva();
                                    if (pts.Length > 0)
                                    {
                                        for (int i = 1; i <= pts.Length; i++)
                                        {
                                            epanet.addCurve(tipolPompa.Nome, pts[i - 1].x, pts[i - 1].y);
                                        }
                                        epanet.addPump(con.Nome, node1, node2, 0, 0, "", con.getLinkName());
                                    }
                                }
                            }
                            else
                            {
                                //Recupero le valvole
                                csiObject[] valvs = getObjectsFS(151,
                                                                 "Link='" + con.getLink() + "' AND Funzione LIKE 'valvola%'", "");
                                // A valve whose Funzione contains "farfalla" becomes a TCV with DN
                                // in metres, DY and K. Any other valve, or none, writes an
                                // ordinary pipe.
                                if (valvs != null && valvs.Length>0)
                                {
                                    csiApparecchiatura valv = (csiApparecchiatura)valvs[0];
                                    double DN = valv.getTipologia().getParameter("DN") / 1000;
                                    if (valv.Funzione.Contains("farfalla"))
                                        epanet.addValve(con.Nome, node1, node2, DN, "TCV", valv.DY, valv.K, con.getLinkName());
                                    else
                                    {
                                        // The inner diameter is diametro minus twice spessore: 110
                                        // and 5 give 100.
                                        double diamInt = con.diametro - 2 * con.spessore;
                                        epanet.addPipe(con.Nome, node1, node2, con.Lunghezza, diamInt, Kgs,
                                                       onStatus, status, con.getLinkName());
                                    }
                                }
                                else
                                {
                                    double diamInt = con.diametro - 2 * con.spessore;
                                    epanet.addPipe(con.Nome, node1, node2, con.Lunghezza, diamInt, Kgs,
                                                   onStatus, status, con.getLinkName());
                                }
                            }
                            // Origine is overwritten with the start node name chosen above.
                            con.Origine = node1;

                            // Interior vertices 2 to n − 1 are added to the link so that EPANET
                            // keeps the pipe's drawn shape.
                            for (int i = 2; i <= csiRappresentazioneMultiLinea.getNumVertex(con) - 1; i++)
                            {
                                point3D pVert = con.getVertex(i);
                                if (pVert != null)
                                    epanet.addVertex(con.Nome, pVert.x, pVert.y);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Trasferisce l'esito della simulazione nel database simul
        /// </summary>
        /// <param name="epanet"></param>
        public void retrieveResultsEPANET(EPANET epanet)
        {
            // Writes every reporting period of an EPANET result into a .simul text file beside the
            // active file, then reloads type 178 from it.
            csiSimulazione sim = (csiSimulazione)getObject(183, 1);
            if (Object.Equals(sim, null)) return;
            // Start time is the simulation's DataInizio plus the hours and minutes of OraInizio.
            DateTime initialDate = sim.DataInizio;
            initialDate = initialDate.AddHours(ExtDateTime.getHours(sim.OraInizio));
            initialDate = initialDate.AddMinutes(ExtDateTime.getMinutes(sim.OraInizio));
            string stringSimul = System.IO.Path.ChangeExtension(getActiveFileName(0), "simul");
            System.IO.TextWriter tw = System.IO.File.CreateText(stringSimul);
            if (Object.Equals(tw, null)) return;

            string strVarName; string dataString = "";
            tw.WriteLine("#Simulazione: " + epanet.title);
            tw.WriteLine("#Numero nodes: " +  epanet.NnodeResults.ToString());
            tw.WriteLine("#Numero links: " + epanet.NlinkResults.ToString());
            tw.WriteLine("#Numero di periodi di simulazione: " + epanet.Nperiods.ToString());
            for (int qq = 1; qq <= epanet.Nperiods; ++qq)
            {
                tw.WriteLine("#Periodo: " + qq.ToString());
                // Period time is RepStart + RepStep·(period − 1) seconds. With 0 and 3600, period
                // 3 is two hours after the start.
                int dSeconds = epanet.RepStart + epanet.RepStep * (qq - 1);
                DateTime oggi = initialDate.AddSeconds(dSeconds);
                dataString = oggi.ToString("dd/MM/yyyy-HH:mm:ss");
                for (int ii = 1; ii <= epanet.NnodeResults; ++ii)
                {
                    string nomePozzetto = epanet.nodeNamesResults[ii-1];
                    strVarName = nomePozzetto;  
                    // EPANET names are mapped to link names through nodeNames. The returned name
                    // decides which variables are written.
                    epanet.nodeNames.TryGetValue(nomePozzetto, out strVarName);

                    if (!strVarName.Equals(""))
                    {
                        double demand = epanet.nodesResultData[qq-1, ii-1,0];
                        double head = epanet.nodesResultData[qq-1, ii-1,1];
                        double pressure = epanet.nodesResultData[qq-1, ii-1,2];
                        double quality = epanet.nodesResultData[qq-1, ii-1,3];
                        
                        // Names containing "PozzettoAcquedotto" get Q and H. Other nodes get Q and
                        // lowercase h. Both also get Pt. Numbers use invariant culture with at
                        // most two decimals.
                        if (strVarName.Contains("PozzettoAcquedotto"))
                        {
                            tw.WriteLine(dataString + ";" + strVarName + ";Q=" + demand.ToString("0.##",CultureInfo.InvariantCulture));
                            tw.WriteLine(dataString + ";" + strVarName + ";H=" + head.ToString("0.##",CultureInfo.InvariantCulture));
                        }
                        else
                        {
                            tw.WriteLine(dataString + ";" + strVarName + ";Q=" + demand.ToString("0.##",CultureInfo.InvariantCulture));
                            tw.WriteLine(dataString + ";" + strVarName + ";h=" + head.ToString("0.##", CultureInfo.InvariantCulture));
                        }

                        tw.WriteLine(dataString + ";" + strVarName + ";Pt=" + pressure.ToString("0.##",CultureInfo.InvariantCulture));
                    }
                }

                for (int ii = 1; ii <= epanet.NlinkResults; ++ii)
                {
                    string nomeCondotta = epanet.linkNamesResults[ii - 1];
                    strVarName = nomeCondotta;
                    epanet.linkNames.TryGetValue(nomeCondotta, out strVarName);
                    if (!strVarName.Equals(""))
                    {
                        double flow = epanet.linksResultData[qq - 1, ii - 1, 0];
                        double velocity = epanet.linksResultData[qq - 1, ii - 1, 1];
                        double headloss = epanet.linksResultData[qq - 1, ii - 1, 2];
                        double status = epanet.linksResultData[qq - 1, ii - 1, 3];
                        double setting = epanet.linksResultData[qq - 1, ii - 1, 4];
                        double energy = epanet.linksResultData[qq - 1, ii - 1, 5];
                        double reactionRate = epanet.linksResultData[qq - 1, ii - 1, 6];
                        double frictionFactor = epanet.linksResultData[qq - 1, ii - 1, 7];
                        // DH scales headloss by the pipe Length over 1000. Headloss 5 on a 200
                        // length gives 1.0. Flow, velocity and DH are written only for names
                        // containing "Condotta".
                        double DH = headloss * epanet.findPipe(nomeCondotta).Length / 1000;
                        if (strVarName.Contains("Condotta"))
                        {
                            tw.WriteLine(dataString + ";" + strVarName + ";Qo=" + flow.ToString("0.##", CultureInfo.InvariantCulture));
                            tw.WriteLine(dataString + ";" + strVarName + ";V=" + velocity.ToString("0.##", CultureInfo.InvariantCulture));
                            tw.WriteLine(dataString + ";" + strVarName + ";DH=" + DH.ToString("0.##", CultureInfo.InvariantCulture));
                        }
                    }
                }
            }
            tw.Close();
            // Clears the previous results of type 178 before loading the new file.
            clearData(178);
            getObject(178).loadExternalData(stringSimul);
        }
        #endregion

        #region funzioni di interfacciamento senza EPANET
        /// <summary>
        /// Esegue la simulazione dello sviluppo
        /// </summary>
        public List<csiObjectMsgLink> simulate(int mode)
        {
            //Controlli preventivi che devono avvenire senza errori bloccanti
            executeProcess = 0;
            executeProcessLabel = "Simulazione in corso...";
            clearMessages();

            //Il programma Epanet si aspetta i file che vengono importati da command line
            string mdbFile = getActiveFileName(0);
            // The solver is epanet2d.exe under edsPath\EPANET. The .inp and .out files share the
            // active file's name. With the report name empty, the .rpt deletion and hint are
            // skipped.
            string strProgramma = edsPath + @"\EPANET\epanet2d.exe";
            string strInpFile = System.IO.Path.ChangeExtension(mdbFile, "inp");
            string strRptFile = "";
            string strOutFile = System.IO.Path.ChangeExtension(mdbFile, "out");

            addCommentMessage("Eliminazione precedente simulazione");
            //Eliminazione dei file in ingresso ed in uscita
            if (!strRptFile.Equals(""))
                System.IO.File.Delete(strRptFile);
            // The old .out is deleted first, so the existence test after the run shows whether
            // this run produced output.
            System.IO.File.Delete(strOutFile);

            addCommentMessage("Creazione file .INP");
            executeProcess = 10;
            executeProcessLabel = "Creazione file .INP in corso...";
            EPANET epanet = makeModelEPANET();
            // The .inp file is written from a freshly built model, so it reflects the current
            // data.
            System.IO.File.WriteAllLines(strInpFile, epanet.getAsInpFile());

            //5-Eseguo il processo esterno
            addCommentMessage("Esecuzione processo esterno epanet2");
            System.Diagnostics.Process ps = new System.Diagnostics.Process();
            ps.StartInfo.FileName = strProgramma;
            // Arguments are the quoted .inp, report and .out paths, in that order.
            ps.StartInfo.Arguments = "\"" + strInpFile + "\"" + " \"" + strRptFile + "\"" + " \"" + strOutFile + "\"";
            ps.StartInfo.UseShellExecute = false;
            ps.StartInfo.RedirectStandardOutput = true;
            executeProcess = 30;
            executeProcessLabel = "Esecuzione processo esterno...";
            ps.Start();

            // Standard output is read to the end before WaitForExit. With redirected output,
            // waiting first can block once the pipe buffer fills.
            string s = ps.StandardOutput.ReadToEnd();   //Lettura dell'output del processo
            addCommentMessage(s);

            ps.WaitForExit(); //Attesa della fine del processo

            executeProcess = 80;
            executeProcessLabel = "Processo eseguito...";
            if (!System.IO.File.Exists(strOutFile))
            {
                addCommentMessage("File .out inesistente");
                if (System.IO.File.Exists(strRptFile))
                {
                    addCommentMessage("Aprire il file .rpt");
                }
            }
            else
            {
                //6-Eseguo il caricamento dei dati da epanet ed imposto il file .simul
                try
                {
                    // loadOutput reads the binary .out file. A nonzero code stops the method
                    // before results are retrieved.
                    int error = epanet.loadOutput(System.IO.File.Open(strOutFile, System.IO.FileMode.Open), false);
                    if (error != 0)
                    {
                        addError("EPANET Errore: " + error.ToString());
                        return (messages);
                    }

                    addCommentMessage("Calcolo con EPANET avvenuto con successo");
                    executeProcess = 85;
                    executeProcessLabel = "Recupero risultati...";
                    addCommentMessage("Recupero risultati da Epanet");
                    retrieveResultsEPANET(epanet);
                }
                catch (Exception e)
                {
                    addError("Errore: " + e.Message);
                }
            }
            executeProcess = 100;
            executeProcessLabel = "Pronto";
            return (messages);
        }
        #endregion

        /// <summary>
        /// For every vertex of every pipe with at least two coordinates, adds a topographic point
        /// at ground elevation unless one already lies within 1. GIS-enabled points also have their
        /// georeferencing updated.
        /// </summary>
        public override void makePoints()
        {
            territorio = (csiTerritorio)getTerritorio();
            if (territorio == null) return;
            csiObject[] condotte = getObjects(295);
            if (condotte != null)
                foreach (csiObject condotta in condotte)
                {
                    point3D[] coords = condotta.loadCoords(0);
                    if (coords == null || coords.Length < 2) continue;
                    foreach (point3D p in coords)
                    {
                        csiPuntoTopografico pt1 = csiPuntoTopografico.find(this, p, 1);
                        if (pt1 == null)
                        {
                            double z = territorio.getZ(p.x, p.y, uSdM.m, false);
                            point3D pOut = new point3D(p.x, p.y, z);
                            pt1 = csiPuntoTopografico.add(this, "", pOut);

                            if (pt1 != null && pt1.isGis())        //Aggiorno la georeferenziazione
                            {
                                csiGeoreferenziazione.updateObjByCAD(this, pt1, pOut);
                            }
                        }
                    }
                }
        }

        public override void alignSR(int start_drawmode)
        {
        }

        /// <summary>
        /// After the base merge, copies each condotta and pozzetto of the other component into new
        /// objects here. Each copy gets a data row and defaults before copyFrom and is then added.
        /// </summary>
        public override void Merge(csiComponent component, csiMergeOptions options)
        {
            base.Merge(component, options);

            csiObject[] condotte = component.getObjects(295);
            if (condotte != null)
            {
                foreach (csiObject condotta in condotte)
                {
                    csiObject newObj = new csiCondottaIrrigua(this);
                    newObj.createDataRow();
                    newObj.setDefault();
                    newObj.copyFrom(condotta);
                    addNewObject(newObj);
                }
            }

            csiObject[] pozzetti = component.getObjects(658);
            if (pozzetti != null)
            {
                foreach (csiObject pozzetto in pozzetti)
                {
                    // Pozzetti are copied after the condotte, so findElements can attach each copy
                    // to the merged pipes.
                    csiObject newObj = new csiPozzettoIrriguo(this);
                    newObj.createDataRow();
                    newObj.setDefault();
                    newObj.copyFrom(pozzetto);
                    addNewObject(newObj);
                    (newObj as csiPozzettoIrriguo).findElements();
                }
            }
            csiActionCommand.ShowMessage(this, this, "Merge eseguito con successo");
        }
    }
}
