/*
 * Manages an irrigation network model inside the host framework: it registers the network's object
 * types, answers statistics and model-info queries, checks the model, and solves it hydraulically.
 * To solve, it turns pipes, pozzetti, pumps and valves into an IrrNet network and writes the
 * resulting flows and heads back onto those objects. A second path turns the same objects into an
 * EPANET model, which is either saved as an .inp file or run through an external process whose
 * binary output is rewritten as a .simul text file and reloaded into the model. check() leads into
 * calculate(1), and calculate picks calculateReteCollettiva or calculateRetePrivata from the
 * ReteIrrigua.Tipo setting; both end by calling makeVertex, which rebuilds the vertex objects that
 * the pozzetto update then reads. The cached fields are filled by checkModel, checkProgetto,
 * makeModelEPANET and the calculation methods, and several methods read them without reloading, so
 * those loaders must run first.
 */
namespace selbeZa
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Text;
    using System.IO;
    using System.Linq;
    using System.Diagnostics;
    using System.Xml;

    /// <summary>
    /// The main object of this component is the single type-5033 object at index 1. onLoad makes
    /// sure it exists and makes it current, and getMainObject, checkModel and the calculation
    /// routines fetch it at that index.
    /// </summary>
    public class csiIrrNet : csiComponent
    {
        // --- PROCEDURE COMUNI ---
        private const int ACT_SAVEASEPANET = 2000;
        /// <summary>
        /// Action codes handled by ExecuteAction: ACT_CHECKRETE runs check(), and ACT_CALCRETE runs
        /// calculate(0), the mode that goes on to the solver.
        /// </summary>
        private const int ACT_CHECKRETE = 2001;
        private const int ACT_CALCRETE = 2002;

        /// <summary>
        /// Terrain object used for every getZ elevation lookup. checkModel sets it only while it is
        /// null, and checkProgetto, the calculation methods, makeNet, importStandardFiles, fill,
        /// makeModelEPANET and makePoints each reassign it from getTerritorio().
        /// </summary>
        private csiTerritorio territorio = null;
        /// <summary>
        /// Main network object (type 5033, index 1), set by checkModel while null and by
        /// checkProgetto. makeVertex, ExportModelToJson and importStandardFiles use it; the last
        /// two do not load it first, so it must already be set.
        /// </summary>
        private csiReteIrrigua rete_irrigua = null;
        /// <summary>
        /// Project settings object (type 3333, index 1), loaded only by checkProgetto. calcHmax,
        /// checkBloccoInterno and posizionamento_pozzetti read Hmax, block parameters and placement
        /// options from it, so checkProgetto has to run before them.
        /// </summary>
        private csiProgettoReteIrrigua progetto = null;
        /// <summary>
        /// EPANET model created by makeModelEPANET and filled by makeModelPipesEPANET. simulate
        /// later passes this field to retrieveResultsEPANET; it is the same object whose binary
        /// output was loaded.
        /// </summary>
        private EPANET epanet = null;
        /// <summary>
        /// Pipe objects (type 295) captured by makeModelEPANET, which makeModelPipesEPANET then
        /// iterates.
        /// </summary>
        private csiObject[] condotte = null;
        /// <summary>
        /// Pozzetto list. makeModelEPANET stores all type-658 objects here, while both calculate
        /// methods overwrite it for each pipe with the pozzetti attached along that pipe.
        /// </summary>
        private csiObject[] pozzetti = null;
        /// <summary>
        /// Calculation options object (type 3132, index 1), set by fill and makeModelEPANET.
        /// makeModelPipesEPANET reads its Formula text to choose which roughness parameter to take
        /// from each tipologia.
        /// </summary>
        private csiCalcoloReteAcquedotto calcOptions = null;

        // --- APRI
        // la funzione va eseguita dopo onLoad
        //
        public csiIrrNet(string path) : base(path, "") { }
        public override void onLoad(bool bNew)
        {
            // Base loading runs first so the data are present before the single type-5033 object
            // is ensured and made current. The modified flag is cleared afterwards, so these setup
            // steps by themselves leave the document unmodified.
            base.onLoad(bNew);
            checkSingleObj(5033);
            setCurrentObject(5033, 1);
            setModified(false);
        }
        /// <summary>
        /// Fixed identification values the base component queries: version text, info label,
        /// application code, driver name and root image index.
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
        public override csiObject getMainObject()
        {
            // Fetched again on every call rather than cached; getNomeAcquedotto casts this result
            // to csiReteIrrigua.
            return getObject(5033, 1);
        }
        public override double[] calcStatisticheRete(bool bEsploraDati)
        {
            // Result layout: [0] total pipe length, [1] summed Q of delivering pozzetti, [2] and
            // [3] lowest and highest pendenza seen, [4] pozzetto count, [5] to [7] counts by
            // Funzione, [8] pipe count, [9] to [12] counts of the four accessory types; slot [13]
            // is never filled and stays 0.
            double[] vals = new double[14];
            csiObject[] objs = null;
            // Without data exploration, the figures come straight from the typed collections. With
            // it, they come from type-210 rows filtered by their TipoElemento column, and each
            // row's Link is resolved to the real object before its values are read.
            if (!bEsploraDati)
            {
                objs = getObjects(295);
                if (objs != null)
                {
                    // The foreach casts every element, so the type-295 collection is expected to
                    // hold csiCondottaIrrigua objects; an element of another type would make the
                    // cast throw InvalidCastException.
                    foreach (csiCondottaIrrigua c in objs)
                    {
                        vals[8] += 1;
                        vals[0] += c.Lunghezza;
                        if (c.pendenza < vals[2]) vals[2] = c.pendenza;
                        if (c.pendenza > vals[3]) vals[3] = c.pendenza;
                    }
                }
                objs = getObjects(143);
                if (objs != null)
                {
                    foreach (csiPozzettoIrriguo p in objs)
                    {
                        vals[4] += 1;
                        // Funzione values are compared exactly and case-sensitively. 'presa',
                        // 'alimentazione' and 'erogazione' increment [5], [6] and [7], and only
                        // 'erogazione' also adds its Q to [1]. A pozzetto with any other Funzione
                        // counts only in [4].
                        if (p.Funzione.Equals("presa"))
                        {
                            vals[5] += 1;
                        }
                        else if (p.Funzione.Equals("alimentazione"))
                        {
                            vals[6] += 1;
                        }
                        else if (p.Funzione.Equals("erogazione"))
                        {
                            vals[1] += p.Q;
                            vals[7] += 1;
                        }
                    }
                }
                // Counts of types 151, 148, 152 and 153 fill [9] to [12]; the explore branch below
                // fills the same slots from the TipoElemento values 'Apparecchiatura', 'Pompa',
                // 'BloccoAncoraggio' and 'PezzoSpeciale'.
                vals[9] = getDataCount(151);
                vals[10] = getDataCount(148);
                vals[11] = getDataCount(152);
                vals[12] = getDataCount(153);
            }
            else
            {
                objs = getObjects(210, "TipoElemento", "condotta");
                if (objs != null)
                {
                    // [8] counts every matching row, including rows whose Link does not resolve to
                    // a pipe. [0] and the slope bounds use only the rows that resolve.
                    vals[8] = objs.Length;
                    foreach (csiProduct p in objs)
                    {
                        csiCondottaIrrigua c = (csiCondottaIrrigua)csiObjectLink.getCsiObject(this, p.Link);
                        if (c != null)
                        {
                            vals[0] += c.Lunghezza;
                            if (c.pendenza < vals[2]) vals[2] = c.pendenza;
                            if (c.pendenza > vals[3]) vals[3] = c.pendenza;
                        }
                    }
                }
                objs = getObjects(210, "TipoElemento", "PozzettoIrriguo");
                if (objs != null)
                {
                    foreach (csiProduct p in objs)
                    {
                        csiPozzettoIrriguo p2 = (csiPozzettoIrriguo)csiObjectLink.getCsiObject(this, p.Link);
                        if (p2 != null)
                        {
                            vals[4] += 1;
                            // In explore mode the Funzione names differ. 'presa irrigua' counts in
                            // [5], and 'presa settore' adds its Q to [1] and counts in [7]; slot
                            // [6] is not filled in this branch.
                            if (p2.Funzione.Equals("presa irrigua"))
                            {
                                vals[5] += 1;
                            }
                            else if (p2.Funzione.Equals("presa settore"))
                            {
                                vals[1] += p2.Q;
                                vals[7] += 1;
                            }
                        }
                    }
                }
                vals[9] = getDataCount(210, "TipoElemento", "Apparecchiatura");
                vals[10] = getDataCount(210, "TipoElemento", "Pompa");
                vals[11] = getDataCount(210, "TipoElemento", "BloccoAncoraggio");
                vals[12] = getDataCount(210, "TipoElemento", "PezzoSpeciale");
            }
            return vals;
        }
        
        public override void ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            Dictionary<string, string> ui;
            csiActionCommand ac = new csiActionCommand(this, sender);

            // ACT_CHECKRETE and ACT_CALCRETE run directly without a dialog. Any other action code
            // goes to the base implementation with its parameters unchanged.
            switch (action)
            {
                case ACT_CHECKRETE:
                    // call crete Action not usign modal dialog (from user action)
                    check();
                    break;
                case ACT_CALCRETE:
                    // call crete Action not usign modal dialog (from user action)
                    calculate(0);
                    break;
                default:
                    base.ExecuteAction(sender, action, param1, param2, param3);
                    break;
            }
        }
        /// <summary>
        /// After inserting an object test if the component is already used
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public override bool canAddNode(csiDataNode node)
        {
            // Gating applies only when csiTaskManager.isEI() is true; otherwise the base decision
            // is returned untouched. Each rule rejects a node by ot_type or caption when the
            // matching licence flag, read through CheckFlag, is off. 'Tavole grafiche' is checked
            // through app.getFlag instead.
            if (csiTaskManager.isEI())
            {
                // The 'ACQ.7' flag is read once and reused for types 514, 538, 175 and 3170; the
                // other flags are read again for each rule that needs them.
                bool bFlag = csiActionCommand.CheckFlag(this, this, "ACQ.7", false);
                if ((node.ot_type == 514 || node.ot_type == 538 || node.ot_type == 175) && !bFlag) return false;
                if ((node.ot_type == 500 || node.ot_type == 171 || node.ot_type == 524) && !csiActionCommand.CheckFlag(this, this, "DTM", false)) return false;
                if ((node.ot_type == 5026 || node.ot_type == 467 || node.ot_type == 483 || node.ot_type == 466) && !csiActionCommand.CheckFlag(this, this, "profili longitudinali", false)) return false;
                if (node.ot_type == 3124 && !csiActionCommand.CheckFlag(this, this, "interrate", false)) return false;
                if (node.ot_type == 177 && !csiActionCommand.CheckFlag(this, this, "Simulazione", false)) return false;
                if (node.ot_type == 3170 && !bFlag) return false;
                // Caption tests use Contains, so a caption with 'terreno' or 'Movimenti di terra'
                // anywhere in it matches, while 'Tavole grafiche' has to equal the whole caption.
                if (node.ot_type == 5026 && node.caption.Contains("terreno") && !csiActionCommand.CheckFlag(this, this, "DTM", false)) return false;
                if (node.caption.Contains("Movimenti di terra") && !csiActionCommand.CheckFlag(this, this, "profili longitudinali", false)) return false;
                if (node.caption.Equals("Tavole grafiche") && !app.getFlag("ACQ.8")) return false;
            }
            // When no rule rejects the node, the base class still makes the final decision.
            return base.canAddNode(node);
        }
        public string getNomeAcquedotto()
        {
            // Casts the main object to csiReteIrrigua; ExportModelToJson uses this name to build
            // its output folder.
            return ((csiReteIrrigua)getMainObject()).Nome;
        }
        public csiAcquedotto getAcquedotto()
        {
            // Reads the first object of type 5020; getModelInfo and fill dereference the result,
            // so it must exist for them.
            return (csiAcquedotto)getObject(5020, 1);
        }
        public override string getModelInfo(string varname)
        {
            // Three keys are answered here. 'Tipo' returns a constant, and 'Nome' and
            // 'Descrizione' come from the type-5020 object's name and Ambito. Every other key goes
            // to the base class.
            if (varname.Equals("Tipo"))
                return "Acquedotto";
            else if (varname.Equals("Nome"))
                return getAcquedotto().getName();
            else if (varname.Equals("Descrizione"))
                return getAcquedotto().Ambito;
            else
                return base.getModelInfo(varname);
        }
        //
        // funzioni di gestione dell'acquedotto
        //
        public void checkModel()
        {
            // Both fields are loaded only while null, so after the first call they keep pointing
            // at the objects found then.
            if (rete_irrigua == null) rete_irrigua = (csiReteIrrigua)getObject(5033, 1);
            if (territorio == null) territorio = (csiTerritorio)getObject(113, 1);
        }
        /// <summary>
        /// crea i vertici delle condotte usati anche per informazioni specifiche
        /// </summary>
        public override void makeVertex()
        {
            // Makes sure rete_irrigua is loaded, because the recalc at the end dereferences it.
            checkModel();
            // All type-155 vertex objects are removed, and each pipe then rebuilds its own. The
            // codes and values set below are written onto these fresh vertices, so codes do not
            // pile up across repeated calls.
            clearData(155);
            // Addduzione idrica
            csiObject[] condotte = getObjects(295);
            // With no pipes the method returns before coding any vertex and before
            // rete_irrigua.recalc runs.
            if (condotte == null || condotte.Length == 0)
                return;
            // Loops in this class are 1-based and index arrays with i - 1.
            for (int i = 1; i <= condotte.Length; i++)
                ((csiCondottaIrrigua)condotte[i - 1]).makeVertex();
            // output sui vertici 
            csiObject[] objs = getObjects(658);
            if (objs != null && objs.Length != 0)
            {
                for (int i = 1; i <= objs.Length; i++)
                {
                    csiPozzettoIrriguo p = (csiPozzettoIrriguo)objs[i - 1];
                    // A 'presa irrigua' is coded 'ZH' only when it sits at a pipe end (LinkPos
                    // empty or '0'), through the overload that parses 'type.id.I/E' entries. Other
                    // pozzetti need Q > 0 and get 'ZQ', either at a pipe end or at the vertex
                    // named by LinkPos. Codes are appended, so a vertex with a delivering pozzetto
                    // and a pump ends as 'ZQP'.
                    if (p.Funzione.Equals("presa irrigua"))
                    {
                        if (p.LinkPos.Equals("") || p.LinkPos.Equals("0"))
                            setCodeVertex("ZH", p.Link, true, "Q", p.Q, p.Nome);
                    }
                    else
                    {
                        if (p.Q > 0)
                        {
                            if (p.LinkPos.Equals("") || p.LinkPos.Equals("0"))
                                setCodeVertex("ZQ", p.Link, true, "Q", p.Q, p.Nome);
                            else
                                setCodeVertex("ZQ", p.Link, p.LinkPos, true, "Q", p.Q, "", p.Nome);
                        }
                    }
                }
            }
            objs = getObjects(151);
            if (objs != null && objs.Length != 0)
            {
                for (int i = 1; i <= objs.Length; i++)
                {
                    csiApparecchiatura appar = (csiApparecchiatura)objs[i - 1];
                    // Only type-151 objects whose isInterno() is true are marked 'A', and their
                    // tooltip text is appended to the vertex Info.
                    if (appar.isInterno())
                        setCodeVertex("A", appar.Link, appar.LinkPos, true, "", 0, appar.getTooltip(new csiDrawMode()), "");
                }
            }
            objs = getObjects(148);
            if (objs != null && objs.Length != 0)
            {
                for (int i = 1; i <= objs.Length; i++)
                {
                    csiPompa pompa = (csiPompa)objs[i - 1];
                    // A pump needs a LinkPos because the vertex name is '<pipe Nome>.<LinkPos>'; a
                    // pump without one is not coded.
                    if (!pompa.LinkPos.Equals(""))
                        setCodeVertex("P", pompa.Link, pompa.LinkPos, true, "", 0, pompa.getTooltip(new csiDrawMode()), "");
                }
            }
            // riferimento di profilo
            objs = getObjects(142);
            if (objs != null && objs.Length != 0)
            {
                for (int i = 1; i <= objs.Length; i++)
                {
                    csiAnnotazione annot = (csiAnnotazione)objs[i - 1];
                    // Each type-142 annotation resolves its Link to a csiEMTrasporto. When one is
                    // found, the vertex name is that object's Nome, a dot, and the text of
                    // Posizione after its first eight characters. A Posizione shorter than eight
                    // characters makes Substring throw ArgumentOutOfRangeException.
                    csiEMTrasporto etr = (csiEMTrasporto)csiObjectLink.getCsiObject(this, annot.Link);
                    if (etr != null)
                    {
                        string name = etr.Nome + "." + annot.Posizione.Substring(8);
                        csiVerticeCondotta vc = (csiVerticeCondotta)getObject(155, "Nome", name);
                        if (vc != null)
                        {
                            // Descriptions from several annotations on the same vertex are joined
                            // with ';'.
                            if (vc.Info.Equals("")) vc.Info = annot.Descrizione;
                            else vc.Info = vc.Info + ";" + annot.Descrizione;
                        }
                    }
                }
            }
            // The network recalc runs after all vertex coding, so it sees the updated vertices.
            rete_irrigua.recalc("Rete");
        }
        /// <summary>
        /// anche se nona un operazione di calcolo si definisce come calcolo per via della gestione grafica
        /// </summary>
        public List<csiObjectMsgLink> check()
        {
            // usaNodi selects between two models. Without nodes, pozzetti are linked to pipes by
            // geometry; with nodes, each pipe names its Origine and Recapito pozzetti explicitly.
            bool bNodes = csiParser.resolveB(this, "Acquedotto.usaNodi");
            addMessage("INIZIO CONTROLLO");
            addMessage("CHECK POZZETTI");
            bool bErogazione = false;
            bool bPresa = false;
            // bAcq is true only when getModelExt() returns exactly 'acq'. The zero-flow check and
            // the presence checks for presa and erogazione apply only then.
            bool bAcq = getModelExt().Equals("acq");
            csiObject[] objs = getObjects(143);
            if (objs != null)
            {
                for (int i = 1; i <= objs.Length; i++)
                {
                    csiPozzettoIrriguo p = (csiPozzettoIrriguo)objs[i - 1];
                    // In geometric mode findElements recomputes the pozzetto's Link from the
                    // surrounding pipes before the empty-Link test, so the isolation report
                    // reflects the current geometry.
                    if (!bNodes)
                    {
                        p.findElements();
                        if (p.Link.Equals("")) addCheckMessage("Il pozzetto " + p.Nome + " è isolato", p.csiType(), p.ID);
                    }
                    if (p.Funzione.Equals("erogazione"))
                    {
                        // With bAcq, an 'erogazione' pozzetto with Q = 0 is reported and does not
                        // count as a delivery point. Without bAcq, any 'erogazione' pozzetto sets
                        // bErogazione.
                        if (bAcq && p.Q == 0) addCheckMessage("Il pozzetto di erogazione " + p.Nome + " ha portata nulla", p.csiType(), p.ID);
                        else bErogazione = true;
                    }
                    if (p.Funzione.Equals("presa")) bPresa = true;
                }
            }
            if (bAcq && !bPresa) addCheckMessage("Non esistono nodi presa: impossibile calcolare");
            if (bAcq && !bErogazione) addCheckMessage("Non esistono pozzetti di erogazione: impossibile calcolare");
            addMessage("CHECK CONDOTTE");
            objs = getObjects(295);
            // The 'no pipes' message needs a non-null empty array. A null result goes into the
            // else branch, where both sub-branches test objs for null before using it.
            if (objs != null && objs.Length == 0) addCheckMessage("Non sono presenti condotte");
            else
            {
                if (!bNodes)
                {
                    // verifica di presenza di condotte sovrapposte 
                    List<Tuple<string, string>> trovate = new List<Tuple<string, string>>();
                    // Tolerance for the Equal2D endpoint comparison, in the model's coordinate
                    // units.
                    double dprec = 0.1; // per semplificare
                    if (objs != null)
                    {
                        for (int i = 1; i <= objs.Length; i++)
                        {
                            csiCondottaIrrigua c = (csiCondottaIrrigua)objs[i - 1];
                            point3D pt1 = csiRappresentazioneMultiLinea.getFirstVertex(c);
                            point3D pt2 = csiRappresentazioneMultiLinea.getLastVertex(c);
                            // Every ordered pair (i, k) is compared, n*(n-1) comparisons in total.
                            // Two pipes match when their endpoints coincide within dprec, either
                            // in the same order or reversed.
                            for (int k = 1; k <= objs.Length; k++)
                            {
                                if (i == k) continue;
                                csiCondottaIrrigua c2 = (csiCondottaIrrigua)objs[k - 1];
                                point3D p3 = csiRappresentazioneMultiLinea.getFirstVertex(c2);
                                point3D p4 = csiRappresentazioneMultiLinea.getLastVertex(c2);
                                if ((pt1.Equal2D(p3, dprec) && pt2.Equal2D(p4, dprec)) || (pt1.Equal2D(p4, dprec) && pt2.Equal2D(p3, dprec)))
                                {
                                    // trovate holds name pairs regardless of order. For pipe A
                                    // running from P to Q and pipe B from Q to P, the reversed
                                    // test matches at i = A and records (A,B). At i = B the pair
                                    // is found as (A,B) reversed, so no second message is added.
                                    if (!trovate.Any(t => t.Item1 == c.Nome && t.Item2 == c2.Nome) && !trovate.Any(t => t.Item1 == c2.Nome && t.Item2 == c.Nome))
                                    {
                                        addCheckMessage("Le condotte[" + c.Nome + "," + c2.Nome + "] potrebbero essere sovrapposte",
                                            c.csiType(), c.ID);
                                        trovate.Add(new Tuple<string, string>(c.Nome, c2.Nome));
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // verifica di presenza di origine e recapito per i modelli di calcolo nodi
                    if (objs != null)
                    {
                        foreach (csiObject tr in objs)
                        {
                            string POrigine = tr.getVarS("Origine");
                            string PRecapito = tr.getVarS("Recapito");
                            // An Origine or Recapito that is empty or '(non assegnato)' is
                            // reported. Otherwise both names must resolve through
                            // getElementByLinkName on type 143, and each end that fails gets its
                            // own message.
                            if (POrigine.Equals("") || POrigine.Equals("(non assegnato)") || PRecapito.Equals("") || PRecapito.Equals("(non assegnato)"))
                                addCheckMessage("La condotta[" + tr.getVarS("Nome") + "] non ha l'origine o il recapito assegnato", tr.csiType(), tr.ID);
                            else
                            {

                                csiObject oj = getElementByLinkName(143, POrigine);
                                if (oj == null) addCheckMessage("La condotta[" + tr.getVarS("Nome") + "] ha l'origine errata", tr.csiType(), tr.ID);
                                oj = getElementByLinkName(143, PRecapito);
                                if (oj == null) addCheckMessage("La condotta[" + tr.getVarS("Nome") + "] ha il recapito errato", tr.csiType(), tr.ID);
                            }
                        }
                    }
                }
            }
            // Only checkmodel-type messages decide the outcome here. For the 'acq' model a clean
            // check continues into calculate(1), which clears the message list first, so the
            // progress messages added above are not in the list returned.
            if (getCountMessages(csiObjectMsgLink.Tipo.checkmodel) == 0)
            {
                if (bAcq) return calculate(1);
                addCommentMessage("CONTROLLO DEL MODELLO ESEGUITO");
            }
            else addCommentMessage("ATTENZIONE CI SONO PROBLEMI DI MODELLO");
            return messages;
        }
        public override List<csiObjectMsgLink> calculate(int mode)
        {
            // Exact string test: 'rete collettiva' selects the collective calculation, and any
            // other value, including an empty one, selects the private one. mode is passed through
            // unchanged; its meaning is worked out where the build ends, before the solver.
            if (csiParser.resolve(this, "ReteIrrigua.Tipo") == "rete collettiva")
                    return calculateReteCollettiva(mode);
            else
                    return calculateRetePrivata(mode);
        }
        public List<csiObjectMsgLink> calculateReteCollettiva(int mode)
        {
            // Passed as the dPrec argument of every addNodoH and addNodoQ call in this method.
            double dPrec = 0.01;
            // The message list is cleared first, so the list returned holds only this run's
            // messages.
            clearMessages();
            string s1, Ao;
            double Qo;
            int Nelem;
            double coeffscab = 0;
            string sFormula = "GS";
            string sCoeffScabr = "Kgs";
            // pompe
            csiObject[] pompe = null;
            // tratti idraulici
            csiObject[] objs = null;
            // pozzetti
            csiObject[] objs1 = null;
            csiPozzettoIrriguo p = null;
            // Both the local variable and the territorio field receive the terrain; the local is
            // used for every getZ call below.
            csiTerritorio terr = territorio = (csiTerritorio)getTerritorio();
            List<string> tip = new List<string>();
            csiReteIrrigua reteirr = (csiReteIrrigua)getObject(5033, 1);
            // A missing main object or calculation object returns null rather than a message list,
            // so callers get no messages in that case.
            if (reteirr == null) return null;
            // recupero dei dati di calcolo rete
            csiCalcoloReteIrrigua cc = (csiCalcoloReteIrrigua)getObject(3135, 1);
            if (cc == null) return null;
            // Kp scales the demand of 'presa settore' nodes: a Q of 10 with Kp = 1.2 enters the
            // network as 12.
            double kp = cc.Kp;
            string f = cc.Formula;
            double prec = cc.Precisione;
            // The Formula text is matched against IrrNet's formula list. Entries 0 to 4 select
            // CW/Kcw, GS/Kgs, MON/Khw, DY/Kgs and DY2/Kgs; text that matches none keeps the GS/Kgs
            // defaults set above.
            if (f.Equals(IrrNet._ListofFormulaEx[0]))
            {
                sFormula = "CW"; sCoeffScabr = "Kcw";
            }
            else if (f.Equals(IrrNet._ListofFormulaEx[1]))
            {
                sFormula = "GS"; sCoeffScabr = "Kgs";
            }
            else if (f.Equals(IrrNet._ListofFormulaEx[2]))
            {
                sFormula = "MON"; sCoeffScabr = "Khw";
            } else if (f.Equals(IrrNet._ListofFormulaEx[3]))
            {
                sFormula = "DY"; sCoeffScabr = "Kgs";
            }
            else if (f.Equals(IrrNet._ListofFormulaEx[4]))
            {
                sFormula = "DY2"; sCoeffScabr = "Kgs";
            }
            // verifica
            bCalculate = false;
            // creazione del modello di calcolo
            executeProcess = 0;
            // bCalculate stays false until the run reaches its very end, so every early return
            // leaves it false. executeProcess and its label report progress at 0, 30, 60, 80 and
            // 100.
            executeProcessLabel = "Creazione modello di calcolo";
            point3D pt;
            // nodi della condotta attuale
            int nodo1 = 0, nodo2 = 0;
            IrrNet net = null;
            try
            {
                // Failing to create the network module is reported as an error and ends the run.
                net = new IrrNet(true);
            }
            catch (Exception exc)
            {
                addError("Impossibile usare il modulo di calcolo: " + exc.Message);
                return messages;
            }
            // Solver formula: 0 for CW, 1 for GS and both Darcy variants, 2 for MON. The Darcy
            // variants differ from GS only in the roughness conversion done per tipologia below.
            if (sFormula.Equals("CW"))
                net.Formula = 0;
            else
            if (sFormula.Equals("GS") || sFormula.Equals("DY") || sFormula.Equals("DY2"))
                net.Formula = 1;
            else
            if (sFormula.Equals("MON"))
                net.Formula = 2;
            net.precisione = prec;
            addCommentMessage("Formula: " + f); addCommentMessage("Precisione: " + prec);
            // numero di pozzetti di presa
            int count = getDataCount(658, "Funzione", "presa irrigua");
            if (count == 0) { addError("Non esistono pozzetti presa: impossibile calcolare"); }
            // With csiTaskManager.isSS(), more than one 'presa irrigua' is an error.
            if (count > 1 && csiTaskManager.isSS())
            {
                addError("Impossibile inserire più pozzetti di presa in questa versione");
            }
            int n_condotte = 0; // numero di condotte
            int n_valvole = 0;    // numero di valvole
            int n_pompe = 0;       // numero di pompe
            // effettuare le verifiche di integrità dei dati
            // plausibilità condotte: Z <= Zinf e Z and Zinf and Zsup and Lambda
            // lambda * Di < 15 e lambda è maggiore di caz_imp condotte e stato fisico e profilo fermullo
            // lambda > peso condotte e tipo rivestimento connessioni efficienze (usare usoimpianto)
            objs = getObjects(295);
            // n_condotte stays 0 when getObjects returns null, which skips both loops over objs
            // and avoids indexing a null array.
            if (objs != null) n_condotte = objs.Length;
            if (n_condotte == 0) 
                { addError("Non sono presenti condotte"); }
            else addCommentMessage("Numero di condotte: " + n_condotte);
            //
            for (int i = 1; i <= n_condotte; i++) objs[i - 1].setVar("Qo", 0);
            // In node mode every type-658 pozzetto becomes a network node before any pipe is
            // added. A 'presa irrigua' becomes a fixed-head node with its H, a 'presa settore' a
            // demand node with Q*Kp, and anything else a zero-demand node, placed at getX(0),
            // getY(0) with qt as elevation. Nodes take the getLinkName name so pipes can find them
            // through findNodoByLinkName.
            if (reteirr.usaNodi)
            {
                // creazione dei nodi di presa
                csiObject[] prese = getObjects(658);
                if (prese != null)
                {
                    foreach (csiObject pr in prese)
                    {
                        p = pr as csiPozzettoIrriguo;
                        pt = new point3D(p.getX(0), p.getY(0), p.qt); // quota
                        if (p != null && p.Funzione.Equals("presa irrigua"))
                            nodo1 = net.addNodoH(pt.x, pt.y, pt.z, p.H, dPrec, p.getLinkName());
                        else
                        if (p != null && p.Funzione.Equals("presa settore"))
                            nodo1 = net.addNodoQ(pt.x, pt.y, pt.z, p.Q * kp, dPrec, p.getLinkName());
                        else
                            if (p != null)
                            nodo1 = net.addNodoQ(pt.x, pt.y, pt.z, 0, dPrec, p.getLinkName());
                    }
                }
            }
            for (int j = 1; j <= n_condotte; j++)
            {
                csiCondottaIrrigua csot = (csiCondottaIrrigua)objs[j - 1];
                s1 = csot.objectName() + "." + csot.Nome;
                // Disabled pipes are listed and left out of the network, so no tratto and no
                // results are produced for them.
                if (csot.Disabilitato)
                {
                    addCommentMessage(s1 + " disabilitata",295, csot.ID);
                    continue;
                }
                // 'settoriale' pipes are excluded from this network and their Qo, DH, HIni and
                // HEnd are set to 0; calculateSettoreIrriguo reports their count per settore
                // instead.
                if (csot.Tipo == "settoriale")
                {
                    csot.Qo = 0;
                    csot.setVar("DH", 0);
                    csot.HIni = 0;
                    csot.HEnd = 0;
                    continue;
                }
                Ao = ""; Qo = 0; Nelem = 0;
                // Coordinates are reloaded from storage. A pipe without them gets a warning and is
                // skipped.
                csot.coords = csot.loadCoords(0);
                if (csot.coords == null) { addWarning(s1 + " non ha coordinate", 295, csot.ID ); continue; }
                // estremi di condotta
                // prelevo 2 ultimi vertici 
                // ORIGINE !!!!!
                // se la condotta ha la presa all'inizio devo usare la quota della presa
                if (!csiParser.resolveB(this, "ReteIrrigua.usaNodi"))
                {
                    // Geometric mode: the first vertex locates the start node, and its elevation
                    // comes from the terrain at that point, not from the vertex. The first
                    // pozzetto whose Link contains '<pipe link>.I' decides the node kind as in
                    // node mode. With no such pozzetto, a zero-demand node named '<object
                    // name>.<Nome>.I' is added.
                    pt = csiRappresentazioneMultiLinea.getFirstVertex(csot);
                    if (pt == null) continue;
                    double z = terr.getZ(pt.x, pt.y, uSdM.m, false);
                    // LIKE with '%' on both sides finds the pattern anywhere inside a
                    // ';'-separated Link list. When several pozzetti match, only objs1[0] is used.
                    objs1 = getObjectsFS(658, "Link LIKE '%" + csot.getLink() + ".I%'", "");
                    if (objs1 != null && objs1.Length != 0)
                    {
                        p = (csiPozzettoIrriguo)objs1[0];
                        if (p != null && p.Funzione.Equals("presa irrigua"))
                            nodo1 = net.addNodoH(pt.x, pt.y, z, p.H, dPrec, p.getLinkName());
                        else
                        if (p != null && p.Funzione.Equals("presa settore"))
                            nodo1 = net.addNodoQ(pt.x, pt.y, z, p.Q * kp, dPrec, p.getLinkName());
                        else
                           if (p != null)
                            nodo1 = net.addNodoQ(pt.x, pt.y, z, 0, dPrec, p.getLinkName());
                    }
                    else
                        nodo1 = net.addNodoQ(pt.x, pt.y, z, 0, dPrec, s1 + ".I");

                    // RECAPITO !!!!!
                    pt = csiRappresentazioneMultiLinea.getLastVertex(csot);
                    // The end node repeats the same steps on the last vertex, matching '.E'
                    // entries and naming a fallback node with the '.E' suffix.
                    if (pt == null) continue;
                    z = terr.getZ(pt.x, pt.y, uSdM.m, false);
                    objs1 = getObjectsFS(658, "Link LIKE '%" + csot.getLink() + ".E%'", "");
                    if (objs1 != null && objs1.Length != 0)
                    {
                        p = (csiPozzettoIrriguo)objs1[0];
                        if (p != null && p.Funzione.Equals("presa irrigua"))
                            nodo2 = net.addNodoH(pt.x, pt.y, z, p.H, dPrec, p.getLinkName());
                        else
                        if (p != null && p.Funzione.Equals("presa settore"))
                            nodo2 = net.addNodoQ(pt.x, pt.y, z, p.Q * kp, dPrec, p.getLinkName());
                        else
                        if (p != null)
                            nodo2 = net.addNodoQ(pt.x, pt.y, z, 0, dPrec, p.getLinkName());
                    }
                    else
                        nodo2 = net.addNodoQ(pt.x, pt.y, z, 0, dPrec, s1 + ".E");
                } else
                {
                    // Node mode: the pipe's Origine and Recapito must name nodes created above. A
                    // missing assignment, or a lookup whose num is 0, adds an error and ends the
                    // whole calculation, not just this pipe.
                    string POrigine = csot.Origine;
                    string PRecapito = csot.Recapito;
                    if (POrigine.Equals("") || POrigine.Equals("(non assegnato)") || PRecapito.Equals("") || PRecapito.Equals("(non assegnato)"))
                    { addError("La condotta[" + csot.getVarS("Nome") + "] non ha l'origine o il recapito assegnato", csot.csiType(), csot.ID); return messages; }
                    nodo1 = net.findNodoByLinkName(POrigine).num;
                    nodo2 = net.findNodoByLinkName(PRecapito).num;
                    if (nodo1 == 0 || nodo2 == 0) { addError("Condotta[" + csot.getVarS("Nome") + "]: i pozzetti di origine o di recapito non sono disponbili", csot.csiType(), csot.ID); return messages; }
                }
                // tipologia di tubazione
                int numtratto = net.Tratti.Count;
                // passaggio dalla condotta alla tipologia
                csiTipologia tip1 = csot.getTipologia();
                // The roughness conversion runs when a tipologia name is first met; tip collects
                // these names, and its count is reported after the loop.
                if (!tip.Contains(tip1.Nome))
                {
                    // usare la formula idraulica piu' corretta come da progetto corrispondente
                    // eventuali coefficienti di formula di calcolo
                    // kcw-256; ks: gs; Kms: ms
                    coeffscab = tip1.getParameter(sCoeffScabr);
                    // A missing or non-positive coefficient is an error, but the build goes on
                    // with that value.
                    if (coeffscab <= 0)
                    {
                        addError("La tipologia " + tip1.Nome + " non ha un coefficiente di scabrezza valido", 208, csot.getTipologia().ID);
                    }
                    // For CW the Kcw value is divided by 1000, so 0.1 becomes 0.0001; GS passes
                    // Kgs through unchanged.
                    if (sFormula.Equals("MON"))
                    {
                        // MON turns the Khw value C into 10.675*C^-1.852, and below the tratto
                        // gets exponents 1.852 and -4.871. For C = 130 the result is about 0.0013.
                        coeffscab = 10.675 * Math.Pow(coeffscab, -1.852);
                    }
                    else if (sFormula.Equals("CW"))
                        coeffscab = coeffscab / 1000;
                    else if (sFormula.Equals("DY"))
                    {
                        // Formula di Darcy=> Kgs = Kgs * M * D^beta con M = 1 e beta = 0.3333333
                        double Di = csot.diametroInterno / 1000; // m
                        // DY leaves the tipologia's Kgs out of the result (it is only logged) and
                        // derives a new one from the pipe's internal diameter in metres. With
                        // diametroInterno 100: Di = 0.1, beta = 0.00164 + 0.00042 = 0.00206,
                        // Di^(1/3) ≈ 0.464, and Kgs' = sqrt(10.3 / 0.000956) ≈ 104.
                        double beta = 0.00164 + 0.000042 / Di; // D in m
                        double k1 = Math.Sqrt(10.3 / (beta * Math.Pow(Di, 0.3333333333333333)));
                        addMessage("Condotta:" + csot.Nome + " Di=" + ExtConvert.ToString(Di) + " Kgs=" + ExtConvert.ToString(coeffscab) + " beta=" + ExtConvert.ToString(beta) +
                            "=>Kgs'=" + ExtConvert.ToString(k1));
                        coeffscab = k1;
                    } else if (sFormula.Equals("DY2"))
                    {
                        // Formula di Darcy2 => Kgs = Kgs * M * D^beta con M = 1 e beta = 0.3333333 ma uso 2*beta=2*0.3333333=2/3.
                        double Di = csot.diametroInterno / 1000; // m
                        double beta = 0.00164 + 0.000042 / Di; // D in m
                        // DY2 doubles beta in the denominator, so the same 0.1 m pipe gives
                        // sqrt(10.3 / 0.00191) ≈ 73.4, which is the DY value divided by sqrt(2).
                        double k1 = Math.Sqrt(10.3 / (2 * beta*Math.Pow(Di, 0.3333333333333333)));
                        addMessage("Condotta:" + csot.Nome + " Di=" + ExtConvert.ToString(Di) + " Kgs=" + ExtConvert.ToString(coeffscab) + " 2*beta=" + ExtConvert.ToString(2*beta) +
                            "=>Kgs'=" + ExtConvert.ToString(k1));
                        coeffscab = k1;
                    }
                    tip.Add(tip1.Nome);
                }
                // aggiorna gli elementi di rete da tipologia (!!!)
                csiForma2D f1 = tip1.Forma2D;
                // creazione dell'oggetto pipedata
                // aggiungi la condotta
                int nt = 0;
                try
                {
                    // Diameter and wall thickness come from the tipologia's 2D shape in metres,
                    // not from the pipe itself, while the length is the pipe's lunghezza_calc.
                    double d1 = f1.getDiametro(uSdM_L.m);
                    double di = f1.getDiametroInterno(uSdM_L.m);
                    double sp = f1.getSpessore(uSdM_L.m);
                    double L = csot.lunghezza_calc; // calcolata dalle coordinate
                    // A non-positive diameter or length adds an error and skips the pipe before
                    // addTratto, so nt stays 0 and the pipe's Link keeps its previous value.
                    if (d1 <= 0)
                    {
                        addError("Il diametro della tubazione è nullo.", 295, csot.ID); continue;
                    } if (L <= 0)
                    {
                        addError("La lunghezza della condotta è nulla.", 295, csot.ID); continue;
                    }
                    // The result of addTratto is used as a 1-based position (Tratti[nt - 1]). The
                    // linkName stored there is how the results loop finds this pipe again.
                    nt = net.addTratto(nodo1, nodo2, L, d1, sp, coeffscab, 0);
                    if (nt > 0)
                    {
                        net.Tratti[nt - 1].linkName = csot.getLinkName();
                        if (sFormula.Equals("MON")) { net.Tratti[nt - 1].coeff_a = 1.852; net.Tratti[nt - 1].coeff_b = -4.871; }
                    }
                    // The pipe's Link is overwritten with the tratto number as text.
                    // calculateRetePrivata reads it back as the tratto index, while this method
                    // maps results back through linkName.
                    csot.Link = nt.ToString();
                }
                catch (Exception exc)
                {
                    // An exception adds an error for this pipe. nt stays 0, so the pump and valve
                    // steps are skipped for it.
                    addError("Impossibile utilizzare la condotta. " + exc.Message, 295, csot.ID);
                }
                if (nt > 0)
                {
                    // pompe : gestire tutte le pompe contenute nella condotta
                    pompe = getObjects(148, "Link", csot.getLink());
                    if (pompe != null)
                    {
                        if (pompe.Length > 1)
                        {
                            addError("La condotta " + csot.Nome + " ha più di una pompa", 295, csot.ID);
                        }
                        csiPompa pom = (csiPompa)pompe[0];
                        double prog = pom.getProg();
                        double progend = System.Math.Round(prog / csot.lunghezza_calc, 2);
                        net.setPompa(nt, progend, pom.getCurva());
                        n_pompe++;
                        Nelem = n_valvole + n_pompe;
                        Ao = pom.Nome; Qo = progend;
                    }
                }
                if (nt > 0)
                {
                    // valvole: gestire una sola valvola ( in teoria una sola valvola per tratto)
                    objs1 = getObjectsFS(151, "Link='" + csot.getLink() + "' AND Funzione LIKE 'valvola%'", "");
                    if (objs1 != null)
                    {
                        if (objs1.Length > 1)
                        {
                            addError("La condotta " + csot.Nome + " ha più di una valvola", 295, csot.ID);
                        }
                        else
                            if (objs1.Length != 0 && pompe != null && pompe.Length != 0)
                        {
                            addError("La condotta " + csot.Nome + " ha più di un dispositivo", 295, csot.ID);
                        }
                        csiApparecchiatura appar = (csiApparecchiatura)objs1[0];
                        double prog = appar.getProg();
                        double progend = System.Math.Round(prog / csot.lunghezza_calc, 2);
                        double dn = appar.getTipologia().getParameter("DN");
                        if (dn == 0) dn = 100;
                        net.setValvola(nt, progend, dn, appar.K, appar.DY);
                        n_valvole++;
                        Nelem = n_valvole;
                        Ao = appar.Nome; Qo = progend;
                    }
                }
                // gestione pozzetti intermedi 
                // allacciare ad ogni tratto i pozzetti
                pozzetti = getObjectsFS(658, "Link='" + csot.getLink() + "' AND LinkPos<>'' AND Q>0", "");
                if (pozzetti != null && pozzetti.Length != 0)
                {
                    for (int pz = 1; pz <= pozzetti.Length; pz++)
                    {
                        double portata = pozzetti[pz - 1].getVarD("Q");
                        // LinkPos è l'indicazione di posizione sul tratto
                        net.addAllacciamentoTratto(csot.Nome, portata);
                    }
                }
            }
            addCommentMessage("Numero di tipologie tubazioni: " + tip.Count);
            addCommentMessage("Numero di valvole: " + n_valvole);
            addCommentMessage("Numero di pompe: " + n_pompe);
            // qn sums the node demands and qt the flows attached along tratti; their sum is
            // reported as the total delivered.
            double qn = net.getSumQNodi();
            double qt = net.getSumQTratti();
            addCommentMessage("Portate erogate nei nodi: " + qn.ToString("0.##"));
            addCommentMessage("Portata distribuite dei tratti e riportate nei nodi: " + qt.ToString("0.##"));
            addCommentMessage("Portata erogata totale: " + (qn + qt).ToString("0.##"));
            // verifica delle formule di calcolo per le tubazioni (check indipendenti)  dalla rete di calcolo
            for (int i = 1; i <= getDataCount(295); i++)
            {
                csiObject o = getObject(295, i);
                csiCheck check = o.getCheck(csiObject.checkMode.verify);
                if (check != null) if (!check.bResult)
                    {
                        addError(o.objectName() + "." + o.getName() + ": " + check.status, o.csiType(), o.ID);
                    }
            }
            // Exit rules: mode 1 (from check) stops on any warning or error; mode 2 stops only on
            // errors; mode 1 without problems reports duplicate nodes and stops; mode 100 stops
            // after the build. Other modes, such as 0 from ExecuteAction, and a clean mode 2 go on
            // to the solver.
            if (mode == 1 && (getCountMessages(csiObjectMsgLink.Tipo.warning) != 0 || getCountMessages(csiObjectMsgLink.Tipo.error) != 0))
            {
                executeProcess = 100;
                cc.Verifica = "ATTENZIONE CI SONO WARNINGS E/O ERRORI";
                addCommentMessage(cc.Verifica);
                return messages;
            }
            else
            if (mode == 2 && getCountMessages(csiObjectMsgLink.Tipo.error) > 0)
            {
                executeProcess = 100;
                cc.Verifica = "ATTENZIONE CI SONO ERRORI IMPOSSIBILE PROSEGUIRE IL CALCOLO";
                addCommentMessage(cc.Verifica);
                return messages;
            } else
            if (mode == 1) // checkmodel from onsave
            {
                // checkNodiDuplicati returns descriptions of duplicated nodes, and each one
                // becomes an error; the solver does not run in this mode.
                List<string> dup = net.checkNodiDuplicati();
                if (dup.Count > 0)
                {
                    foreach (string n in dup)
                        addError(n);
                }
                return messages;
            } else
            if ( mode == 100) // check executed
            {
                return messages;
            }
            // calcolo rete
            executeProcess = 30;
            executeProcessLabel = "Calcolo rete";
            // If the solver fails, the network log is written to the temp folder as '<active file
            // name>.log', the solver's own messages are copied as errors, a message box is shown,
            // and the method returns without changing any object.
            try
            {
                net.Calculate();
            }
            catch (Exception exc)
            {
                net.saveLog(getTempPath() + getActiveFileName(2) + ".log");
                addError("Impossibile effettuare il calcolo: " + exc.Message);
                foreach (string m in net.msg)
                    addError(m);
                csiActionCommand.ShowMessage(this, this, "Impossibile effettuare il calcolo: " + exc.Message);
                return messages;
            }
            // The log is written after a successful solve as well.
            net.saveLog(getTempPath() + getActiveFileName(2) + ".log");
            executeProcess = 60;
            // recupero portate
            executeProcessLabel = "Calcolo portate";
            // Results go back through the linkName stored on each tratto. Pipes that got no tratto
            // keep the values set before, such as the zeroed Qo.
            for (int i = 1; i <= net.Tratti.Count; i++)
            {
                csiCondottaIrrigua condotta = (csiCondottaIrrigua)csiObjectLink.getCsiObjectByKeyName(this, net.Tratti[i - 1].linkName);
                if (condotta == null)
                {
                    addWarning("Errore nel recupero dati condotta: " + net.Tratti[i - 1].linkName); continue;
                }
                else
                {
                    // Qo, DH, V, HIni and HEnd are all read by the tratto's num.
                    int numtratto = net.Tratti[i - 1].num;
                    condotta.setVarD("Qo", net.getTrattoQ(numtratto));
                    condotta.setVarD("DH", net.getTrattoDH(numtratto));
                    condotta.setVarD("V", net.getTrattoV(numtratto));
                    condotta.setVarD("HIni", net.getTrattoHIni(numtratto));
                    condotta.setVarD("HEnd", net.getTrattoHEnd(numtratto));
                    condotta.coords = condotta.loadCoords(0);
                    if (condotta.coords != null && condotta.coords.Length != 0)
                    {
                        // Pmin and Pmax start from getPterr at vertex 1 and scan the remaining
                        // vertices: values 12, 8 and 15 give Pmin 8 and Pmax 15.
                        double pmin = 0, pmax = 0;
                        double z1 = terr.getZ(condotta.coords[0].x, condotta.coords[0].y, uSdM.m, false);
                        double p1 = condotta.getPterr(1);
                        pmin = p1; pmax = p1;
                        for (int ic = 2; ic <= condotta.coords.Length; ic++)
                        {
                            z1 = terr.getZ(condotta.coords[ic - 1].x, condotta.coords[ic - 1].y, uSdM.m, false);
                            p1 = condotta.getPterr(ic);
                            if (p1 < pmin) pmin = p1;
                            if (p1 > pmax) pmax = p1;
                        }
                        condotta.setVarD("Pmin", pmin);
                        condotta.setVarD("Pmax", pmax);
                    }
                }
            }
            // vertici
            makeVertex();
            // AGGIORNAMENTO POZZETTI
            if (!reteirr.usaNodi)
            {
                // aggiornamento portate dei pozzetti
                for (int k = 1; k <= getDataCount(658); k++)
                {
                    // makeVertex has just rebuilt the type-155 vertices, and the
                    // intermediate-pozzetto branch below reads their H, so it has to run before
                    // this update. 'presa irrigua' pozzetti have their Q reset to 0 before their
                    // links are processed.
                    p = (csiPozzettoIrriguo)getObject(658, k);
                    if (p.Funzione.Equals("presa irrigua")) p.setVar("Q", 0);
                    if (!p.Link.Equals(""))
                    {
                        // Link holds ';'-separated entries, and getPos gives 'I' or 'E' at pipe
                        // ends. For Funzione 'presa', the pipe flow is added at a start and
                        // subtracted at an end, so a 'presa' starting two pipes with Qo 5 and 3
                        // gains 8. Other pozzetti take HIni or HEnd.
                        string[] link = p.Link.Split(';');
                        if (link.Length != 0)
                        {
                            for (int l = 1; l <= link.Length; l++)
                            {
                                string l1 = link[l - 1];
                                csiCondottaIrrigua c = (csiCondottaIrrigua)csiObjectLink.getCsiObject(this, l1);
                                if (c != null)
                                {
                                    if (csiObjectLink.getPos(this, l1).Equals("I"))
                                    {
                                        // il punto elettivo della presa 
                                        if (p.Funzione.Equals("presa")) p.setVar("Q", p.Q + c.Qo);
                                        else p.setVar("H", c.HIni);
                                    }
                                    else
                                    if (csiObjectLink.getPos(this, l1).Equals("E"))
                                    {
                                        if (p.Funzione.Equals("presa")) p.setVar("Q", p.Q - c.Qo);
                                        else p.setVar("H", c.HEnd);
                                    }
                                    else if (!p.LinkPos.Equals(""))
                                    {
                                        // vertice intermedio
                                        csiVerticeCondotta vx = (csiVerticeCondotta)getObject(155, "Nome", c.Nome + "." + p.LinkPos);
                                        // For an entry that is neither end, a non-empty LinkPos
                                        // names the vertex '<pipe Nome>.<LinkPos>', whose H is
                                        // copied when that vertex exists.
                                        if (vx != null) p.setVar("H", vx.H);
                                    }
                                }
                            }
                        }
                    }
                    // forcesUpdate runs for every pozzetto, linked or not.
                    p.forcesUpdate();
                }
            } else
            {
                // aggiornamento valori pozzetti di presa (flag possibile)
                foreach (IrrNet.TNodo n in net.NodiH)
                {
                    // Fixed-head nodes store Q with the sign flipped, so a node the solver reports
                    // as -20 shows 20 on its pozzetto; demand nodes keep the solver's sign.
                    csiPozzettoIrriguo pz = (csiPozzettoIrriguo)csiObjectLink.getCsiObjectByName(this, n.linkName);
                    if (pz != null)
                    {
                        pz.setVar("Q", -n.Q);
                        pz.setVar("H", n.H);
                        pz.forcesUpdate();
                    }
                }
                foreach (IrrNet.TNodo n in net.NodiQ)
                {
                    csiPozzettoIrriguo pz = (csiPozzettoIrriguo)csiObjectLink.getCsiObjectByName(this, n.linkName);
                    if (pz != null)
                    {
                        pz.setVar("Q", n.Q);
                        pz.setVar("H", n.H);
                        pz.forcesUpdate();
                    }
                }
            }
            executeProcess = 80;
            executeProcessLabel = "Verifica idraulica elementi";
            // Limit checks run only when CalcoloReteIrrigua.Verifiche is set. Each pipe's Verifica
            // is reset to 0 and set to 1 when getVerificaIdraulica fails, which also adds a
            // warning.
            if (csiParser.resolveB(this, "CalcoloReteIrrigua.Verifiche"))
            {
                int coupun = 0;
                for (int i = 1; i <= getDataCount(295); i++)
                {
                    csiCondottaIrrigua csot = (csiCondottaIrrigua)getObject(295, i);
                    csot.setVarI("Verifica", 0);
                    csiVerificaIdraulica vr = csot.getVerificaIdraulica(0);
                    if (vr != null)
                    {
                        if (!vr.bResult)
                        {
                            addWarning(csot.objectName() + "." + csot.Nome + ": " + vr.status, csot.csiType(), csot.ID);
                            coupun++;
                            csot.setVarI("Verifica", 1);
                        }
                    }
                }
                if (coupun == 0) addCommentMessage("Verifica limiti eseguita senza riscontri");
            }
            executeProcess = 100;
            executeProcessLabel = "Calcolo terminato";
            // gestione del risultato di calcolo
            int w = getCountMessages(csiObjectMsgLink.Tipo.warning);
            int e = getCountMessages(csiObjectMsgLink.Tipo.error);
            if (e > 0 && w > 0) cc.Verifica = "ATTENZIONE " + e + " errori " + w + " avvertenze";
            else if (e > 0) cc.Verifica = "ATTENZIONE " + e + " errori";
            else if (w > 0) cc.Verifica = "ATTENZIONE " + w + " avvertenze"; else cc.Verifica = "Verifica OK";
            bCalculate = true;
            return messages;
        }
        public List<csiObjectMsgLink> calculateRetePrivata(int mode)
        {
            // Follows the same build, mode, solve and write-back steps as calculateReteCollettiva.
            // The differences lie in the Funzione names, the missing 'settoriale' exclusion, where
            // size errors are attached, the JSON dump on solver failure, and how results are
            // mapped back to pipes.
            double dPrec = 0.01;
            clearMessages();
            string s1, Ao;
            double Qo;
            int Nelem;
            double coeffscab = 0;
            string sFormula = "GS";
            string sCoeffScabr = "Kgs";
            // pompe
            csiObject[] pompe = null;
            // tratti idraulici
            csiObject[] objs = null;
            // pozzetti
            csiObject[] objs1 = null;
            csiPozzettoIrriguo p = null;
            csiTerritorio terr = territorio = (csiTerritorio)getTerritorio();
            List<string> tip = new List<string>();
            csiReteIrrigua reteirr = (csiReteIrrigua)getObject(5033, 1);
            if (reteirr == null) return null;
            // recupero dei dati di calcolo rete
            csiCalcoloReteIrrigua cc = (csiCalcoloReteIrrigua)getObject(3135, 1);
            if (cc == null) return null;
            double kp = cc.Kp;
            string f = cc.Formula;
            double prec = cc.Precisione;
            if (f.Equals(IrrNet._ListofFormulaEx[0]))
            {
                sFormula = "CW"; sCoeffScabr = "Kcw";
            }
            else if (f.Equals(IrrNet._ListofFormulaEx[1]))
            {
                sFormula = "GS"; sCoeffScabr = "Kgs";
            }
            else if (f.Equals(IrrNet._ListofFormulaEx[2]))
            {
                sFormula = "MON"; sCoeffScabr = "Khw";
            } else if (f.Equals(IrrNet._ListofFormulaEx[3]))
            {
                sFormula = "DY"; sCoeffScabr = "Kgs";
            }
            else if (f.Equals(IrrNet._ListofFormulaEx[4]))
            {
                sFormula = "DY2"; sCoeffScabr = "Kgs";
            }
            // verifica
            bCalculate = false;
            // creazione del modello di calcolo
            executeProcess = 0;
            executeProcessLabel = "Creazione modello di calcolo";
            point3D pt;
            // nodi della condotta attuale
            int nodo1 = 0, nodo2 = 0;
            IrrNet net = null;
            try
            {
                net = new IrrNet(true);
            }
            catch (Exception exc)
            {
                addError("Impossibile usare il modulo di calcolo: " + exc.Message);
                return messages;
            }
            if (sFormula.Equals("CW"))
                net.Formula = 0;
            else
            if (sFormula.Equals("GS") || sFormula.Equals("DY") || sFormula.Equals("DY2"))
                net.Formula = 1;
            else
            if (sFormula.Equals("MON"))
                net.Formula = 2;
            net.precisione = prec;
            addCommentMessage("Formula: " + f); addCommentMessage("Precisione: " + prec);
            // numero di pozzetti di presa
            int count = getDataCount(658, "Funzione", "presa");
            if (count == 0) { addError("Non esistono pozzetti presa: impossibile calcolare"); }
            if (count > 1 && csiTaskManager.isSS())
            {
                addError("Impossibile inserire più pozzetti di presa in questa versione");
            }
            int n_condotte = 0; // numero di condotte
            int n_valvole = 0;    // numero di valvole
            int n_pompe = 0;       // numero di pompe
            // effettuare le verifiche di integrità dei dati
            // plausibilità condotte: Z <= Zinf e Z and Zinf and Zsup and Lambda
            // lambda * Di < 15 e lambda è maggiore di caz_imp condotte e stato fisico e profilo fermullo
            // lambda > peso condotte e tipo rivestimento connessioni efficienze (usare usoimpianto)
            objs = getObjects(295);
            if (objs != null) n_condotte = objs.Length;
            if (n_condotte == 0) { addError("Non sono presenti condotte"); }
            else addCommentMessage("Numero di condotte: " + n_condotte);
            //
            for (int i = 1; i <= n_condotte; i++) objs[i - 1].setVar("Qo", 0);
            if (reteirr.usaNodi)
            {
                // creazione dei nodi di presa
                csiObject[] prese = getObjects(658);
                if (prese != null)
                {
                    foreach (csiObject pr in prese)
                    {
                        p = pr as csiPozzettoIrriguo;
                        pt = new point3D(p.getX(0), p.getY(0), p.qt); // quota
                        if (p != null && p.Funzione.Equals("presa irrigua"))
                            nodo1 = net.addNodoH(pt.x, pt.y, pt.z, p.H, dPrec, p.getLinkName());
                        else
                        if (p != null && p.Funzione.Equals("presa settore"))
                            nodo1 = net.addNodoQ(pt.x, pt.y, pt.z, p.Q * kp, dPrec, p.getLinkName());
                        else
                            if (p != null)
                            nodo1 = net.addNodoQ(pt.x, pt.y, pt.z, 0, dPrec, p.getLinkName());
                    }
                }
            }
            for (int j = 1; j <= n_condotte; j++)
            {
                csiCondottaIrrigua csot = (csiCondottaIrrigua)objs[j - 1];
                s1 = csot.objectName() + "." + csot.Nome;
                // There is no 'settoriale' exclusion in this method, so enabled pipes enter the
                // network whatever their Tipo.
                if (csot.Disabilitato)
                {
                    addCommentMessage(s1 + " disabilitata",295, csot.ID);
                    continue;
                }
                Ao = ""; Qo = 0; Nelem = 0;
                csot.coords = csot.loadCoords(0);
                if (csot.coords == null) { addWarning(s1 + " non ha coordinate", 295, csot.ID ); continue; }
                // estremi di condotta
                // prelevo 2 ultimi vertici 
                // ORIGINE !!!!!
                // se la condotta ha la presa all'inizio devo usare la quota della presa
                if (!csiParser.resolveB(this, "ReteIrrigua.usaNodi"))
                {
                    pt = csiRappresentazioneMultiLinea.getFirstVertex(csot);
                    if (pt == null) continue;
                    double z = terr.getZ(pt.x, pt.y, uSdM.m, false);
                    objs1 = getObjectsFS(658, "Link LIKE '%" + csot.getLink() + ".I%'", "");
                    if (objs1 != null && objs1.Length != 0)
                    {
                        p = (csiPozzettoIrriguo)objs1[0];
                        // Start node kinds for this network: 'presa' is a fixed-head node,
                        // 'alimentazione' a demand node with -Q (a Q of 4 enters as -4),
                        // 'erogazione' a demand node with Q*Kp, and anything else a zero-demand
                        // node.
                        if (p != null && p.Funzione.Equals("presa"))
                            nodo1 = net.addNodoH(pt.x, pt.y, z, p.H, dPrec, p.getLinkName());
                        else
                            if (p != null && p.Funzione.Equals("alimentazione"))
                            nodo1 = net.addNodoQ(pt.x, pt.y, z, -p.Q, dPrec, p.getLinkName());
                        else
                            if (p != null && p.Funzione.Equals("erogazione"))
                            nodo1 = net.addNodoQ(pt.x, pt.y, z, p.Q * kp, dPrec, p.getLinkName());
                        else
                                if (p != null)
                            nodo1 = net.addNodoQ(pt.x, pt.y, z, 0, dPrec, p.getLinkName());
                    }
                    else
                        nodo1 = net.addNodoQ(pt.x, pt.y, z, 0, dPrec, s1 + ".I");

                    // RECAPITO !!!!!
                    pt = csiRappresentazioneMultiLinea.getLastVertex(csot);
                    if (pt == null) continue;
                    z = terr.getZ(pt.x, pt.y, uSdM.m, false);
                    objs1 = getObjectsFS(658, "Link LIKE '%" + csot.getLink() + ".E%'", "");
                    if (objs1 != null && objs1.Length != 0)
                    {
                        p = (csiPozzettoIrriguo)objs1[0];
                        if (p != null && p.Funzione.Equals("presa irrigua"))
                            nodo2 = net.addNodoH(pt.x, pt.y, z, p.H, dPrec, p.getLinkName());
                        else
                            if (p != null && p.Funzione.Equals("presa settore"))
                            nodo2 = net.addNodoQ(pt.x, pt.y, z, p.Q * kp, dPrec, p.getLinkName());
                        else
                            if (p != null)
                            nodo2 = net.addNodoQ(pt.x, pt.y, z, 0, dPrec, p.getLinkName());
                    }
                    else
                        nodo2 = net.addNodoQ(pt.x, pt.y, z, 0, dPrec, s1 + ".E");
                } else
                {
                    string POrigine = csot.Origine;
                    string PRecapito = csot.Recapito;
                    if (POrigine.Equals("") || POrigine.Equals("(non assegnato)") || PRecapito.Equals("") || PRecapito.Equals("(non assegnato)"))
                    { addError("La condotta[" + csot.getVarS("Nome") + "] non ha l'origine o il recapito assegnato", csot.csiType(), csot.ID); return messages; }
                    nodo1 = net.findNodoByLinkName(POrigine).num;
                    nodo2 = net.findNodoByLinkName(PRecapito).num;
                    if (nodo1 == 0 || nodo2 == 0) { addError("Condotta[" + csot.getVarS("Nome") + "]: i pozzetti di origine o di recapito non sono disponbili", csot.csiType(), csot.ID); return messages; }
                }
                // tipologia di tubazione
                int numtratto = net.Tratti.Count;
                // passaggio dalla condotta alla tipologia
                csiTipologia tip1 = csot.getTipologia();
                if (!tip.Contains(tip1.Nome))
                {
                    // usare la formula idraulica piu' corretta come da progetto corrispondente
                    // eventuali coefficienti di formula di calcolo
                    // kcw-256; ks: gs; Kms: ms
                    coeffscab = tip1.getParameter(sCoeffScabr);
                    if (coeffscab <= 0)
                    {
                        addError("La tipologia " + tip1.Nome + " non ha un coefficiente di scabrezza valido", 208, csot.getTipologia().ID);
                    }
                    if (sFormula.Equals("MON"))
                    {
                        coeffscab = 10.675 * Math.Pow(coeffscab, -1.852);
                    }
                    else if (sFormula.Equals("CW"))
                        coeffscab = coeffscab / 1000;
                    else if (sFormula.Equals("DY"))
                    {
                        // Formula di Darcy=> Kgs = Kgs * M * D^beta con M = 1 e beta = 0.3333333
                        double Di = csot.diametroInterno / 1000; // m
                        double beta = 0.00164 + 0.000042 / Di; // D in m
                        double k1 = Math.Sqrt(10.3 / (beta * Math.Pow(Di, 0.3333333333333333)));
                        addMessage("Condotta:" + csot.Nome + " Di=" + ExtConvert.ToString(Di) + " Kgs=" + ExtConvert.ToString(coeffscab) + " beta=" + ExtConvert.ToString(beta) +
                            "=>Kgs'=" + ExtConvert.ToString(k1));
                        coeffscab = k1;
                    } else if (sFormula.Equals("DY2"))
                    {
                        // Formula di Darcy2 => Kgs = Kgs * M * D^beta con M = 1 e beta = 0.3333333 ma uso 2*beta=2*0.3333333=2/3.
                        double Di = csot.diametroInterno / 1000; // m
                        double beta = 0.00164 + 0.000042 / Di; // D in m
                        double k1 = Math.Sqrt(10.3 / (2 * beta*Math.Pow(Di, 0.3333333333333333)));
                        addMessage("Condotta:" + csot.Nome + " Di=" + ExtConvert.ToString(Di) + " Kgs=" + ExtConvert.ToString(coeffscab) + " 2*beta=" + ExtConvert.ToString(2*beta) +
                            "=>Kgs'=" + ExtConvert.ToString(k1));
                        coeffscab = k1;
                    }
                    tip.Add(tip1.Nome);
                }
                // aggiorna gli elementi di rete da tipologia (!!!)
                csiForma2D f1 = tip1.Forma2D;
                // creazione dell'oggetto pipedata
                // aggiungi la condotta
                int nt = 0;
                try
                {
                    double d1 = f1.getDiametro(uSdM_L.m);
                    double di = f1.getDiametroInterno(uSdM_L.m);
                    double sp = f1.getSpessore(uSdM_L.m);
                    double L = csot.lunghezza_calc; // calcolata dalle coordinate
                    // Zero-diameter and zero-length errors are attached to the tipologia (type
                    // 208) rather than the pipe; the pipe is skipped either way.
                    if (d1 <= 0)
                    {
                        addError("Il diametro della tubazione è nullo.", 208, csot.getTipologia().ID); continue;
                    } if (L <= 0)
                    {
                        addError("La lunghezza della condotta è nulla.", 208, csot.getTipologia().ID); continue;
                    }
                    nt = net.addTratto(nodo1, nodo2, L, d1, sp, coeffscab, 0);
                    if (nt > 0)
                    {
                        net.Tratti[nt - 1].linkName = csot.getLinkName();
                        if (sFormula.Equals("MON")) { net.Tratti[nt - 1].coeff_a = 1.852; net.Tratti[nt - 1].coeff_b = -4.871; }
                    }
                    // The tratto number written into Link here is what the results loop below
                    // parses back.
                    csot.Link = nt.ToString();
                }
                catch (Exception exc)
                {
                    addError("Impossibile utilizzare la condotta. " + exc.Message, 295, csot.ID);
                }
                if (nt > 0)
                {
                    // pompe : gestire tutte le pompe contenute nella condotta
                    pompe = getObjects(148, "Link", csot.getLink());
                    if (pompe != null)
                    {
                        if (pompe.Length > 1)
                        {
                            addError("La condotta " + csot.Nome + " ha più di una pompa", 295, csot.ID);
                        }
                        csiPompa pom = (csiPompa)pompe[0];
                        double prog = pom.getProg();
                        double progend = System.Math.Round(prog / csot.lunghezza_calc, 2);
                        net.setPompa(nt, progend, pom.getCurva());
                        n_pompe++;
                        Nelem = n_valvole + n_pompe;
                        Ao = pom.Nome; Qo = progend;
                    }
                }
                if (nt > 0)
                {
                    // valvole: gestire una sola valvola ( in teoria una sola valvola per tratto)
                    objs1 = getObjectsFS(151, "Link='" + csot.getLink() + "' AND Funzione LIKE 'valvola%'", "");
                    if (objs1 != null)
                    {
                        if (objs1.Length > 1)
                        {
                            addError("La condotta " + csot.Nome + " ha più di una valvola", 295, csot.ID);
                        }
                        else
                            if (objs1.Length != 0 && pompe != null && pompe.Length != 0)
                        {
                            addError("La condotta " + csot.Nome + " ha più di un dispositivo", 295, csot.ID);
                        }
                        csiApparecchiatura appar = (csiApparecchiatura)objs1[0];
                        double prog = appar.getProg();
                        double progend = System.Math.Round(prog / csot.lunghezza_calc, 2);
                        double dn = appar.getTipologia().getParameter("DN");
                        if (dn == 0) dn = 100;
                        net.setValvola(nt, progend, dn, appar.K, appar.DY);
                        n_valvole++;
                        Nelem = n_valvole;
                        Ao = appar.Nome; Qo = progend;
                    }
                }
                // gestione pozzetti intermedi 
                // allacciare ad ogni tratto i pozzetti
                pozzetti = getObjectsFS(658, "Link='" + csot.getLink() + "' AND LinkPos<>'' AND Q>0", "");
                if (pozzetti != null && pozzetti.Length != 0)
                {
                    for (int pz = 1; pz <= pozzetti.Length; pz++)
                    {
                        double portata = pozzetti[pz - 1].getVarD("Q");
                        // LinkPos è l'indicazione di posizione sul tratto
                        net.addAllacciamentoTratto(csot.Nome, portata);
                    }
                }
            }
            addCommentMessage("Numero di tipologie tubazioni: " + tip.Count);
            addCommentMessage("Numero di valvole: " + n_valvole);
            addCommentMessage("Numero di pompe: " + n_pompe);
            double qn = net.getSumQNodi();
            double qt = net.getSumQTratti();
            addCommentMessage("Portate erogate nei nodi: " + qn.ToString("0.##"));
            addCommentMessage("Portata distribuite dei tratti e riportate nei nodi: " + qt.ToString("0.##"));
            addCommentMessage("Portata erogata totale: " + (qn + qt).ToString("0.##"));
            // verifica delle formule di calcolo per le tubazioni (check indipendenti)  dalla rete di calcolo
            for (int i = 1; i <= getDataCount(295); i++)
            {
                csiObject o = getObject(295, i);
                csiCheck check = o.getCheck(csiObject.checkMode.verify);
                if (check != null) if (!check.bResult)
                    {
                        addError(o.objectName() + "." + o.getName() + ": " + check.status, o.csiType(), o.ID);
                    }
            }
            if (mode == 1 && (getCountMessages(csiObjectMsgLink.Tipo.warning) != 0 || getCountMessages(csiObjectMsgLink.Tipo.error) != 0))
            {
                executeProcess = 100;
                cc.Verifica = "ATTENZIONE CI SONO WARNINGS E/O ERRORI";
                addCommentMessage(cc.Verifica);
                return messages;
            }
            else
            if (mode == 2 && getCountMessages(csiObjectMsgLink.Tipo.error) > 0)
            {
                executeProcess = 100;
                cc.Verifica = "ATTENZIONE CI SONO ERRORI IMPOSSIBILE PROSEGUIRE IL CALCOLO";
                addCommentMessage(cc.Verifica);
                return messages;
            } else
            if (mode == 1) // checkmodel from onsave
            {
                List<string> dup = net.checkNodiDuplicati();
                if (dup.Count > 0)
                {
                    foreach (string n in dup)
                        addError(n);
                }
                return messages;
            } else
            if ( mode == 100) // check executed
            {
                return messages;
            }
            // calcolo rete
            executeProcess = 30;
            executeProcessLabel = "Calcolo rete";
            try
            {
                net.Calculate();
            }
            catch (Exception exc)
            {
                net.saveLog(getTempPath() + getActiveFileName(2) + ".log");
                // On solver failure the network is also dumped as JSON next to the log in the temp
                // folder.
                net.asJson(getTempPath() + getActiveFileName(2) + ".json");
                addError("Impossibile effettuare il calcolo: " + exc.Message);
                foreach (string m in net.msg)
                    addError(m);
                csiActionCommand.ShowMessage(this, this, "Impossibile effettuare il calcolo: " + exc.Message);
                return messages;
            }
            net.saveLog(getTempPath() + getActiveFileName(2) + ".log");
            executeProcess = 60;
            // recupero portate
            executeProcessLabel = "Calcolo portate";
            // Results are mapped through each pipe's Link, which holds the tratto number from the
            // build. Link '4' reads tratto 4, '0' marks a pipe that got no tratto and is skipped,
            // and an empty Link produces a warning.
            for (int i = 1; i <= getDataCount(295); i++)
            {
                csiCondottaIrrigua condotta = (csiCondottaIrrigua)getObject(295, i);
                if (condotta.Link.Equals(""))
                {
                    addWarning("Errore nel recupero dati condotta: " + condotta.Nome); continue;
                }
                else
                {
                    int numtratto = System.Convert.ToInt32(condotta.Link);
                    if (numtratto == 0) continue; // non calcolata in fase di verifica
                    condotta.setVarD("Qo", net.getTrattoQ(numtratto));
                    condotta.setVarD("DH", net.getTrattoDH(numtratto));
                    condotta.setVarD("V", net.getTrattoV(numtratto));
                    condotta.setVarD("HIni", net.getTrattoHIni(numtratto));
                    condotta.setVarD("HEnd", net.getTrattoHEnd(numtratto));
                    condotta.coords = condotta.loadCoords(0);
                    if (condotta.coords != null && condotta.coords.Length != 0)
                    {
                        double pmin = 0, pmax = 0;
                        double z1 = terr.getZ(condotta.coords[0].x, condotta.coords[0].y, uSdM.m, false);
                        double p1 = condotta.getPterr(1);
                        pmin = p1; pmax = p1;
                        for (int ic = 2; ic <= condotta.coords.Length; ic++)
                        {
                            z1 = terr.getZ(condotta.coords[ic - 1].x, condotta.coords[ic - 1].y, uSdM.m, false);
                            p1 = condotta.getPterr(ic);
                            if (p1 < pmin) pmin = p1;
                            if (p1 > pmax) pmax = p1;
                        }
                        condotta.setVarD("Pmin", pmin);
                        condotta.setVarD("Pmax", pmax);
                    }
                }
            }
            // vertici
            makeVertex();
            // AGGIORNAMENTO POZZETTI
            if (!reteirr.usaNodi)
            {
                // aggiornamento portate dei pozzetti
                for (int k = 1; k <= getDataCount(658); k++)
                {
                    p = (csiPozzettoIrriguo)getObject(658, k);
                    if (p.Funzione.Equals("presa irrigua")) p.setVar("Q", 0);
                    if (!p.Link.Equals(""))
                    {
                        string[] link = p.Link.Split(';');
                        if (link.Length != 0)
                        {
                            for (int l = 1; l <= link.Length; l++)
                            {
                                string l1 = link[l - 1];
                                csiCondottaIrrigua c = (csiCondottaIrrigua)csiObjectLink.getCsiObject(this, l1);
                                if (c != null)
                                {
                                    if (csiObjectLink.getPos(this, l1).Equals("I"))
                                    {
                                        // il punto elettivo della presa 
                                        if (p.Funzione.Equals("presa")) p.setVar("Q", p.Q + c.Qo);
                                        else p.setVar("H", c.HIni);
                                    }
                                    else
                                    if (csiObjectLink.getPos(this, l1).Equals("E"))
                                    {
                                        if (p.Funzione.Equals("presa")) p.setVar("Q", p.Q - c.Qo);
                                        else p.setVar("H", c.HEnd);
                                    }
                                    else if (!p.LinkPos.Equals(""))
                                    {
                                        // vertice intermedio
                                        csiVerticeCondotta vx = (csiVerticeCondotta)getObject(155, "Nome", c.Nome + "." + p.LinkPos);
                                        if (vx != null) p.setVar("H", vx.H);
                                    }
                                }
                            }
                        }
                    }
                    p.forcesUpdate();
                }
            } else
            {
                // aggiornamento valori pozzetti di presa (flag possibile)
                foreach (IrrNet.TNodo n in net.NodiH)
                {
                    csiPozzettoIrriguo pz = (csiPozzettoIrriguo)csiObjectLink.getCsiObjectByName(this, n.linkName);
                    if (pz != null)
                    {
                        pz.setVar("Q", -n.Q);
                        pz.setVar("H", n.H);
                        pz.forcesUpdate();
                    }
                }
                foreach (IrrNet.TNodo n in net.NodiQ)
                {
                    csiPozzettoIrriguo pz = (csiPozzettoIrriguo)csiObjectLink.getCsiObjectByName(this, n.linkName);
                    if (pz != null)
                    {
                        pz.setVar("Q", n.Q);
                        pz.setVar("H", n.H);
                        pz.forcesUpdate();
                    }
                }
            }
            executeProcess = 80;
            executeProcessLabel = "Verifica idraulica elementi";
            if (csiParser.resolveB(this, "CalcoloReteIrrigua.Verifiche"))
            {
                int coupun = 0;
                for (int i = 1; i <= getDataCount(295); i++)
                {
                    csiCondottaIrrigua csot = (csiCondottaIrrigua)getObject(295, i);
                    csot.setVarI("Verifica", 0);
                    csiVerificaIdraulica vr = csot.getVerificaIdraulica(0);
                    if (vr != null)
                    {
                        if (!vr.bResult)
                        {
                            addWarning(csot.objectName() + "." + csot.Nome + ": " + vr.status, csot.csiType(), csot.ID);
                            coupun++;
                            csot.setVarI("Verifica", 1);
                        }
                    }
                }
                if (coupun == 0) addCommentMessage("Verifica limiti eseguita senza riscontri");
            }
            executeProcess = 100;
            executeProcessLabel = "Calcolo terminato";
            // gestione del risultato di calcolo
            int w = getCountMessages(csiObjectMsgLink.Tipo.warning);
            int e = getCountMessages(csiObjectMsgLink.Tipo.error);
            if (e > 0 && w > 0) cc.Verifica = "ATTENZIONE " + e + " errori " + w + " avvertenze";
            else if (e > 0) cc.Verifica = "ATTENZIONE " + e + " errori";
            else if (w > 0) cc.Verifica = "ATTENZIONE " + w + " avvertenze"; else cc.Verifica = "Verifica OK";
            bCalculate = true;
            return messages;
        }
        public List<csiObjectMsgLink> calculateSettoreIrriguo(csiObject csiObj, int mode)
        {
            // Reports on one settore without building a network. It expects a csiSettoreIrriguo
            // and matches the 'presa settore' pozzetto and the 'settoriale' pipes by a Settore
            // value equal to the settore's Descrizione. Messages are appended to the current list,
            // which is not cleared.
            csiSettoreIrriguo s = csiObj as csiSettoreIrriguo;
            addMessage(string.Format("{0} Area={1:0.##} ha", s.Descrizione, s.Superficie));
            csiPozzettoIrriguo p = (csiPozzettoIrriguo)getObject(658, "Funzione", "presa settore", "Settore", s.Descrizione);
            // A missing presa, or a settore with no pipes, ends the report early with a message.
            if (p == null)
            {
                addMessage("Non esiste la presa per questo settore!");
                return messages;
            }
            addMessage(string.Format("Q={0:0.##} l/s Pmin={1:0.##} m", p.Q, p.Pmin));
            csiObject[] objs = getObjects(295, "Tipo", "settoriale", "Settore", s.Descrizione, false);
            if (objs == null || objs.Length == 0)
            {
                addMessage("Non esistono condotte in questo settore!");
                return messages;
            }
            addMessage(string.Format("Condotte n° {0}", objs.Length));
            return messages;
        }
        public csiCalcoloReteIrrigua getCalcoloReteIrrigua()
        {
            // Same calculation object that both calculate methods read at index 1.
            return (csiCalcoloReteIrrigua)getObject(3135, 1);
        }
        public IrrNet makeNet()
        {
            // Builds an unsolved IrrNet from the pipes and returns it. Problems go to addWarning
            // or the warnings list, and a bad roughness coefficient or a failing addTratto returns
            // null instead of a network.
            double dPrec = 0.01;
            string s1, Ao;
            double Qo;
            int Nelem;
            double coeffscab = 0;
            string sFormula = "GS";
            string sCoeffScabr = "Kgs";
            // tratti idraulici
            csiObject[] objs = null;
            // pozzetti
            csiObject[] objs1 = null;
            csiPozzettoIrriguo p = null;
            csiTerritorio terr = territorio = (csiTerritorio)getTerritorio();
            List<string> tip = new List<string>();
            csiReteIrrigua reteirr = (csiReteIrrigua)getObject(5033, 1);
            if (reteirr == null) return null;
            // recupero dei dati di calcolo rete
            string f = csiParser.resolve(this, "CalcoloReteIrrigua.Formula");
            double prec = csiParser.resolveD(this, "CalcoloReteIrrigua.Precisione");
            if (f.Equals(AcqNet._ListofFormulaEx[0]))
            {
                sFormula = "CW"; sCoeffScabr = "Kcw";
            }
            else if (f.Equals(AcqNet._ListofFormulaEx[1]))
            {
                sFormula = "GS"; sCoeffScabr = "Kgs";
            }
            else if (f.Equals(AcqNet._ListofFormulaEx[2]))
            {
                sFormula = "MON"; sCoeffScabr = "Khw";
            }
            // creazione del modello di calcolo
            point3D pt;
            // nodi della condotta attuale
            int nodo1 = 0, nodo2 = 0;
            IrrNet net = null;
            try
            {
                // Uses the parameterless IrrNet constructor.
                net = new IrrNet();
            }
            catch (Exception exc)
            {
                addWarning("Impossibile usare il modulo di calcolo: " + exc.Message);
                return null;
            }
            if (sFormula.Equals("CW"))
                net.Formula = 0;
            else
            if (sFormula.Equals("GS"))
                net.Formula = 1;
            else
            if (sFormula.Equals("MON"))
            {
                net.Formula = 2;
            }
            net.precisione = prec;
            // Formula and precision are logged as warnings.
            addWarning("Formula: " + f); addWarning("Precisione: " + prec);
            // numero di pozzetti di presa
            int count = getDataCount(658, "Funzione", "presa irrigua");
            int n_condotte = 0; // numero di condotte
            int n_valvole = 0;    // numero di valvole
            int n_pompe = 0;       // numero di pompe
            objs = getObjects(295);
            if (objs != null) n_condotte = objs.Length;
            //
            for (int i = 1; i <= n_condotte; i++) objs[i - 1].setVar("Qo", 0);
            // Disabled and 'settoriale' pipes are not skipped here, and coordinates are not
            // reloaded before the vertices are read.
            for (int j = 1; j <= n_condotte; j++)
            {
                csiCondottaIrrigua csot = (csiCondottaIrrigua)objs[j - 1];
                s1 = csot.objectName() + "." + csot.Nome;
                Ao = ""; Qo = 0; Nelem = 0;
                // estremi di condotta
                // prelevo 2 ultimi vertici 
                // ORIGINE !!!!!
                // se la condotta ha la presa all'inizio devo usare la quota della presa
                pt = csiRappresentazioneMultiLinea.getFirstVertex(csot);
                if (pt == null) continue;
                double z = terr.getZ(pt.x, pt.y, uSdM.m, false);
                // Start nodes search type 143 for '.I' links. Node names are the pozzetto Nome
                // plus '[presa]' or '[erogazione]', or '*' when no pozzetto is attached, and
                // 'presa settore' demand is not scaled by Kp.
                objs1 = getObjectsFS(143, "Link LIKE '%" + csot.getLink() + ".I%'", "");
                if (objs1 != null && objs1.Length != 0)
                {
                    p = (csiPozzettoIrriguo)objs1[0];
                    if (p != null && p.Funzione.Equals("presa irrigua"))
                        nodo1 = net.addNodoH(pt.x, pt.y, z, p.H, dPrec, p.Nome + "[presa]");
                    else
                        if (p != null && p.Funzione.Equals("presa settore"))
                        nodo1 = net.addNodoQ(pt.x, pt.y, z, p.Q, dPrec, p.Nome + "[erogazione]");
                    else
                            if (p != null)
                        nodo1 = net.addNodoQ(pt.x, pt.y, z, 0, dPrec, p.Nome);
                }
                else
                    nodo1 = net.addNodoQ(pt.x, pt.y, z, 0, dPrec, "*");

                // RECAPITO !!!!!
                pt = csiRappresentazioneMultiLinea.getLastVertex(csot);
                if (pt == null) continue;
                z = terr.getZ(pt.x, pt.y, uSdM.cm, false);
                // End nodes search type 658 for '.E' links and use the same naming.
                objs1 = getObjectsFS(658, "Link LIKE '%" + csot.getLink() + ".E%'", "");
                if (objs1 != null && objs1.Length != 0)
                {
                    p = (csiPozzettoIrriguo)objs1[0];
                    if (p != null && p.Funzione.Equals("presa irrigua"))
                        nodo2 = net.addNodoH(pt.x, pt.y, z, p.H, dPrec, p.Nome + "[presa]");
                    else
                        if (p != null && p.Funzione.Equals("presa settore"))
                        nodo2 = net.addNodoQ(pt.x, pt.y, z, p.Q, dPrec, p.Nome + "[erogazione]");
                    else
                        if (p != null)
                        nodo2 = net.addNodoQ(pt.x, pt.y, z, 0, dPrec, p.Nome);
                }
                else
                    nodo2 = net.addNodoQ(pt.x, pt.y, z, 0, dPrec, "*");
                // tipologia di tubazione
                int numtratto = net.Tratti.Count;
                // passaggio dalla condotta alla tipologia
                csiTipologia tip1 = csot.getTipologia();
                if (!tip.Contains(tip1.Nome))
                {
                    // usare la formula idraulica piu' corretta come da progetto corrispondente
                    // eventuali coefficienti di formula di calcolo
                    // kcw-256; ks: gs; Kms: ms
                    double t1 = 0, t2 = 0, t3 = 0;
                    // A non-positive coefficient adds a warning and returns null, so the caller
                    // gets no network at all.
                    coeffscab = tip1.getParameter(sCoeffScabr);
                    if (coeffscab <= 0)
                    {
                        warnings.Add(new csiObjectMsgLink("La tipologia " + tip1.Nome + " non ha un coefficiente di scabrezza valido", 208, csot.getTipologia().ID)); return null;
                    }

                    if (sFormula.Equals("MON"))
                    {
                        // MON here uses the factor 4.727 with the same exponent: C = 130 gives
                        // about 0.00057.
                        coeffscab = 4.727 * Math.Pow(coeffscab, -1.852);
                        t1 = 1.852; t2 = -4.871; t3 = 0;
                    }
                    else 
                    if (sFormula.Equals("CW"))
                    coeffscab = coeffscab / 1000;
                    tip.Add(tip1.Nome);
                }
                // aggiorna gli elementi di rete da tipologia (!!!)
                csiForma2D f1 = tip1.Forma2D;
                // creazione dell'oggetto pipedata
                // aggiungi la condotta
                int nt = 0;
                try
                {
                    // This build passes the internal diameter, and the length comes from
                    // getLunghezza(false) rather than lunghezza_calc.
                    double d1 = f1.getDiametroInterno(uSdM_L.m);
                    double sp = f1.getSpessore(uSdM_L.m);
                    nt = net.addTratto(nodo1, nodo2, csot.getLunghezza(false), d1,  sp,coeffscab, 0);
                }
                catch (Exception exc)
                {
                    warnings.Add(new csiObjectMsgLink("Impossibile utilizzare la condotta. " + exc.Message, 295, csot.ID));
                    return null;
                }
                if (nt > 0)
                {
                    // pompe : gestire tutte le pompe contenute nella condotta
                    objs1 = getObjects(148, "Link", csot.getLink());
                    if (objs1 != null)
                    {
                        csiPompa pom = (csiPompa)objs1[0];
                        // The pump position is the progressive at vertex LinkPos (parsed as an
                        // integer), divided by Lunghezza and rounded to two decimals.
                        double prog = csiRappresentazioneMultiLinea.getProg(csot, System.Convert.ToInt32(pom.LinkPos), false);
                        double progend = System.Math.Round(prog / csot.Lunghezza, 2);
                        net.setPompa(nt, progend, pom.getCurva());
                        n_pompe++;
                        Nelem = n_valvole + n_pompe;
                        Ao = pom.Nome; Qo = progend;
                    }
                }
                if (nt > 0)
                {
                    // valvole: gestire una sola valvola ( in teoria una sola valvola per tratto)
                    objs1 = getObjects(151, "Link", csot.getLink(), "Funzione", "Valvola di regolazione", false);
                    if (objs1 != null)
                    {
                        csiApparecchiatura appar = (csiApparecchiatura)objs1[0];
                        double prog = appar.getProg();
                        double progend = System.Math.Round(prog / csot.Lunghezza, 2);
                        double dn = appar.getTipologia().getParameter("DN");
                        net.setValvola(nt, progend, dn / 1000, appar.K, appar.DY);
                        n_valvole++;
                        Nelem = n_valvole;
                        Ao = appar.Nome; Qo = progend;
                    }
                }
                // gestione pozzetti intermedi 
                // allacciare ad ogni tratto i pozzetti
                objs1 = getObjectsFS(658, "Link='" + csot.getLink() + "' AND LinkPos<>'' AND Q>0", "");
                if (objs1 != null && objs1.Length != 0)
                {
                    for (int pz = 1; pz <= objs1.Length; pz++)
                    {
                        double portata = objs1[pz - 1].getVarD("Q");
                        // LinkPos è l'indicazione di posizione sul tratto
                        net.addAllacciamentoTratto(csot.Nome, portata);
                    }
                }
            }
            // The network is returned unsolved; a caller that needs results runs Calculate on it.
            return net;
        }
        public void setCodeVertex(string Code, string NomeCondotta, int ivertice, bool bParzialCode, string Param, double value)
        {
            // Vertex objects are named '<pipe name>.<vertex index>'. bParzialCode appends Code to
            // the existing Codice ('Z' then 'A' gives 'ZA'), while false replaces it; a non-empty
            // Param stores value under that name.
            string s1 = NomeCondotta + "." + ivertice;
            csiVerticeCondotta v = (csiVerticeCondotta)getObject(155, "Nome", s1);
            if (v != null)
            {
                if (bParzialCode) v.Codice += Code; else v.Codice = Code;
                if (!Param.Equals("")) v.setVar(Param, value);
            }
        }
        public void setCodeVertex(string Code, string Link, string LinkPos, bool bParzialCode, string Param, double value, string Info, string Pozzetto)
        {
            // Link must have exactly two '.'-separated parts, the object type and the ID; other
            // shapes are ignored, and non-numeric parts make Convert.ToInt32 throw
            // FormatException. For example, Link '295.12' with LinkPos '3' finds the type-295
            // product with ID 12, and if it is named C7, vertex 'C7.3' is coded.
            string[] sl = Link.Split('.');
            if (sl.Length == 2)
            {
                int ot_type = System.Convert.ToInt32(sl[0]);
                int objid = System.Convert.ToInt32(sl[1]);
                csiProduct pr = (csiProduct)getObject(ot_type, "ID", objid.ToString());
                if (pr == null) return;
                string s1 = pr.Nome + "." + LinkPos.ToString();
                csiVerticeCondotta v = (csiVerticeCondotta)getObject(155, "Nome", s1);
                if (v != null)
                {
                    if (bParzialCode) v.Codice += Code; else v.Codice = Code;
                    if (!Param.Equals("")) v.setVar(Param, value);
                    // Info is appended with ';' when the vertex already has text. Pozzetto is
                    // overwritten, so the last call for a vertex decides it.
                    if (!Info.Equals(""))
                    { if (!v.Info.Equals("")) v.Info = v.Info + ";" + Info; else v.Info = Info; }
                    v.Pozzetto = Pozzetto;
                }
            }
        }
        public void setCodeVertex(string Code, string Links, bool bParzialCode, string Param, double value, string Pozzetto)
        {
            // Links is a ';'-separated list of 'type.id.pos' entries, and each entry with three
            // parts is handled on its own.
            string[] links = Links.Split(';');
            if (links == null) return;
            for (int i = 1; i <= links.Length; i++)
            {
                string[] sl = links[i - 1].Split('.');
                if (sl.Length == 3)
                {
                    string s1 = "";
                    int ot_type = System.Convert.ToInt32(sl[0]);
                    int objid = System.Convert.ToInt32(sl[1]);
                    string pos = sl[2];
                    csiProduct pr = (csiProduct)getObject(ot_type, "ID", objid.ToString());
                    if (pr == null) continue;
                    // pos 'I' maps to vertex 1 and 'E' to the last vertex from getNumVertex, so a
                    // five-vertex pipe C7 gives 'C7.1' and 'C7.5'. Any other pos is skipped.
                    if (pos.Equals("I")) s1 = pr.Nome + ".1";
                    else if (pos.Equals("E")) s1 = pr.Nome + "." + csiRappresentazioneMultiLinea.getNumVertex(pr);
                    else continue;
                    csiVerticeCondotta v = (csiVerticeCondotta)getObject(155, "Nome", s1);
                    if (v != null)
                    {
                        if (bParzialCode) v.Codice += Code; else v.Codice = Code;
                        if (!Param.Equals("")) v.setVar(Param, value);
                        v.Pozzetto = Pozzetto;
                    }
                }
            }
        }

        // funzioni di modifica georeferiti
        public override void traslateElements(double dx, double dy, double rotZ)
        {
            // Moves the model in plan by dx and dy. Pipe vertices are shifted and saved back, and
            // their elevations stay as they are.
            csiObject[] objs = getObjects(295);
            if (objs != null)
            {
                foreach (csiObject c in objs)
                {
                    csiEMTrasporto csot = (csiEMTrasporto)c;
                    csot.coords = csot.loadCoords(0);
                    if (csot.coords != null)
                    {
                        foreach (point3D p in csot.coords)
                        {
                            p.x += dx; p.y += dy;
                        }
                        csot.saveCoords(0, csot.coords);
                    }
                }
            }
            objs = getObjects(523);
            if (objs != null)
            {
                // Type-523 objects move through moveLocation. Pozzetti move only when their
                // LinkPos is empty.
                foreach (csiObject p in objs)
                    p.moveLocation(null, dx, dy);
            }
            objs = getObjects(658);
            if (objs != null)
            {
                foreach (csiObject p in objs)
                    if (p.getVarS("LinkPos").Equals("")) p.moveLocation(null, dx, dy);
            }
        }
        public override csiSimulazione getSimulObject()
        {
            // dipendente dal prdotto
            return null;
        }
        public override int getSimulationType()
        {
            // dipendente dal prdotto
            return 183;
        }
        /// <summary>
        /// produce un file json che contiene dati da esportare per il cloud
        /// </summary>
        public override void ExportModelToJson()
        {
            // costruzione del path di destinazione
            string path = edsPath + @"\data\model\Acquedotto." + getNomeAcquedotto() + @"\";
            // Output goes under '<edsPath>\data\model\Acquedotto.<network name>\', and the folder
            // is created when missing.
            if (!System.IO.Directory.Exists(path))
                System.IO.Directory.CreateDirectory(path);
            // The network file is written from the rete_irrigua field, which must already be
            // loaded.
            makeJsonFile(path + "ReteIrrigua.1.json", rete_irrigua.toJson());
            csiObject[] objs = getObjects(658);
            if (objs != null)
            {
                // Pozzetti and pipes are written one file each, named objectName plus a 1-based
                // index, so a later export overwrites files with the same index.
                for (int i = 1; i <= objs.Length; i++)
                    makeJsonFile(path + objs[i - 1].objectName() + i.ToString() + ".json", objs[i - 1].toJson());
            }
            objs = getObjects(295);
            if (objs != null)
            {
                for (int i = 1; i <= objs.Length; i++)
                    makeJsonFile(path + objs[i - 1].objectName() + i.ToString() + ".json", objs[i - 1].toJson());
            }
        }
        /// <summary>
        /// esportazione kml
        /// </summary>
        /// <param name="filename"></param>
        public override void export2Kml(string filename)
        {
            XmlTextWriter wr = new XmlTextWriter(filename, Encoding.UTF8);
            if (wr == null) return;
            wr.Close();
        }
        /// <summary>
        /// permetti di scegliere un file alternativo ai files standard
        /// per esempio da estrazione DXF
        /// </summary>
        /// <returns></returns>
        public override string importMask()
        {
            return "Acquedotto Evnovo|*.csi";
        }
        public override void importStandardFiles(string path)
        {
            // Each file is optional and is looked for in path. A load that returns false stops the
            // import at that point.
            territorio = (csiTerritorio)getTerritorio();
            string fn = path + @"\territorio.txt";
            if (System.IO.File.Exists(fn))
                if (territorio != null) if (!territorio.loadExternalData(fn)) return;
            fn = path + @"\acquedotto.txt";
            // rete_irrigua is used as cached; when it is null, the network file is skipped.
            if (System.IO.File.Exists(fn))
                if (rete_irrigua != null) if (!rete_irrigua.loadExternalData(fn)) return;
            fn = path + @"\tipologie.xml";
            if (System.IO.File.Exists(fn))
                if (!getObject(208).loadExternalData(fn)) return;
            // Points, pozzetti, pipes and profiles are cleared only after the terrain, network and
            // tipologie files have loaded, so a failure in those leaves the existing elements in
            // place. A later failure leaves the cleared types partly filled.
            clearData(523);
            clearData(658);
            clearData(295);
            clearData(5026);
            fn = path + @"\punti.txt";
            if (System.IO.File.Exists(fn))
                if (!getObject(523).loadExternalData(fn)) return;
            fn = path + @"\condotte.txt";
            if (System.IO.File.Exists(fn))
                if (!getObject(295).loadExternalData(fn)) return;
            fn = path + @"\pozzetti.txt";
            if (System.IO.File.Exists(fn))
                if (!getObject(658).loadExternalData(fn)) return;
            fn = path + @"\profili.txt";
            if (System.IO.File.Exists(fn))
                if (!getObject(5026).loadExternalData(fn)) return;
        }
        /// <summary>
        /// importazione LandXml
        /// </summary>
        /// <param name="filename"></param>
        public override bool importFromLandXML(string filename)
        {
            // Needs the type-298 import settings object; without it, nothing is read and false is
            // returned.
            csiImportLandXML import = (csiImportLandXML)getObject(298, 1);
            if (import == null) return false;
            LandXML lxml = new LandXML();
            lxml.read(filename, import.punti, false, false);
            // Each LandXML point becomes a csiPuntoTopografico with its name and x, y, z; true is
            // returned once reading completes.
            foreach (LandXML.CgPoint p in lxml.points)
                csiPuntoTopografico.add(this, p.name, new point3D(p.x, p.y, p.z));
            return true;
        }
        public override void registerObjects()
        {
            // Base types are registered first, then this component's own types, each with a
            // library category and a default element name where one is given.
            base.registerObjects();
            registerObject(new csiReteIrrigua(this));
            registerObject(new csiPozzettoIrriguo(this));
            registerObject(new csiApparecchiatura(this), "Materiali.apparecchiature.sfiati", @"SF-DN50");
            registerObject(new csiPezzoSpeciale(this), "Materiali.tubazioni.pezzispeciali", @"PezzoSpeciale.default");
            registerObject(new csiBloccoAncoraggio(this), "Manufatti.blocchiancoraggio", @"BloccoAncoraggio.default");
            registerObject(new csiPompa(this), "Materiali.apparecchiature.pompe", @"Pompa.Default");
            registerObject(new csiVascaAccumulo(this), "Manufatti.Vasche", @"Vasca");
            registerObject(new csiVerticeCondotta(this), "Territorio.punti", @"VerticeInterno.default");
            registerObject(new csiIdranteAntincendioEsterno(this), "Materiali.idranti.esterni", @"Idrante sprasuolo-DN50-2x45");

            // wizard data
            if (wizardData != null)
                wizardData = null;
            // wizardData is cleared before the subcomponents register, so the csiWizardDataAcqNet
            // below is created afresh. Each subcomponent is bound to this component before it
            // registers its own types.
            foreach (ISubComponent s in subComponents)
            {
                if (s != null)
                {
                    s.setComponent(this);
                    s.registerObjects();
                }
            }
            // The data set is created after every registration, including those of the
            // subcomponents.
            createDataSet();
            if (wizardData == null)
                wizardData = new csiWizardDataAcqNet(this);
            // warnings starts as a new empty list, which makeNet appends to.
            warnings = new List<csiObjectMsgLink>();
        }
        // ritorna la classe specifica del componente cercando il metodo generico getObject
        public override csiObject getObject(int ot_type, int index, bool bInit)
        {
            csiObject ret = null;
            // Factory for this component's own type codes; other codes go to the base. Every
            // non-null result has its data row created before it is returned.
            switch (ot_type)
            {
                case 5033: ret = new csiReteIrrigua(this, index); break;
                case 658: ret = new csiPozzettoIrriguo(this, index); break;
                case 151: ret = new csiApparecchiatura(this, index, bInit); break;
                case 152: ret = new csiBloccoAncoraggio(this, index, bInit); break;
                case 153: ret = new csiPezzoSpeciale(this, index, bInit); break;
                case 148: ret = new csiPompa(this, index, bInit); break;
                case 575: ret = new csiVascaAccumulo(this, index, bInit); break;
                case 155: ret = new csiVerticeCondotta(this, index); break;

                default: ret = base.getObject( ot_type, index, bInit); break;
            }
            if (ret != null)
                ret.createDataRow();
            return ret;
        }
        public bool checkProgetto()
        {
            // recupero dati e verifica preliminale
            territorio = (csiTerritorio)getTerritorio();
            // Reloads territorio, rete_irrigua and progetto on every call and recomputes Hmax,
            // then returns true.
            rete_irrigua = (csiReteIrrigua)getObject(5033, 1);
            progetto = (csiProgettoReteIrrigua)getObject(3333, 1);
            calcHmax();
            return true;
        }
        // recupera condotte in funzione della selezione attiva
        public csiObject[] getCondotteRete()
        {
            csiObject[] objs = null;
            // The selection text comes from 'ProgettoReteAcquedotto.Selezione'. 'Tutta la rete'
            // returns all pipes, 'Esplora dati' resolves the Link of each type-210 'Condotta' row
            // (an entry can be null when its link does not resolve), and 'profilo <name>' looks up
            // the profile by Nome using the text after the eight-character prefix, so 'profilo P1'
            // gives 'P1'. Any other text returns null.
            string f = csiParser.resolve(this, "ProgettoReteAcquedotto.Selezione");
            if (f.Equals("Tutta la rete")) objs = getObjects(295);
            else if (f.Equals("Esplora dati"))
            {
                csiObject[] oj = getObjects(210, "TipoElemento", "Condotta");
                if (oj != null && oj.Length != 0)
                {
                    objs = new csiObject[oj.Length];
                    for (int i = 1; i <= oj.Length; i++)
                        objs[i - 1] = csiObjectLink.getCsiObject(this, oj[i - 1].Link);
                }
            }
            else if (f.StartsWith("profilo "))
            {
                // recupero la lista di oggetti del profilo specificato
                csiProfilo p = (csiProfilo)getObject(5026, "Nome", f.Substring(8));
                if (p != null)
                {
                    objs = new csiObject[p.Elementi.Length];
                    // Profile elements are fetched by their own type and ID, keeping the profile's
                    // order.
                    for (int i = 1; i <= p.Elementi.Length; i++)
                        objs[i - 1] = getObject(p.Elementi[i - 1].ot_type, "ID", p.Elementi[i - 1].objID.ToString());
                }
            }
            return objs;
        }
        // HMAX da usare nelle altre funzioni
        public void calcHmax()
        {
            // Hmax restarts at 0 and becomes the largest H among type-143 pozzetti with Funzione
            // 'presa'; with none, it stays 0. progetto must already be set by checkProgetto.
            progetto.Hmax = 0;
            // recupero prese 
            csiObject[] objs = getObjects(143);
            if (objs == null) return;
            foreach (csiObject o in objs)
            {
                csiPozzettoIrriguo p = (csiPozzettoIrriguo)o;
                if (p.Funzione.Equals("presa") && p.H > progetto.Hmax) progetto.Hmax = p.H;
            }
        }
        // utility 
        //
        // if iCriterio==1 inserisce i pozzetti ogni passo
        // if iCriterio==2 inserisce i pozzetti nei vertici esterni della condotta
        // if iCriterio==3 inserisce i pozzetti nei vertici esterni della condotta solo se ci sono due o più condotte sovrapposte
        // if iCriterio==4 inserisce i pozzetti nei vertici interni della condotta
        private int addPozzettiInProfiloPerProgressiva(csiProfilo profilo, double passo, double Lmin, string tipologia)
        {
            // criterio 1
            double ln = ((csiProduct)profilo).getLunghezza(0); int pozz = 0;
            // Places 'ispezione' pozzetti of the given tipologia every passo along the whole
            // profile, each named 'p' plus the progressive within the element found there. numpos
            // = Convert.ToInt32(ln / passo) + 1, which rounds half to even: ln = 95 and passo = 20
            // give 4.75 → 5, so numpos = 6.
            if (ln > 0 && passo > 0)
            {
                double Lp = 0;
                int numpos = System.Convert.ToInt32(ln / passo) + 1; // prendo ogni passo un pozzetto
                if (numpos > 1)
                {
                    for (int i = 1; i <= numpos; i++)
                    {
                        csiPozzettoIrriguo p = null;
                        double prog = 0;
                        csiObject ob = null;
                        double L = (i - 1) * passo;
                        // The final step adds a pozzetto at the profile end only when the gap from
                        // the last one placed exceeds Lmin. For ln = 95, pozzetti at 0 to 80 leave
                        // a gap of 15 > 10, so one goes at 95. For ln = 110, 5.5 rounds to 6,
                        // numpos is 7, pozzetti go at 0 to 100, and the gap of 10 is not above 10,
                        // so the end gets none.
                        if (i == numpos || L > ln)
                        {
                            // punto finale ma solo se lo spazio dal precedente supera Lmin
                            if (ln - Lp > Lmin)
                            {
                                ob = profilo.getElemByProg(ln, out prog);
                                if (ob != null)
                                {
                                    point3D p1 = csiRappresentazioneMultiLinea.getPointByProg((csiProduct)ob, prog, false);
                                    p = csiPozzettoIrriguo.add(this, p1, ob.getLink(), "p" + prog.ToString("0"));
                                    p.Funzione = "ispezione"; p.Tipologia = tipologia;
                                    pozz++;
                                }
                            }
                            // The loop ends after the final step whether or not an end pozzetto
                            // was added.
                            break;
                        }
                        ob = profilo.getElemByProg(L, out prog);
                        if (ob != null)
                        {
                            point3D p1 = csiRappresentazioneMultiLinea.getPointByProg((csiProduct)ob, prog, false);
                            p = csiPozzettoIrriguo.add(this, p1, ob.getLink(), "p" + prog.ToString("0"));
                            p.Funzione = "ispezione"; p.Tipologia = tipologia;
                            pozz++;
                            // Lp records only positions where a pozzetto was placed, so a step
                            // with no element at that progressive does not shorten the end gap.
                            Lp = L;
                        }
                    }
                }
            }
            return pozz;
        }
        /// <summary>
        /// Adds 'ispezione' pozzetti of the given tipologia to one pipe according to criterio (1 by
        /// spacing, 2 at both ends and interior vertices, 3 at both ends, 4 at interior vertices)
        /// and returns how many were created. elements is the set searched for other pipes meeting
        /// at an end.
        /// </summary>
        private int addPozzettiInCondotta(csiObject[] elements, csiProduct elem, int criterio, double passo, int pos, double Lmin, double progIni, string tipologia)
        {
            // - inserimento pozzetti ----------
            double dprec = 1; int pozz = 0;
            string[] elems = null;
            point3D p = null; csiPozzettoIrriguo pz = null;
            double ln = elem.getLunghezza(0);
            int cnt = csiRappresentazioneMultiLinea.getNumVertex(elem);
            //
            if (criterio == 1 && passo > 0)
            {
                // Spacing rounds the same way as the profile variant but has no end rule: ln = 50
                // and passo = 20 give 2.5 → 2, numpos 3, and pozzetti at 0, 20 and 40, none at 50.
                int numpos = System.Convert.ToInt32(ln / passo) + 1; // prendo ogni passo un pozzetti
                if (numpos > 1)
                {
                    for (int i = 1; i <= numpos; i++)
                    {
                        // per tutti i tratti  la prima e l'ultima volta
                        double L = (i - 1) * passo;
                        if (L > ln) continue;
                        point3D p1 = csiRappresentazioneMultiLinea.getPointByProg(elem, L, false);
                        pz = csiPozzettoIrriguo.add(this, p1, elem.getLink(), "p" + L.ToString("0"));
                        if (pz != null)
                        {
                            pz.Funzione = "ispezione"; pz.Tipologia = tipologia;
                            pozz++;
                        }
                    }
                }
            }
            if (criterio == 2 || criterio == 3)
            {
                // At the start vertex, other pipes from elements meeting within dprec decide the
                // case. With none, the pozzetto is linked to '<link>.I'. With some, one is added
                // only if no type-143 element lies within 1, and findElements then sets its links
                // from the surrounding pipes.
                p = csiRappresentazioneMultiLinea.getVertex(elem, 1);
                // estremo iniziale
                elems = csiRappresentazioneMultiLinea.getConvergentElements(elements, p, dprec, elem.Nome);
                // solo quelle con piu' elementi il pozzetto deve essere di erogazione
                if (elems.Length == 0)
                {
                    // per il secondo criterio
                    pz = csiPozzettoIrriguo.add(this, new point3D(p.x, p.y, p.z), elem.getLink() + ".I", "");
                    if (pz != null)
                    {
                        pz.Funzione = "ispezione"; pz.Tipologia = tipologia;
                        pozz++;
                    }
                }
                else
                {
                    // se non esiste già un pozzetto lo inserisce
                    csiObject ob = getNearestElemento(143, p, 1);
                    if (ob == null)
                    {
                        pz = csiPozzettoIrriguo.add(this, new point3D(p.x, p.y, p.z), "", "");
                        if (pz != null)
                        {
                            pz.findElements();
                            pz.Funzione = "ispezione"; pz.Tipologia = tipologia;
                            pozz++;
                        }
                    }
                }
            }
            if (criterio == 2 || criterio == 3)
            {
                // The end vertex repeats the same test, using '.E' for the unshared case.
                p = csiRappresentazioneMultiLinea.getVertex(elem, cnt);
                // solo quelle con piu' elementi il pozzetto deve essere di erogazione
                elems = csiRappresentazioneMultiLinea.getConvergentElements(elements, p, dprec, elem.Nome);
                // estremo finale
                if (elems.Length == 0)
                {
                    // per il secondo criterio
                    pz = csiPozzettoIrriguo.add(this, new point3D(p.x, p.y, p.z), elem.getLink() + ".E", "");
                    if (pz != null)
                    {
                        pz.Funzione = "ispezione"; pz.Tipologia = tipologia;
                        pozz++;
                    }
                }
                else
                {
                    // se non esiste già un pozzetto lo inserisce
                    csiObject ob = getNearestElemento(143, p, 1);
                    if (ob == null)
                    {
                        pz = csiPozzettoIrriguo.add(this, new point3D(p.x, p.y, p.z), "", "");
                        if (pz != null)
                        {
                            pz.findElements();
                            pz.Funzione = "ispezione"; pz.Tipologia = tipologia;
                            pozz++;
                        }
                    }
                }
            }
            if (criterio == 2 || criterio == 4)
            {
                // Interior vertices 2 to cnt - 1 get pozzetti linked to the pipe and named 'v<i>',
                // so a five-vertex pipe gets v2, v3 and v4.
                for (int i = 2; i < cnt; i++)
                {
                    p = csiRappresentazioneMultiLinea.getVertex(elem, i);
                    // TRUCCHETTO GESTIONE DEI LINKS
                    pz = csiPozzettoIrriguo.add(this, new point3D(p.x, p.y, p.z), elem.getLink(), "v" + i);
                    //
                    if (pz != null)
                    {
                        pz.Funzione = "ispezione"; pz.Tipologia = tipologia;
                        pozz++;
                    }
                }
            }
            return pozz;
        }
        public void posizionamentoSfiati(bool bEsploraDati)
        {
        }
        public void posizionamentoScarichi(bool bEsploraDati)
        {
        }
        public void posizionamentoBlocchiAncoraggio(bool bEsploraDati)
        {
            // With no pipes the method returns before checkProgetto and before clearing messages.
            csiObject[] objs = getObjects(295);
            if (objs == null) return;
            checkProgetto();
            clearMessages();
            foreach (csiObject o in objs)
            {
                csiCondottaIrrigua c = (csiCondottaIrrigua)o;
                // se disabilitata non considerare
                if (c.Disabilitato) continue;
                int num = csiRappresentazioneMultiLinea.getNumVertex(c);
                // Enabled pipes with more than two vertices are tested at each interior vertex, 2
                // to num - 1; the outcome is reported only through the messages that
                // checkBloccoInterno adds.
                if (num > 2)
                {
                    for (int i = 2; i <= (num - 1); i++)
                        checkBloccoInterno(c, i);
                }
            }
        }



        // funzione che permette di posizionare i pozzetti nel caso della rete acquedotto
        // restituisce il numero di operazioni che verranno effettuate
        public List<csiObjectMsgLink> posizionamento_pozzetti(int mode)
        {
            // in questo caso registro delle azioni da fare.
            int ty = 0;
            // ty accumulates the number of pozzetti created across all pipes or the profile.
            clearMessages();
            // variabili di calcolo
            if (!checkProgetto())
            {
                addError("Impossibile inizializzare il progetto");
                return messages;
            }
            //
            int iCriterio = 0;
            // The PosizionePozzetti text picks the criterion: containing 'Progressiva' gives 1,
            // exactly 'Tutti i vertici' gives 2, containing 'estremità' gives 3, and containing
            // 'interni' gives 4. Anything else leaves 0, for which addPozzettiInCondotta adds
            // nothing.
            if (progetto.PosizionePozzetti.Contains("Progressiva")) iCriterio = 1;
            else if (progetto.PosizionePozzetti.Equals("Tutti i vertici")) iCriterio = 2;
            else if (progetto.PosizionePozzetti.Contains("estremità")) iCriterio = 3;
            else if (progetto.PosizionePozzetti.Contains("interni")) iCriterio = 4;
            //
            int selezione = 0;
            // A Selezione containing 'Tutta la rete' uses the pipes from getCondotteRete, one
            // containing 'Esplora dati' is refused with a message, and any other text is taken as
            // the Descrizione of a profile.
            if (progetto.Selezione.Contains("Tutta la rete")) selezione = 1;
            else if (progetto.Selezione.Contains("Esplora dati")) selezione = 2;
            else selezione = 3; // per profilo, ma passare il nome del profilo
            if (selezione == 1)
            {
                // ciclo su tutta la rete
                csiObject[] oe = getCondotteRete();
                if (oe == null || oe.Length == 0)
                { addError("Non sono presenti condotte"); return messages; }
                foreach (csiObject o in oe)
                {
                    csiCondottaIrrigua c = (csiCondottaIrrigua)o;
                    // se disabilitata non considerare
                    if (c.Disabilitato) continue;
                    // Disabled pipes are skipped, and the full list serves as neighbours for the
                    // end tests.
                    ty += addPozzettiInCondotta(oe, c, iCriterio, progetto.PassoPozzetti, 0, 10, 0, progetto.TipologiaPozzetto);
                }
            }
            else if (selezione == 2)
            {
                addMessage("Funzionalità 'esplora rete' non supportata");
                return messages;
            }
            else if (selezione == 3)
            {
                // selezione del profilo
                csiProfilo p = (csiProfilo)getObject(5026, "Descrizione", progetto.Selezione);
                if (p != null)
                {
                    csiObject[] es = p.getObjects();
                    if (es == null || es.Length == 0)
                    { addError("Non sono presenti condotte nel profilo"); return messages; }
                    // Only the exact text 'Progressiva' uses the profile-wide spacing with Lmin
                    // 10. Other texts, even those that give criterion 1, go pipe by pipe with the
                    // profile's elements as neighbours.
                    if (progetto.PosizionePozzetti.Equals("Progressiva"))
                        ty += addPozzettiInProfiloPerProgressiva(p, progetto.PassoPozzetti, 10, progetto.TipologiaPozzetto);
                    else
                    {
                        // posso posizionare i pozzetti solo se ho le condotte
                        if (es != null && es.Length != 0)
                        {
                            // ciclo su tutto il profilo
                            foreach (csiObject o in es)
                            {
                                csiCondottaIrrigua c = (csiCondottaIrrigua)o;
                                // se disabilitata non considerare
                                if (c.Disabilitato) continue;
                                ty += addPozzettiInCondotta(es, c, iCriterio, progetto.PassoPozzetti, 0, 10, 0, progetto.TipologiaPozzetto);
                            }
                        }
                        else
                        { addError("Non sono presenti condotte nel profilo"); return messages; }
                    }
                }
                else
                    addError("Il profilo è inesistente");
            }
            // The count message appears only when at least one pozzetto was placed.
            if (ty > 0) addMessage("Inseriti " + ty + " pozzetti");
            return messages;
        }
        public bool checkBloccoInterno(csiCondottaIrrigua c, int vertice)
        {
            // vertice va trattato come vertice interno
            double r = Math.Abs(csiRappresentazioneMultiLinea.getRotZVertex(c, vertice, 3));
            // The deflection at the vertex is taken as a magnitude in degrees and converted to
            // radians below; up to DevAngolareMin, no block is considered.
            if (r <= progetto.DevAngolareMin) return false;
            // calcolo della spinta e peso
            double myi = r * Math.PI / 180; // angolo in rad;
            // The pipe diameter is divided by 1000 here and multiplied back to its original value
            // for the thrust call.
            double dint = c.diametro / 1000; // diametro dalla tipologia
            // recupero quota del vertice reale
            point3D pmin = c.getVertex(vertice);
            // hterr is the terrain elevation minus the vertex z, and the design head is Hmax minus
            // hterr: Hmax 50 and hterr 1.5 give 48.5, which kPc 1.5 turns into p = 72.75.
            double hterr = territorio.getZ(pmin.x, pmin.y, uSdM.m, false) - pmin.z;
            double qi = pmin.z;
            // h max dall'acquedotto
            double hmax = progetto.Hmax - hterr;
            // calcolo della spinta  solo per curve con alfa < 45° 50.2 
            double p = hmax * progetto.kPc;
            double R = BloccoAncoraggio.calcSpintaCurvaPlanimetrica(dint * 1000, p, myi);
            // A thrust at or below Rmin ends the test with a message and false.
            if (R <= progetto.Rmin)
            {
                addMessage("Vertice condotta: " + c.Nome + "." + vertice + " Rmin=" + progetto.Rmin.ToString("0.##") );
                return false;
            }
            // formula di sant bekker Vw=Eta*S/8
            double Ws = progetto.etaSc * R / progetto.f; // m3  frenatura
            // The volume Ws = etaSc * R / f goes into getLunghezzaBloccoRettangolare together with
            // the vertex z. A length above twice the diameter in metres returns true; the outcome
            // is reported through the message and the return value.
            double L = BloccoAncoraggio.getLunghezzaBloccoRettangolare(Ws, qi);
            if (L > 2 * dint)
            {
                addMessage("Vertice condotta: " + c.Nome + "." + vertice + " Wmin=" + Ws.ToString("0.##") +  " blocco INSERITO" );
                return true;
            }
            else
                addMessage("Vertice condotta: " + c.Nome + "." + vertice + " Wmin=" + Ws.ToString("0.##"));
            return false;
        }
        public csiBloccoAncoraggio checkBloccoEsterno(csiCondottaIrrigua[] list)
        {
            return null;
        }
        public void definisciProfili()
        {
        }
        public void aggiornaErogazionePozzetti(bool bEsploraDati)
        {
            // Reloads project data, then sets the Q of each type-143 'erogazione' pozzetto from
            // its own calcQ().
            checkProgetto();
            csiObject[] objs = getObjects(143, "Funzione", "erogazione");
            if (objs != null)
            {
                foreach (csiObject o in objs)
                    o.setVar("Q", ((csiPozzettoIrriguo)o).calcQ());
            }
        }
        public void calcolaErogazionePozzetti(bool bEsploraDati)
        {
        }
        /// <summary>
        /// salva la simulazione attuale come Inp di Epanet
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public bool SaveAsEpanetInp(string filename)
        {
            // Builds a fresh EPANET model, reloading the cached fields, and writes its .inp lines.
            // An exception from getAsInpFile leaves lin null, so no file is written, and the
            // method returns true in both cases.
            EPANET e = makeModelEPANET();
            string[] lin = null;
            try
            {
                lin = e.getAsInpFile();
            }
            catch (Exception)
            {
            }
            if (lin != null)
                System.IO.File.WriteAllLines(filename, lin);
            return true;
        }
        /// <summary>
        /// esimporta la rete acquedotto da epanet
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public bool ImportFromEpanetInp(string filename)
        {
            // The local epanet hides the field of the same name, so an import does not replace the
            // model that simulate uses. Any exception during parsing or filling returns false,
            // possibly after fill has already cleared and partly rebuilt the model.
            string[] lines = System.IO.File.ReadAllLines(filename);
            if (lines != null)
            {
                EPANET epanet = new EPANET();
                try
                {
                    epanet.import(lines);
                    fill(epanet);
                }
                catch (Exception)
                {
                    return false;
                }
                return true;
            }
            return false;
        }
        private void fill(EPANET epanet)
        {
            // The EPANET bounding box, scaled by 100, becomes the terrain outline through the
            // corners (x0,y0), (x1,y0), (x1,y1) and (x0,y1) taken from bb[0] and bb[1].
            point2D[] bb = epanet.getBoundingBox();
            if (bb != null)
            {
                territorio = (csiTerritorio)getTerritorio();
                if (territorio != null)
                {
                    List<point3D> pts = new List<point3D>();
                    pts.Add(new point3D(bb[0].x * 100, bb[0].y * 100));
                    pts.Add(new point3D(bb[1].x * 100, bb[0].y * 100));
                    pts.Add(new point3D(bb[1].x * 100, bb[1].y * 100));
                    pts.Add(new point3D(bb[0].x * 100, bb[1].y * 100));
                    territorio.saveCoords(0, pts.ToArray());
                }
            }
            // fill object from epanet
            // 0. rete (skip)
            csiAcquedotto acq = getAcquedotto();
            calcOptions = (csiCalcoloReteAcquedotto)getObject(3132, 1);
            // 1. rete (skip)
            clearData(148);
            // Types 148, 147, 295, 658, 575, 1111 to 1113 and 905 are cleared before anything is
            // imported, so the import replaces the existing content instead of merging into it.
            clearData(147);
            clearData(295);
            clearData(658);
            // 1a. pozzetti e storages
            clearData(575);
            // 2. tipologie
            clearData(1111);
            clearData(1112);
            clearData(1113);
            // 3. pattern (skip)
            clearData(905);
            // 4. controlli (skip)
            // 5. curve (skip)
            foreach (EPANET.Pipe p in epanet.pipes)
            {
                // passaggio dei coordinati
                point3D[] pts = epanet.getLinkPolyline(p.Node1, p.Node2);
                // Each pipe with a polyline gets its own new tipologia named 'EPA-DN<diameter>_'
                // plus a suffix from getNextName, with the diameter divided by 10 (150 becomes
                // 15). The pipe itself is named by its EPANET ID, and its points are scaled by
                // 100.
                if (pts != null)
                {
                    double diam = p.Diameter;
                    double k = p.Roughness;

                    // tipologia
                    string n = getNextName(208, "EPA-DN" + diam.ToString() + "_");
                    checkCategoriaTipologia("Materiali.tubazioni", "Kgs;kms;kcb;kck;kcw;khz", 
                        1, "Circolare");
                    csiTipologia tip = csiTipologia.add(this, n, "Import da EPANET",
                        "Condotta", "Materiali.tubazioni", "Circolare", 0, 0, diam / 10, 0);
                    // importo le opzioni di linea comuni (skip)
                    // tubazione
                    csiCondottaIrrigua cd = csiCondottaIrrigua.add(this, p.ID, point3D.toScale(pts, 100));
                }
            }
            // gestione curve
            csiRPCurva.fill(this, epanet.curves);
            // gestione controlli
            foreach(EPANET.Control c in epanet.controls)
            {
                // Simple controls and rule-based rules are both stored as csiRPControllo and told
                // apart by the first text argument.
                csiRPControllo.add(this, "Simple", c.Description);
            }
            foreach (EPANET.Rule c in epanet.rules)
            {
                csiRPControllo.add(this, "Rule-Based", c.Description);
            }
            
            
            // pompe
            foreach (EPANET.Pump p in epanet.pumps)
            {
                // aggancio a coordinate
                point3D[] pts = epanet.getLinkPolyline(p.Node1, p.Node2);
                // Each pump becomes a pipe along its link plus a csiPompa attached to that pipe at
                // LinkPos '2'. Links with fewer than three points go through expandVertex first.
                if (pts != null)
                {
                    csiCondottaIrrigua con = csiCondottaIrrigua.add(this, p.ID, point3D.toScale(pts, 100));
                    if (pts.Length < 3)
                        csiRappresentazioneMultiLinea.expandVertex(con);
                    // tipologia
                    csiPompa.add(this, p.ID, con.getLink(), "2");
                }
            }
            // valvole
            foreach (EPANET.Valve p in epanet.valves)
            {
                // aggancio a coordinate
                point3D[] pts = epanet.getLinkPolyline(p.Node1, p.Node2);
                if (pts != null)
                {
                    // Valves become pipes only; no valve object is created for them.
                    csiCondottaIrrigua con = csiCondottaIrrigua.add(this, p.ID, point3D.toScale(pts, 100));
                    // tipologia
                    if (pts.Length < 3)
                        csiRappresentazioneMultiLinea.expandVertex(con);
                }
            }
            // 10. COORDINATE
            foreach (EPANET.Junction n in epanet.junctions)
            {
                // - pozzetto --------
                // se base demand = 0
                csiPozzettoIrriguo poz = null;
                // Each junction adds a topographic point with its elevation and a pozzetto at x
                // and y scaled by 100. The pozzetto is 'erogazione' carrying BaseDemand when that
                // is non-zero, and 'ispezione' otherwise; findElements then sets its links from
                // the pipes already created.
                csiPuntoTopografico.add(this, "", new point3D(n.x, n.y, n.Elevation));
                if (n.BaseDemand != 0)
                    poz = csiPozzettoIrriguo.add(this, n.ID, n.x * 100, n.y * 100, 0, "erogazione", 0, n.BaseDemand);
                else
                    poz = csiPozzettoIrriguo.add(this, n.ID, n.x * 100, n.y * 100, 0, "ispezione", 0, 0);
                // aggancio delle estremità delle condotte
                poz.findElements();
            }
            // gestire pressure, demand e text (skip)
            // 11. coordinate di sorgenti di alimentazione
            foreach (EPANET.Reservoir p in epanet.reservoirs)
            {
                // - pozzetto --------
                csiPozzettoIrriguo.add(this, p.ID, p.x * 100, p.y * 100, 0, "presa", p.Head, 0);
            }
            //12. tanks
            foreach (EPANET.Tank p in epanet.tanks)
            {
                // - pozzetto --------
                csiPuntoTopografico.add(this, "", new point3D(p.x, p.y, p.Elevation));
                // Reservoirs become 'presa' pozzetti carrying their Head, and tanks become
                // csiVascaAccumulo objects plus a topographic point at their elevation; neither
                // kind is linked through findElements here.
                csiVascaAccumulo.add(this, p.ID, p.x * 100, p.y * 100, 0);
            }
        }
        // private  functions
        private EPANET makeModelEPANET()
        {
            // recupero modello da calcolare
            territorio = (csiTerritorio)getTerritorio();
            // Reloads the terrain, the calculation options and the pipe and pozzetto lists,
            // replaces the epanet field with a new model titled after the active file, and fills
            // it. The object returned is the field itself, which simulate relies on.
            calcOptions = (csiCalcoloReteAcquedotto)getObject(3132, 1);
            condotte = getObjects(295);
            pozzetti = getObjects(658);
            epanet = new EPANET();
            epanet.title = "EXPORT FROM EVNOVO ACQUEDOTTI: " + getActiveFileName(0);
            makeModelPipesEPANET();
            return epanet;
        }
        private csiObject findEpanetObject(point3D pt, double prec)
        {
            // Looks first for a type-143 pozzetto within 0.1 of the point, then for a type-575
            // tank; the result is null when neither is found.
            csiObject obj = csiPozzetto.find(this, 143, pt, 0.1);
            if (obj == null)
                obj = csiVascaAccumulo.find(this, 575, pt, 0.1);
            return obj;
        }
        private void makeModelPipesEPANET()
        {
            // ction numbers the pipes from 1 and is used to name generated nodes '<n>i' and
            // '<n>e'.
            int ction = 0;
            string scab = "";
            bool bKo = false;
            // The roughness parameter name follows the Formula text: 'Hazen' gives Khz, 'Gauckler'
            // gives Kms, and 'Darcy' gives Kcw.
            if (calcOptions.Formula.Contains("Hazen")) scab = "Khz";
            else if (calcOptions.Formula.Contains("Gauckler")) scab = "Kms";
            else if (calcOptions.Formula.Contains("Darcy")) scab = "Kcw";
            // create model EPANET
            if (condotte != null)
            {
                // creo la rete in epanet da quella stabilita in Ediprog|Acquedotti
                foreach (csiObject or in condotte)
                {
                    ction++;
                    double precision = 0.1;
                    csiObject obj = null;
                    //
                    csiCondottaIrrigua con = (csiCondottaIrrigua)or;
                    con.coords = con.loadCoords(0);
                    string name = "";
                    double elev = 0;
                    double height = con.getTipologia().Forma2D.getAltezza(uSdM_L.m);
                    // A tipologia with zero height only produces a warning. A zero roughness
                    // coefficient adds an error and breaks out of the loop, so the remaining pipes
                    // are not exported.
                    if (height == 0) addWarning("Il progetto della condotta: " + con.Nome + " ha altezza nulla");
                    double scabref = con.getTipologia().getParameter(scab);
                    if (scabref == 0) { addError("coefficiente di scabrezza non corretto nella condotta: " + con.Nome); bKo = true; break; }
                    // --- vertice iniziale -----
                    // CONSIGLIO: usare ID del punto per Node1 e Node2
                    point3D pt0 = csiRappresentazioneMultiLinea.getFirstVertex(con);
                    if (pt0 == null) { bKo = true; continue; }
                    // quota del p.iniziale
                    double z1 = territorio.getZ(pt0.x, pt0.y, uSdM.m, false);
                    // Node elevation is the terrain z minus the vertex z, the section height and
                    // 0.1: terrain 100, vertex z 1.2 and height 0.3 give 98.4.
                    double z1up = z1 - pt0.z - height - precision;
                    double z1cam = z1 - z1up;
                    double Qc1 = 0;
                    string h1 = "";
                    name = "";
                    // punto iniziale
                    string node1 = epanet.findJunction(pt0.x, pt0.y, 0.1);
                    if (node1.Equals(""))
                    {
                        // Otherwise a pozzetto or tank at the point decides the node. 'erogazione'
                        // becomes a junction with its Q as demand, 'presa' a reservoir at its H,
                        // other pozzetti zero-demand junctions, and a tank gets fixed levels 5, 5
                        // and 0. The node takes the object's Nome, and the object's link name is
                        // passed along so results can be mapped back.
                        obj = findEpanetObject(pt0, 0.1);
                        if (obj != null)
                        {
                            node1 = obj.getVarS("Nome");
                            name = obj.getLinkName();
                            if (obj.csiType() == 143)
                            {
                                // deve trovare la base demand
                                if (obj.getVarS("Funzione").Equals("erogazione"))
                                {
                                    Qc1 = obj.getVarD("Q");
                                    epanet.addJunction(node1, z1up, Qc1, h1, name);
                                }
                                else
                                if (obj.getVarS("Funzione").Equals("presa"))
                                {
                                    double elevation = obj.getVarD("H");
                                    epanet.addReservoir(node1, elevation, h1, name);
                                }
                                else
                                    epanet.addJunction(node1, z1up, 0, "", name);
                            } else
                            if (obj.csiType() == 575)
                            {
                                double x = 0, y = 0, minlevel = 5, maxlevel = 5, initlevel = 0;
                                epanet.addTank(node1, z1up, x, y, minlevel, maxlevel, initlevel, "", name);
                            }
                        }
                        else
                        {
                            // With no object at the point, a zero-demand junction named after the
                            // pipe counter is created, for example '7i' for the seventh pipe.
                            node1 = ction.ToString() + "i";
                            name = con.getLinkName();
                            epanet.addJunction(node1, z1up, 0, "", name);
                        }
                        epanet.addCoord(node1, pt0.x, pt0.y);
                    }
                    // --- vertice finale -----
                    // quota del p. finale
                    double z2 = territorio.getZ(con.coords[0].x, con.coords[0].y, uSdM.m, false) - con.coords[0].z;
                    double z2up = z2 - height;
                    double z2cam = precision;
                    // - pozzetto finale -----
                    double Qc2 = 0;
                    string h2 = "";
                    name = "";
                    point3D pt1 = csiRappresentazioneMultiLinea.getLastVertex(con);
                    if (pt1 == null) { bKo = true; continue; }
                    double z221 = territorio.getZ(pt1.x, pt1.y, uSdM.m, false);
                    double camicia2 = height + precision;
                    double z22up = z221 - pt1.z - height - precision;
                    double z22cam = z221 - z22up;

                    // The end node follows the same rules, using elevation z22up and the 'e'
                    // suffix.
                    string node2 = epanet.findJunction(pt1.x, pt1.y, 0.1);
                    if (node2.Equals(""))
                    {
                        obj = findEpanetObject(pt1, 0.1);
                        if (obj != null)
                        {
                            node2 = obj.getVarS("Nome");
                            name = obj.getLinkName();
                            if (obj.csiType() == 143)
                            {
                                // deve trovare la base demand
                                if (obj.getVarS("Funzione").Equals("erogazione"))
                                {
                                    Qc2 = obj.getVarD("Q");
                                    epanet.addJunction(node2, z22up, Qc2, h2, name);
                                }
                                else
                                    if (obj.getVarS("Funzione").Equals("presa"))
                                {
                                    double elevation = obj.getVarD("H");
                                    epanet.addReservoir(node2, elevation, h2, name);
                                }
                                else
                                    epanet.addJunction(node2, z22up, 0, "", name);
                            }
                            else if (obj.csiType() == 575)
                            {
                                double x = 0, y = 0, minlevel = 5, maxlevel = 5, initlevel = 0;
                                epanet.addTank(node2, z22up, x, y, minlevel, maxlevel, initlevel, "", name);
                            }
                        }
                        else
                        {
                            node2 = ction.ToString() + "e";
                            name = con.getLinkName();
                            epanet.addJunction(node2, z22up, Qc2, h2, name);
                        }
                        epanet.addCoord(node2, pt1.x, pt1.y);
                    }
                    // - parametri tubazione ---
                    // possibile serbatoio/pompa
                    double scal = 1; // da tipologia
                    string stato = "Open";
                    // accoppiamento alle pompe e alle valvole per questioni di pendenza
                    csiObject[] og = getObjects(148, "Link", con.getLink());
                    // A pipe carrying pumps is exported as a pump using the first pump's curve,
                    // stored under its tipologia name. With no tipologia or an empty curve,
                    // nothing is added for this link.
                    if (og != null)
                    {
                        csiPompa pm = (csiPompa)og[0];
                        csiTipologia t = pm.getTipologia();
                        if (t != null)
                        {
                            point2D[] curva = pm.getCurva();
                            if (curva.Length != 0)
                            {
                                for (int i = 1; i <= curva.Length; i++)
                                    epanet.addCurve(t.Nome, curva[i - 1].x, curva[i - 1].y);
                                epanet.addPump(con.Nome, node1, node2, 0, 0, "", con.getLinkName());
                            }
                        }
                    }
                    else
                    {
                        // Without pumps, a valve whose Funzione contains 'farfalla' becomes a TCV
                        // with setting DN/1000 and the valve's DY and K. Any other valve, or no
                        // valve at all, leaves an ordinary pipe.
                        csiObject[] valvole = getObjectsFS(151, "Link='" + con.getLink() + "' AND Funzione LIKE 'valvola%'", "");
                        if (valvole != null && valvole.Length != 0)
                        {
                            csiApparecchiatura valv = (csiApparecchiatura)valvole[0];
                            double sett = valv.getTipologia().getParameter("DN") / 1000;
                            if (valv.Funzione.Contains("farfalla"))
                                epanet.addValve(con.Nome, node1, node2, sett, "TCV", valv.DY, valv.K, con.getLinkName());
                            else
                            {
                                // EPANET gets the internal diameter, diametro minus twice
                                // spessore: 110 and 6.6 give 96.8.
                                double diamepa = (con.diametro - 2 * con.spessore);
                                epanet.addPipe(con.Nome, node1, node2, con.Lunghezza,
                                      diamepa, scabref, scal, stato, con.getLinkName());
                            }
                        }
                        else
                        {
                            // Epanent vuole il diametro interno portato dentro il rapporto precedente
                            double diamepa = (con.diametro - 2 * con.spessore);
                            epanet.addPipe(con.Nome, node1, node2, con.Lunghezza,
                                  diamepa, scabref, scal, stato, con.getLinkName());
                        }
                    }
                    // The start node name is written back into the pipe's Origine, so exporting
                    // changes the model.
                    con.Origine = node1;
                    // processa tutti i vertici
                    for (int i = 2; i <= (csiRappresentazioneMultiLinea.getNumVertex(con) - 1); i++)
                    {
                        // Interior vertices 2 to n - 1 are added as drawing vertices of the link.
                        point3D pt = con.getVertex(i);
                        if (pt == null) continue;
                        epanet.addVertex(con.Nome, pt.x, pt.y);
                    }
                }
            }
        }
        public void retrieveResultsEPANET(EPANET epanet)
        {
            // deveva l'utilizzo diretto della libreria ma non è possibile si usa il file di report
            csiSimulazione o = (csiSimulazione)getObject(183, 1);
            // Needs the type-183 simulation object. Its DataInizio plus the hours and minutes of
            // OraInizio give the start time of the simulation.
            if (o == null) return;
            DateTime dt = o.DataInizio;
            dt = dt.AddHours(ExtDateTime.getHours(o.OraInizio));
            dt = dt.AddMinutes(ExtDateTime.getMinutes(o.OraInizio));
            DateTime dtn = DateTime.Now;
            // Results go to a '.simul' text file beside the active file, which is replaced on
            // every run.
            string fr = Path.ChangeExtension(getActiveFileName(0), ".simul");
            TextWriter tw = File.CreateText(fr);
            if (tw == null) return;
            string dataora = "";
            string name;
            double val1, val2, val3, val4;
            tw.WriteLine("#Simulazione: " + epanet.title);
            tw.WriteLine("#Numero nodes: " + epanet.NnodeResults);
            tw.WriteLine("#Numero links: " + epanet.NlinkResults);
            tw.WriteLine("#Numero di periodi di simulazione: " + epanet.Nperiods);
            for (int p=1; p<= epanet.Nperiods; p++)
            {
                tw.WriteLine("#Periodo: " + p);
                // Period p starts RepStart + RepStep*(p - 1) seconds after the start: with
                // RepStart 0 and RepStep 3600, period 3 falls at 7200 s, two hours in.
                int p1 = epanet.RepStart + epanet.RepStep * (p - 1);
                dtn = dt.AddSeconds(p1);
                dataora = dtn.ToString("dd/MM/yyyy-HH:mm:ss");
                for (int i = 1; i <= epanet.NnodeResults; i++)
                {
                    name = epanet.nodeNamesResults[i-1];
                    string obv = "";
                    // Only result names that map to a non-empty object link name are written; the
                    // others are skipped.
                    if (!epanet.nodeNames.TryGetValue(name, out obv)) continue;
                    if (obv.Equals("")) continue;
                    // estrazione dei valori dal libro dei risultati di simulazione
                    val1 = epanet.nodesResultData[p - 1, i - 1, 0];
                    val2 = epanet.nodesResultData[p - 1, i - 1, 1];
                    val3 = epanet.nodesResultData[p - 1, i - 1, 2];
                    val4 = epanet.nodesResultData[p - 1, i - 1, 3];
                    // Names containing 'PozzettoAcquedotto' write the head as 'H', and other names
                    // as 'h'. Numbers use the invariant culture, so the file has '.' decimals
                    // whatever the machine locale is.
                    if (obv.Contains("PozzettoAcquedotto"))
                    {
                        tw.WriteLine(dataora + ";" + obv + ";Q=" + val1.ToString("0.##", CultureInfo.InvariantCulture));
                        tw.WriteLine(dataora + ";" + obv + ";H=" + val2.ToString("0.##", CultureInfo.InvariantCulture));
                    }
                    else
                    {
                        tw.WriteLine(dataora + ";" + obv + ";Q=" + val1.ToString("0.##", CultureInfo.InvariantCulture));
                        tw.WriteLine(dataora + ";" + obv + ";h=" + val2.ToString("0.##", CultureInfo.InvariantCulture));
                    }
                    tw.WriteLine(dataora + ";" + obv + ";Pt=" + val3.ToString("0.##", CultureInfo.InvariantCulture));
                }
                for (int i = 1; i <= epanet.NlinkResults; i++)
                {
                    name = epanet.linkNamesResults[i - 1];
                    string obv = "";
                    if (!epanet.linkNames.TryGetValue(name, out obv)) continue;
                    if (obv.Equals("")) continue;
                    val1 = epanet.linksResultData[p - 1, i - 1, 0];
                    val2 = epanet.linksResultData[p - 1, i - 1, 1];
                    val3 = epanet.linksResultData[p - 1, i - 1, 2];
                    val4 = epanet.linksResultData[p - 1, i - 1, 3];
                    double val5 = epanet.linksResultData[p - 1, i - 1, 4];
                    double val6 = epanet.linksResultData[p - 1, i - 1, 5];
                    double val7 = epanet.linksResultData[p - 1, i - 1, 6];
                    double dh = epanet.linksResultData[p - 1, i - 1, 7];
                    // DH is slot 2 times the pipe Length divided by 1000, so 2.5 on a length of
                    // 400 gives 1. Only names containing 'Condotta' are written.
                    double qc = (val3 * epanet.findPipe(name).Length / 1000);
                    if (obv.Contains("Condotta"))
                    {
                        tw.WriteLine(dataora + ";" + obv + ";Qo=" + val1.ToString("0.##", CultureInfo.InvariantCulture));
                        tw.WriteLine(dataora + ";" + obv + ";V=" + val2.ToString("0.##", CultureInfo.InvariantCulture));
                        tw.WriteLine(dataora + ";" + obv + ";DH=" + qc.ToString("0.##", CultureInfo.InvariantCulture));
                    }
                }
            }
            //
            tw.Close();
            // The previous type-178 data are cleared and then reloaded from the file just written.
            clearData(178);
            getObject(178).loadExternalData(fr);
        }
        public List<csiObjectMsgLink> simulate(int mode)
        {
            executeProcess = 0; executeProcessLabel = "Simulazione in corso...";
            clearMessages();
            // The input and output files sit beside the active file with .inp and .out extensions,
            // and the external program is taken from under edsPath\EPANET.
            string c = getActiveFileName(0);
            string epanet_process = edsPath + @"\EPANET\epanet2d.exe";
            string file_inp = Path.ChangeExtension(c, ".inp");
            string file_rpt = ""; // per ora non usato
            string file_out = Path.ChangeExtension(c, ".out");
            addCommentMessage("Eliminazione precedente simulazione");
            if (File.Exists(file_rpt) == true) File.Delete(file_rpt);
            // A previous .out is deleted so that a failed run does not leave stale results to be
            // read.
            if (File.Exists(file_out) == true) File.Delete(file_out);
            addCommentMessage("Creazione file .INP");
            executeProcess = 10; executeProcessLabel = "Creazione file .INP in corso...";
            EPANET e = makeModelEPANET();
            // The .inp is written from a freshly built model; e is also stored in the epanet
            // field.
            File.WriteAllLines(file_inp, e.getAsInpFile());
            // calcolo con epanet process
            addCommentMessage("Esecuzione processo esterno epanet2");
            Process pr = new Process();
            pr.StartInfo.FileName = epanet_process;
            // The arguments are the quoted input, report and output paths; the report path is an
            // empty string.
            pr.StartInfo.Arguments = "\"" + file_inp + "\" \"" + file_rpt + "\" \"" + file_out + "\"";
            pr.StartInfo.UseShellExecute = false;
            pr.StartInfo.RedirectStandardOutput = true;
            executeProcess = 30; executeProcessLabel = "Esecuzione processo esterno...";
            pr.Start();
            // Standard output is read to the end before WaitForExit, the usual order with
            // redirected output, so a full pipe cannot block the child process.
            string output = pr.StandardOutput.ReadToEnd();
            addCommentMessage(output);
            pr.WaitForExit();
            executeProcess = 80; executeProcessLabel = "Processo eseguito...";
            // completamento calcolo
            if (File.Exists(file_out) == false)
            {
                // A missing .out file means there are no results; this is reported as a comment,
                // not an error.
                addCommentMessage("File .out inesistente");
                if (File.Exists(file_rpt) == true)
                {
                    addCommentMessage("Aprire il file .rpt");
                }
            }
            else
            {
                try
                {
                    // loadOutput reads the binary output into e. A non-zero code adds an error and
                    // returns, leaving progress at 80.
                    int ret = e.loadOutput(File.Open(file_out, FileMode.Open), false);
                    if (ret != 0)
                    {
                        addError("EPANET Errore: " + ret);
                        return messages;
                    }
                    addCommentMessage("Calcolo con EPANET avvenuto con successo");
                    executeProcess = 85; executeProcessLabel = "Recupero risultati...";
                    // dopo la simulazione recupero tutti i risultati e li salvo nelle apparecchiature del trasmissione
                    // attraverso dei testi di relazione per la stampa si recupereranno le informazioni in modo corretto
                    // soluzione alternativa ai risultati non fruibili via interfaccia COM
                    // sincronizzazione tra il modello generato e il modello iniziale
                    addCommentMessage("Recupero risultati da Epanet");
                    // The field passed here is the same object as e, so the results just loaded
                    // are the ones written out.
                    retrieveResultsEPANET(epanet);
                }
                catch (Exception emg)
                {
                    // Any exception while loading or writing the results becomes an error, and
                    // progress still ends at 100.
                    addError("Errore: " + emg.Message);
                }
            }
            executeProcess = 100; executeProcessLabel = "Pronto";
            return messages;
        }
        public override void makePoints()
        {
            // crea i punti utili per il rilievo topografico
            // l'acquedotto è composto da due tipologie di elementi (condotte, elementi accessori e pozzetti replicati)
            // per le condotte occorre generare i punti dei vertici nel territorio
            territorio = (csiTerritorio)getTerritorio();
            // Without a terrain, no points are created.
            if (territorio == null) return;
            csiObject[] objs = getObjects(295);
            if (objs != null)
            {
                foreach (csiObject o in objs)
                {
                    point3D[] coords = o.loadCoords(0);
                    // Pipes with fewer than two coordinates are skipped. For the others, each
                    // vertex without a topographic point within 1 gets a new one at the terrain
                    // elevation rather than at the vertex's own z.
                    if (coords == null || coords.Length < 2) continue;
                    foreach (point3D p in coords)
                    {
                        // un azione verifica se esistent o meno i punti
                        csiPuntoTopografico pt = csiPuntoTopografico.find(this, p, 1);
                        if (pt == null)
                        {
                            // interpolazione su territorio
                            double z = territorio.getZ(p.x, p.y, uSdM.m, false);
                            point3D cp = new point3D(p.x, p.y, z);
                            pt = csiPuntoTopografico.add(this, "", cp);
                            // GIS points are also synchronised with their new coordinates through
                            // updateObjByCAD.
                            if (pt != null) if (pt.isGis()) csiGeoreferenziazione.updateObjByCAD(this, pt, cp);
                        }
                    }
                }
            }
        }
        public override void alignSR(int start_drawmode)
        {
        }
        public override void Merge(csiComponent component, csiMergeOptions options)
        {
            // pozzetti acqua
            // condotte acqua
            // appendi le modifiche
            base.Merge(component, options);
            //
            csiObject[] cd = component.getObjects(295);
            // After the base merge, each pipe from the other component is copied into a new local
            // object: its data row is created, defaults are set, values are copied, and then it is
            // added.
            if (cd != null)
            {
                // appendo le condotte al componente
                foreach (csiObject o in cd)
                {
                    csiObject n = (csiCondottaIrrigua)new csiCondottaIrrigua(this);
                    n.createDataRow();
                    n.setDefault();
                    n.copyFrom(o);
                    addNewObject(n);
                }
            }
            //
            cd = component.getObjects(658);
            if (cd != null)
            {
                // appendo i pozzetti al componente
                foreach (csiObject o in cd)
                {
                    // Pozzetti are copied after the pipes, so findElements runs when the copied
                    // pipes are already present in this component.
                    csiObject n = (csiPozzettoIrriguo)new csiPozzettoIrriguo(this);
                    n.createDataRow();
                    n.setDefault();
                    n.copyFrom(o);
                    addNewObject(n);
                    (n as csiPozzettoIrriguo).findElements();
                }
            }
            csiActionCommand.ShowMessage(this, this, "Merge eseguito con successo");
        }
    }
}
