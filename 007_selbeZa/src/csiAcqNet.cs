/*
 * Builds, checks and solves a water-supply network model, and exchanges it with EPANET and with a
 * pressure-network component. calculate turns pipes, wells, tanks, pumping stations, pumps and
 * valves into a solver network. It builds that network either from pipe end geometry or from
 * explicit origin and recipient names, solves it, and writes flows, heads and pressures back onto
 * the same objects before rebuilding pipe vertices with makeVertex. check validates the model and,
 * for "acq" models, chains into calculate(1). Entry methods fill fields such as territorio,
 * progetto, calcOptions, condotte and epanet before the private helpers read them, so those
 * helpers depend on that call order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Text;

namespace selbeZa
{
    /// <summary>
    /// Network objects are read and written through getObject and getObjects. check and calculate
    /// store their results on those objects and return the shared message list inherited from the
    /// base.
    /// </summary>
    public class csiAcqNet : csiComponent
    {
        // Dati iniziali
        csiTerritorio territorio = null;
        /// <summary>
        /// Cached main water-supply object. checkModel fills it only while it is null, and
        /// makeVertex calls recalc on it at the end, so makeVertex depends on checkModel finding an
        /// Acquedotto at index 1.
        /// </summary>
        csiAcquedotto acquedotto = null;
        /// <summary>
        /// Design settings object, set by checkProgetto. calcHmax, checkBloccoInterno and
        /// posizionamento_pozzetti read it, so checkProgetto has to run before any of them or their
        /// reads meet a null.
        /// </summary>
        csiProgettoReteAcquedotto progetto = null;

        // Tasks
        const int ACT_SAVEASEPANET = 2000;
        /// <summary>
        /// ExecuteAction matches these codes: ACT_CHECKRETE runs check and ACT_CALCRETE runs
        /// calculate(0). Any other code, ACT_SAVEASEPANET included, is passed on to the base class.
        /// </summary>
        const int ACT_CHECKRETE = 2001;
        const int ACT_CALCRETE = 2002;

        /// <summary>
        /// Model built by makeModelEPANET, which returns this same instance. In simulate the local
        /// ep and this field are therefore one object, and retrieveResultsEPANET reads the output
        /// that was loaded into ep.
        /// </summary>
        EPANET epanet = null;

        /// <summary>
        /// Pipe and well snapshots that makeModelEPANET and ExportToPressNet take for the export
        /// helpers. calculate also reuses pozzetti to hold the connected wells of the pipe it is
        /// processing.
        /// </summary>
        csiObject[] condotte = null;
        csiObject[] pozzetti = null;
        /// <summary>
        /// Calculation settings at index 1, loaded by makeModelEPANET, fill and ExportToPressNet.
        /// makeOptionsEPANET and makeRPTratti choose their head-loss model from its Formula text.
        /// </summary>
        csiCalcoloReteAcquedotto calcOptions = null;

        /// <summary>
        /// Set only by calculate(100), which builds the network without solving it. getGrafo
        /// returns this field right after making that call.
        /// </summary>
        Grafo grafo = null;

        public csiAcqNet(string path) : base(path, "")
        {
        }

        //-----------------------------------------------------------------------------
        // onLoad: inserisce in System una istanza dell'acquedotto se non esiste
        //-----------------------------------------------------------------------------       
        public override void onLoad(bool bNew)
        {
            base.onLoad(bNew);
            checkSingleObj(ot.Acquedotto);
            checkSingleObj(ot.GeneraAcquedotto);
            checkSingleObj(ot.CalcoloReteAcquedotto);
            checkSingleObj(ot.ProgettoReteAcquedotto);
            // Index 1 is the first object. Indices in this file are 1-based, as in getMainObject
            // and every getObject(type, 1) lookup.
            setCurrentObject(ot.Acquedotto, 1);
            // Called last, so that whatever the checkSingleObj calls add while loading does not
            // leave the document flagged as changed.
            setModified(false);
        }

        public override string getVersion()
        {
            return "1.0.1";
        }
        public override string getInfo()
        {
            return "Acquedotto";
        }
        public override int getCodeApp()
        {
            return 4;
        }
        public override string getDriverName()
        {
            return "AcqNet";
        }
        public override int getRootImage()
        {
            return 176; // Icona della Root
        }

        // Restituisce l'oggetto di testa: l'area o il comparto
        public override csiObject getMainObject()
        {
            // The main object is the Acquedotto at index 1. getNomeAcquedotto reads its Nome
            // through this method.
            return getObject(ot.Acquedotto, 1);
        }

        // Calcolo statistiche della rete per geneva
        public override double[] calcStatisticheRete(bool bEsploraDati)
        {
            // Result slots: [0] total pipe length; [1] total flow (Qd of pipes with Qd > 0 plus Q
            // of "erogazione" wells); [2]/[3] slope bounds; [4] all wells; [5] "presa", [6]
            // "alimentazione" and [7] "erogazione" wells; [8] pipes; [9]-[12] counts of apparatus,
            // pumps, anchor blocks and special pieces; [13] pipes with Qd > 0; [14] pipe volume;
            // [15]/[16] minimum and maximum DH; [17]/[18] minimum and maximum V. Slots never
            // written stay 0.
            double[] res = new double[19];

            // With false, every object of each type is read. With true, only Progetto entries
            // whose TipoElemento matches are read, and each entry's Link is resolved to the real
            // object. Both branches fill the same slots from different sets.
            if (!bEsploraDati)
            {
                csiObject[] l = null;
                // Inizio mediante legami e scansione di tutti gli oggetti
                l = getObjects(ot.Condotta);
                // The guard leaves every pipe slot at 0 for a null or empty list.
                if ((l != null) && (l.Length > 0))
                {
                    res[8] = l.Length;
                    // The DH and V bounds start from the first pipe's own values, so their minimum
                    // and maximum come from real data.
                    double d; res[15] = res[16] = d = (l[0] as csiCondotta).DH;
                    res[17] = res[18] = d = (l[0] as csiCondotta).V;
                    foreach (csiCondotta obj in l)
                    {
                        res[0] += obj.Lunghezza;
                        if (obj.pendenza < res[2])
                            res[2] = obj.pendenza;
                        if (obj.pendenza > res[3])
                            res[3] = obj.pendenza;
                        if (obj.Qd > 0)
                        {
                            res[13]++;
                            res[1] += obj.Qd;
                        }
                        // Adds length times circular area, with the inner diameter divided by
                        // 1000. A pipe 100 long with diametroInterno 200 adds 100 × π × 0.2² / 4 ≈
                        // 3.14.
                        res[14] += obj.Lunghezza * Math.PI * Math.Pow(obj.diametroInterno / 1000, 2) / 4;

                        if (obj.DH < res[15])
                            res[15] = obj.DH;
                        if (obj.DH > res[16])
                            res[16] = obj.DH;
                        if (obj.V < res[17])
                            res[17] = obj.V;
                        if (obj.V > res[18])
                            res[18] = obj.V;
                    }
                }
                // Every well raises [4]. The Funzione comparisons are exact and case-sensitive,
                // and only "erogazione" wells add their Q to the total flow in [1].
                l = getObjects(ot.PozzettoAcquedotto);
                if (l != null)
                    foreach (csiPozzettoAcquedotto obj in l)
                    {
                        res[4]++;
                        if (obj.Funzione.Equals("presa")) res[5] += 1;
                        else if (obj.Funzione.Equals("alimentazione")) res[6] += 1;
                        else if (obj.Funzione.Equals("erogazione"))
                        {
                            res[1] += obj.Q;
                            res[7] += 1;
                        }
                    }
                // These four slots count objects by type without reading them.
                res[9] = getDataCount(ot.Apparecchiatura);
                res[10] = getDataCount(ot.Pompa);
                res[11] = getDataCount(ot.BloccoAncoraggio);
                res[12] = getDataCount(ot.PezzoSpeciale);
            }
            else
            {
                csiObject[] l = null;
                // Inizio mediante legami e scansione di tutti gli oggetti
                l = getObjects(ot.Progetto, "TipoElemento", "condotta");
                if ((l != null) && (l.Length > 0))
                {
                    res[8] = l.Length;
                    // The seed comes from the first entry. If its Link does not resolve to a
                    // csiCondotta, the DH and V bounds start at 0 instead.
                    csiCondotta c = csiObjectLink.getCsiObject(this, l[0].Link) as csiCondotta;
                    if (c != null)
                    {
                        double d; res[15] = res[16] = d = (c.DH);
                        res[17] = res[18] = d = (c.V);
                    }
                    foreach (csiProduct obj in l)
                    {
                        // [8] already counts every "condotta" entry. Entries whose Link does not
                        // resolve to a csiCondotta add nothing to the other slots.
                        csiCondotta c1 = csiObjectLink.getCsiObject(this, obj.Link) as csiCondotta;
                        if (c1 != null)
                        {
                            res[0] += c1.Lunghezza;
                            if (c1.pendenza < res[2])
                                res[2] = c1.pendenza;
                            if (c1.pendenza > res[3])
                                res[3] = c1.pendenza;
                            if (c1.Qd > 0)
                            {
                                res[13]++;
                                res[1] += c1.Qd;
                            }
                            res[14] += c1.Lunghezza * Math.PI * Math.Pow(c1.diametroInterno / 1000, 2) / 4;

                            if (c1.DH < res[15])
                                res[15] = c1.DH;
                            if (c1.DH > res[16])
                                res[16] = c1.DH;
                            if (c1.V < res[17])
                                res[17] = c1.V;
                            if (c1.V > res[18])
                                res[18] = c1.V;
                        }
                    }
                }

                l = getObjects(ot.Progetto, "TipoElemento", "PozzettoAcquedotto");
                if (l != null)
                    foreach (csiProduct obj in l)
                    {
                        csiPozzettoAcquedotto pa = csiObjectLink.getCsiObject(this, obj.Link) as csiPozzettoAcquedotto;
                        // Entries that do not resolve to a well are skipped, so [4] can be lower
                        // than the number of matching entries.
                        if (!object.Equals(pa, null))
                        {
                            res[4]++;
                            if (pa.Funzione.Equals("presa")) res[5] += 1;
                            else if (pa.Funzione.Equals("alimentazione")) res[6] += 1;
                            else if (pa.Funzione.Equals("erogazione"))
                            {
                                res[1] += pa.Q;
                                res[7] += 1;
                            }
                        }
                    }
                // The same four counts as in the first branch, limited to Progetto entries of each
                // TipoElemento.
                res[9] = getDataCount(ot.Progetto, "TipoElemento", "Apparecchiatura");
                res[10] = getDataCount(ot.Progetto, "TipoElemento", "Pompa");
                res[11] = getDataCount(ot.Progetto, "TipoElemento", "BloccoAncoraggio");
                res[12] = getDataCount(ot.Progetto, "TipoElemento", "PezzoSpeciale");
            }
            return res;
        }

        //-----------------------------------------------------------------------------
        // ExecuteAction: chiamata da app.ExecuteAction
        //-----------------------------------------------------------------------------
        public override void ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            csiActionCommand cmd = new csiActionCommand(this, sender);
            // Only the two local action codes are handled here; everything else goes to the base.
            switch (action)
            {
                // For "acq" models check can end by running calculate(1), a check-only pass.
                // ACT_CALCRETE runs calculate(0), the full solve.
                case ACT_CHECKRETE: check(); break;
                case ACT_CALCRETE: calculate(0); break;
                default: base.ExecuteAction(sender, action, param1, param2, param3); break;
            }
        }

        // Controllo se posso associare il tipo di lavoro ad una specifica
        public override bool canAddNode(csiDataNode node)
        {
            // The restrictions apply only when isEI is true; otherwise every node goes straight to
            // the base decision. Each rule can only refuse, so a node that passes every rule is
            // still subject to base.canAddNode.
            if (csiTaskManager.isEI())
            {
                // Read once and reused for the profile data, consumption area and profile archive
                // types, and for the route-extraction type further down.
                bool ProfiliLongitudinali = csiActionCommand.CheckFlag(this, this, "ACQ.7", false);
                if (node.ot_type == (int)ot.DatiProfilo ||
                    node.ot_type == (int)ot.AreaConsumo ||
                    node.ot_type == (int)ot.ArchivioDatiProfilo)
                {
                    if (!ProfiliLongitudinali) return false;
                }
                if (node.ot_type == (int)ot.RilevamentoStrumentale ||
                    node.ot_type == (int)ot.ModelloDigitaleTerreno ||
                    node.ot_type == (int)ot.LineaDati)
                {
                    if (!csiActionCommand.CheckFlag(this, this, "DTM", false)) return false;
                }
                if (node.ot_type == (int)ot.Profilo ||
                    node.ot_type == (int)ot.CalcoloMovimentiTerra ||
                    node.ot_type == (int)ot.TavolaProfilo ||
                    node.ot_type == (int)ot.TavolaMovimentiTerra)
                {
                    if (!csiActionCommand.CheckFlag(this, this, "profili longitudinali", false)) return false;
                }

                if (node.ot_type == (int)ot.PosaInterrata)
                    if (!csiActionCommand.CheckFlag(this, this, "interrate", false)) return false;
                if (node.ot_type == (int)ot.RilevamentoElemTopografico)
                    if (!csiActionCommand.CheckFlag(this, this, "Simulazione", false)) return false;
                if (node.ot_type == (int)ot.EstraiDatiPercorsi)
                    if (!ProfiliLongitudinali) return false;

                // A Profilo whose caption contains "terreno" has to pass both this "DTM" flag and
                // the "profili longitudinali" flag already required above for every Profilo.
                if (node.ot_type == (int)ot.Profilo && node.caption.Contains("terreno"))
                    if (!csiActionCommand.CheckFlag(this, this, "DTM", false)) return false;

                // The caption tests use Contains and Equals, so they are case-sensitive and depend
                // on the exact caption text.
                if (node.caption.Contains("Movimenti di terra"))
                    if (!csiActionCommand.CheckFlag(this, this, "profili longitudinali", false)) return false;
                // This rule reads the app flag directly instead of going through
                // csiActionCommand.CheckFlag.
                if (node.caption.Equals("Tavole grafiche"))
                    if (!app.getFlag("ACQ.8")) return false;
            }
            // Every node that survives the checks above, or every node when isEI is false, is
            // decided by the base class.
            return base.canAddNode(node);
        }

        //-----------------------------------------------------------------------------
        // addCondotta: inserisce nella lista degli oggetti una condotta
        //-----------------------------------------------------------------------------
        public csiCondotta addCondotta(string Nome, string Tipologia, point3D[] coords, double Qd)
        {
            // Builds the pipe in memory and fills its row with defaults. It then overwrites name,
            // typology and distributed flow before copying the coordinates. coords must not be
            // null, because its Length is read.
            csiCondotta c = new csiCondotta(this, 0);
            c.createDataRow();
            c.setDefault();
            c.Nome = Nome;
            c.Tipologia = Tipologia;
            c.Qd = Qd;
            // x and y are multiplied by 100 while z is kept: (12.5, 3, 101.2) is stored as (1250,
            // 300, 101.2). The loop is 1-based and writes index i - 1.
            c.coords = new point3D[coords.Length];
            for (int i = 1; i <= coords.Length; i++)
                c.coords[i - 1] = new point3D(coords[i - 1].x * 100, coords[i - 1].y * 100, coords[i - 1].z);
            // The coordinates are saved into slot 0 before the pipe is added to the model.
            c.saveCoords(0, c.coords);
            addNewObject(c);
            return c;
        }

        //-----------------------------------------------------------------------------
        // addBloccoAncoraggio: inserisce un blocco di ancoraggio all'interno della condotta c sul vertice iVertice
        //-----------------------------------------------------------------------------
        public csiBloccoAncoraggio addBloccoAncoraggio(csiCondotta c, int iVertice)
        {
            // The block is added to the model first and only then inserted into pipe c at vertex
            // iVertice. c must not be null.
            csiBloccoAncoraggio b = new csiBloccoAncoraggio(this, 0);
            b.createDataRow();
            b.setDefault();
            addNewObject(b);
            c.inserisciElemento(b, iVertice);
            return b;
        }

        //----------------------------------------------------------------------------
        // creaTipologiaTubazione: crea nella categoria materiali.tubazioni una tubazione di definite caratteristiche
        //----------------------------------------------------------------------------
        public csiTipologia creaTipologiaTubazione(string Nome, string Marca, string Modello, string Descrizione, double D, double spessore, string materiale, string parametri, string color)
        {
            // Creates a pipe typology with unit "ml", zero cost, category "Materiali.tubazioni"
            // and a fixed Forma2D descriptor string. Name, brand, model, description and parameter
            // text come from the arguments.
            csiTipologia t = new csiTipologia(this);
            t.createDataRow();
            t.setDefault();
            t.Nome = Nome;
            t.Marca = Marca;
            t.Modello = Modello;
            t.Descrizione = Descrizione;
            t.setVar("Forma2D", "Circolare cava;0.5;2");
            t.Udm = "ml";
            t.Costo = 0;
            t.Parametri = parametri;
            csiColor c = new csiColor();
            c.setByName(color);
            t.Categoria = "Materiali.tubazioni";
            addNewObject(t);
            return t;
        }

        public string getNomeAcquedotto()
        {
            // The main object is cast to csiAcquedotto. If it is missing or of another type the
            // cast gives null and reading Nome throws.
            csiAcquedotto a = getMainObject() as csiAcquedotto;
            return a.Nome;

        }
        public csiAcquedotto getAcquedotto()
        {
            csiAcquedotto a = getObject(ot.Acquedotto, 1) as csiAcquedotto;
            return a;

        }
        public override string getModelInfo(string varname)
        {
            // Only "Tipo", "Nome" and "Descrizione" are answered here, compared case-sensitively;
            // "Descrizione" returns the Acquedotto's Ambito. Any other name goes to the base.
            if (varname.Equals("Tipo")) return "Acquedotto";
            if (varname.Equals("Nome")) return getAcquedotto().getName();
            if (varname.Equals("Descrizione")) return getAcquedotto().Ambito;
            return base.getModelInfo(varname);
        }
        public void checkModel()
        {
            // Each lookup runs only while its field is null, so once set the cached object is
            // reused by later calls.
            if (object.Equals(acquedotto, null))
                acquedotto = getObject(ot.Acquedotto, 1) as csiAcquedotto;

            if (object.Equals(territorio, null))
                territorio = getObject(ot.Territorio, 1) as csiTerritorio;
        }
        public override void makeVertex()
        {
            // Rebuilds every pipe vertex object, then stamps codes on the vertices. "ZH" marks
            // "presa" wells, "ZS" "alimentazione" wells, "ZQ" other wells with Q > 0, "A" internal
            // apparatus and "P" pumps that have a position. Annotations are then appended to
            // vertex Info, and the network totals are recalculated.
            checkModel();

            // Vertices are cleared here and recreated by each pipe's makeVertex. The setCodeVertex
            // calls below append to Codice, so they expect these freshly built vertices.
            clearData(ot.VerticeCondotta);

            // Inserimento dei vertici delle condotte
            csiObject[] list = getObjects(ot.Condotta);
            // With no pipes the method returns here, leaving no vertices and skipping the recalc
            // at the end.
            if (object.Equals(list, null) || list.Length == 0) return;
            for (int i = 1; i <= list.Length; i++)
            {
                (list[i - 1] as csiCondotta).makeVertex();
            }
            // Wells are read after every pipe has made its vertices, because each code lands on a
            // vertex found by name.
            list = getObjects(ot.PozzettoAcquedotto);
            if (!object.Equals(list, null) && list.Length > 0)
            {
                for (int i = 1; i <= list.Length; i++)
                {
                    csiPozzettoAcquedotto p = list[i - 1] as csiPozzettoAcquedotto;
                    // A "presa" well is coded only when it is attached at a pipe end (LinkPos
                    // empty or "0"); one sitting on an inner vertex gets no code.
                    if (p.Funzione.Equals("presa"))
                    {
                        // The Links overload resolves each "type.id.I/E" entry of the well's Link
                        // to the first or last vertex of that pipe, stores Q on it and records the
                        // well name.
                        if (p.LinkPos.Equals("") || p.LinkPos.Equals("0"))
                            setCodeVertex("ZH", p.Link, true, "Q", p.Q, p.Nome);
                    }
                    else if (p.Funzione.Equals("alimentazione"))
                    {
                        // An end attachment uses the Links overload. An inner-vertex attachment
                        // uses the Link/LinkPos overload, which addresses the vertex
                        // "<pipe>.<LinkPos>".
                        if (p.LinkPos.Equals("") || p.LinkPos.Equals("0"))
                            setCodeVertex("ZS", p.Link, true, "", 0, p.Nome);
                        else
                            setCodeVertex("ZS", p.Link, p.LinkPos, true, "", 0, "", p.Nome);
                    }
                    else if (p.Q > 0)
                    {
                        // Any remaining well with Q > 0 gets "ZQ", whatever its Funzione, with Q
                        // copied onto the vertex. Wells with Q of 0 or less are not coded.
                        if (p.LinkPos.Equals("") || p.LinkPos.Equals("0"))
                            setCodeVertex("ZQ", p.Link, true, "Q", p.Q, p.Nome);
                        else
                            setCodeVertex("ZQ", p.Link, p.LinkPos, true, "Q", p.Q, "", p.Nome);
                    }
                }
            }
            list = getObjects(ot.Apparecchiatura);
            if (!object.Equals(list, null) && list.Length > 0)
            {
                for (int i = 1; i <= list.Length; i++)
                {
                    csiApparecchiatura a = list[i - 1] as csiApparecchiatura;
                    // Only apparatus for which isInterno is true are coded, each with its tooltip
                    // as vertex Info.
                    if (a.isInterno())
                        setCodeVertex("A", a.Link, a.LinkPos, true, "", 0, a.getTooltip(new csiDrawMode()), "");
                }
            }
            list = getObjects(ot.Pompa);
            if (!object.Equals(list, null) && list.Length > 0)
            {
                for (int i = 1; i <= list.Length; i++)
                {
                    csiPompa a = list[i - 1] as csiPompa;
                    // Pumps with an empty LinkPos have no vertex to mark and are skipped.
                    if (!a.LinkPos.Equals(""))
                        setCodeVertex("P", a.Link, a.LinkPos, true, "", 0, a.getTooltip(new csiDrawMode()), "");
                }
            }
            // Annotations are tied to pipes through Link. Those whose Link does not resolve to a
            // transport element are ignored.
            list = getObjects(ot.Annotazione);
            if (!object.Equals(list, null) && list.Length > 0)
            {
                for (int i = 1; i <= list.Length; i++)
                {
                    csiAnnotazione a = list[i - 1] as csiAnnotazione;
                    csiEMTrasporto c = csiObjectLink.getCsiObject(this, a.Link) as csiEMTrasporto;
                    if (!object.Equals(c, null))
                    {
                        // The first eight characters of Posizione are dropped and the rest becomes
                        // the vertex suffix, giving "<pipe name>.<suffix>", the naming
                        // setCodeVertex also uses. Substring throws when Posizione is shorter than
                        // eight characters.
                        string s = c.Nome + "." + a.Posizione.Substring(8);
                        csiVerticeCondotta n = getObject(ot.VerticeCondotta, "Nome", s) as csiVerticeCondotta;
                        if (!object.Equals(n, null))
                        {
                            // Info collects several annotations separated by ";": an existing "A"
                            // followed by "B" becomes "A;B".
                            if (n.Info.Equals(""))
                                n.Info = a.Descrizione;
                            else
                                n.Info = n.Info + ";" + a.Descrizione;
                        }
                    }
                }
            }
            // Uses the acquedotto field filled by checkModel at the top. The recalc runs only when
            // there were pipes.
            acquedotto.recalc("Rete");
        }

        // analisi della rete
        public List<csiObjectMsgLink> check()
        {
            // The "Acquedotto.usaNodi" setting picks the pipe test below. When true, pipes are
            // checked by their named origin and recipient. When false, wells are re-linked by
            // geometry and pipes are compared for overlap.
            bool isInterna = csiParser.resolveB(this, "Acquedotto.usaNodi");
            addMessage("INIZIO CONTROLLO");

            addMessage("CHECK SERBATOI");
            csiObject[] list = getObjects(ot.SerbatoioAcquedotto);
            if (list != null)
            {
                for (int i = 1; i <= list.Length; i++)
                {
                    csiSerbatoioAcquedotto s = list[i - 1] as csiSerbatoioAcquedotto;
                    // A zero Livello is reported as a model-check message tied to the tank.
                    if (s.Livello == 0)
                        addCheckMessage("Il serbatoio " + s.Nome + " ha il livello nullo", s.csiType(), s.ID);
                }
            }
            addMessage("CHECK SOLLEVAMENTI");

            list = getObjects(ot.Sollevamento);
            if (list != null)
            {
                for (int i = 1; i <= list.Length; i++)
                {
                    csiSollevamento s = list[i - 1] as csiSollevamento;
                }
            }
            addMessage("CHECK POZZETTI");
            bool bErogazione = false;
            bool bPresa = false;
            bool bModelError = false;
            // Only when the model extension is "acq" do these count as problems: zero-flow
            // "erogazione" wells, and a missing "presa" or "erogazione" well. Only then does a
            // clean check go on to calculate(1).
            bool bModelloGev = getModelExt().Equals("acq");
            list = getObjects(ot.PozzettoAcquedotto);
            if (list != null)
            {
                for (int i = 1; i <= list.Length; i++)
                {
                    csiPozzettoAcquedotto p = list[i - 1] as csiPozzettoAcquedotto;
                    if (!isInterna)
                    {
                        // findElements re-attaches the well to nearby pipes. If Link is still
                        // empty afterwards, the well is reported as isolated.
                        p.findElements();
                        if (p.Link.Equals(""))
                            addCheckMessage("Il pozzetto " + p.Nome + " è isolato", p.csiType(), p.ID);
                    }
                    if (p.Funzione.Equals("erogazione"))
                    {
                        // In an "acq" model, a zero-flow "erogazione" well is reported and does
                        // not count toward bErogazione. In other models, any "erogazione" well
                        // sets it.
                        if (bModelloGev && p.Q == 0)
                            addCheckMessage("Il pozzetto di erogazione " + p.Nome + " ha portata nulla", p.csiType(), p.ID);
                        else
                            bErogazione = true;
                    }
                    if (p.Funzione.Equals("presa")) bPresa = true;
                }
            }
            // Both messages are model-check messages, so in "acq" models either one blocks the
            // chained calculation at the end.
            if (bModelloGev && !bPresa) addCheckMessage("Non esistono nodi presa: impossibile calcolare");
            if (bModelloGev && !bErogazione) addCheckMessage("Non esistono pozzetti di erogazione: impossibile calcolare");

            addMessage("CHECK CONDOTTE");
            list = getObjects(ot.Condotta);
            // The "no pipes" message is given for an empty array. A null result falls through to
            // the next branches, whose loops skip a null list.
            if (list != null && list.Length == 0)
                addCheckMessage("Non sono presenti condotte");
            else if (!isInterna)
            {
                List<Tuple<string, string>> Pairs = new List<Tuple<string, string>>();
                // Two end points match when Equal2D finds them within 0.1 in plan.
                double delta = 0.1;
                if (list != null)
                {
                    for (int i = 1; i <= list.Length; i++)
                    {
                        csiCondotta _cond = (list[i - 1] as csiCondotta);
                        point3D p1 = csiRappresentazioneMultiLinea.getFirstVertex(_cond);
                        point3D p2 = csiRappresentazioneMultiLinea.getLastVertex(_cond);
                        for (int j = 1; j <= list.Length; j++)
                        {
                            if (i == j) continue;
                            csiCondotta _cond2 = (list[j - 1] as csiCondotta);
                            point3D p11 = csiRappresentazioneMultiLinea.getFirstVertex(_cond2);
                            point3D p22 = csiRappresentazioneMultiLinea.getLastVertex(_cond2);
                            // Pipes overlap when both ends coincide, in the same or the reversed
                            // direction. For example, A from (0,0) to (10,0) and B from (10,0.05)
                            // to (0,0) match reversed within 0.1.
                            if (p1.Equal2D(p11, delta) && p2.Equal2D(p22, delta) || p1.Equal2D(p22, delta) && p2.Equal2D(p11, delta))
                            {
                                // Every ordered pair (i, j) is visited, so (A,B) and later (B,A)
                                // both match. The name pairs kept in Pairs, checked both ways
                                // round, make each overlap reported once.
                                if (!Pairs.Any(t => (t.Item1 == _cond.Nome && t.Item2 == _cond2.Nome)) && !Pairs.Any(t => (t.Item1 == _cond2.Nome && t.Item2 == _cond.Nome)))
                                {
                                    addCheckMessage("Le condotte[" + _cond.Nome + "," + _cond2.Nome + "] potrebbero essere sovrapposte", _cond.csiType(), _cond.ID);
                                    Pairs.Add(new Tuple<string, string>(_cond.Nome, _cond2.Nome));
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                if (list != null)
                {
                    foreach (csiObject c in list)
                    {
                        // In names mode a pipe needs both Origine and Recapito set to something
                        // other than "" or "(non assegnato)". Otherwise it is reported and not
                        // looked up further.
                        string origine = c.getVarS("Origine");
                        string recapito = c.getVarS("Recapito");
                        if (origine.Equals("") || origine.Equals("(non assegnato)") || recapito.Equals("") || recapito.Equals("(non assegnato)"))
                        { addCheckMessage("La condotta[" + c.getVarS("Nome") + "] non ha l'origine o il recapito assegnato", c.csiType(), c.ID); continue; }
                        // The origin name is searched among wells, then tanks, then pumping
                        // stations, by link name. The first type that matches ends the search.
                        csiObject ob = getElementByLinkName(ot.PozzettoAcquedotto, origine);
                        if (ob == null)
                            ob = getElementByLinkName(ot.SerbatoioAcquedotto, origine);
                        if (ob == null)
                            ob = getElementByLinkName(ot.Sollevamento, origine);
                        if (ob == null)
                            addCheckMessage("La condotta[" + c.getVarS("Nome") + "] ha l'origine errata", c.csiType(), c.ID);
                        // The recipient is searched in the same order and reported on its own, so
                        // one pipe can produce both an origin and a recipient message.
                        ob = getElementByLinkName(ot.PozzettoAcquedotto, recapito);
                        if (ob == null)
                            ob = getElementByLinkName(ot.SerbatoioAcquedotto, recapito);
                        if (ob == null)
                            ob = getElementByLinkName(ot.Sollevamento, recapito);
                        if (ob == null)
                            addCheckMessage("La condotta[" + c.getVarS("Nome") + "] ha il recapito errato", c.csiType(), c.ID);
                    }
                }
            }

            // Only model-check messages decide the outcome. In an "acq" model a clean check
            // returns calculate(1), which starts by clearing messages, so the list returned then
            // holds the calculation's messages.
            if (getCountMessages(csiObjectMsgLink.Tipo.checkmodel) == 0)
            {
                if(bModelloGev)
                    return calculate(1);      // Se il checkmodel non è andato male effettuo gia i controlli di calcolo
                else
                    addCommentMessage("CONTROLLO DEL MODELLO ESEGUITO");
            }
            else
                addCommentMessage("ATTENZIONE CI SONO PROBLEMI DI MODELLO");

            return messages;
        }

        // assegna i consumi ai pozzetti di erogazione
        public void assegnaConsumi(DateTime dt)
        {
            // Builds delivery flows from consumption areas. Each area's daily need, scaled by its
            // profile factor at dt, is added to the Q of the "erogazione" well named as its
            // Recapito.
            addMessage("#ASSEGNA CONSUMI");
            // With no "erogazione" wells only a message is added; the areas below are still read.
            csiObject[] ps = getObjects(ot.PozzettoAcquedotto, "Funzione", "erogazione");
            if (ps == null || ps.Length == 0)
                addMessage("Non ci sono pozzetti di erogazione. Impossibile assegnare i consumi");
            if (ps != null)
                foreach (csiObject p in ps)
                    p.getVarD("Q", uSdM.undefined);

            csiObject[] list = getObjects(ot.AreaConsumo);
            if (!(object.Equals(list, null) || list.Length == 0))
            {
                foreach (csiObject el in list)
                {
                    // Areas with a null Recapito or ProfiloConsumo are skipped. Names that resolve
                    // to no well or no profile are also skipped, without a message.
                    string recapito = el.getVarS("Recapito");
                    string profilo = el.getVarS("ProfiloConsumo");
                    if (recapito == null || profilo == null) continue;
                    // Recapito is resolved as a key name, while the profile is looked up by its
                    // Nome.
                    csiPozzettoAcquedotto w = csiObjectLink.getCsiObjectByKeyName(this, recapito) as csiPozzettoAcquedotto;
                    csiProfiloConsumoIdrico c = getObject(ot.ProfiloConsumoIdrico, "Nome", profilo) as csiProfiloConsumoIdrico;
                    if (w != null && c != null)
                        if (w.Funzione.Equals("erogazione"))
                        {
                            csiAreaConsumo a = el as csiAreaConsumo;
                            // Flow = Kp(dt) × Dotazione × Utenza / 86400, where 86400 is the
                            // number of seconds in a day, rounded to 2 decimals. For example, Kp
                            // 1.5, Dotazione 250 and Utenza 400 give 150000 / 86400 = 1.736,
                            // stored as 1.74.
                            double Q = Math.Round((c.getKp(dt) * c.Dotazione * a.Utenza) / 86400, 2);
                            // The flow is added, not assigned, so several areas that name the same
                            // well sum their contributions on it.
                            w.Q += Math.Round(Q, 2);
                        }
                        else
                        {
                            addWarning("Il pozzetto: " + w.Nome + " non è di erogazione");
                        }
                }
            }
            else
                addMessage("Non ci sono aree di consumo. Impossibile assegnare i consumi");
        }

        // Calcolo della rete. mode=0 calcola, mode=1 effettua anche il controllo
        public override List<csiObjectMsgLink> calculate(int mode)
        {
            // Tolerance passed to every addNodoH and addNodoQ call below.
            double delta = 0.01;
            // Clearing at the start also discards anything check had gathered before calling
            // calculate(1).
            clearMessages();
            string sv;
            double rug = 0;
            string frm = "GS";
            string coeff = "Kgs";
            csiObject[] el_p = null;
            csiObject[] el_v = null;
            csiObject[] el_c = null;
            csiPozzettoAcquedotto pozz = null;
            csiSerbatoioAcquedotto serb = null;
            csiSollevamento sollev = null;

            // The terrain supplies ground elevations for node z in geometry mode and for the
            // vertex loop in the results section.
            territorio = getTerritorio() as csiTerritorio;

            // Typology names whose roughness has already been read. Its Count is reported as the
            // number of pipe typologies.
            List<string> ls = new List<string>();

            csiAcquedotto acq = getObject(ot.Acquedotto, 1) as csiAcquedotto;
            if (acq == null) return null;
            csiCalcoloReteAcquedotto c = getObject(ot.CalcoloReteAcquedotto, 1) as csiCalcoloReteAcquedotto;
            if (c == null) return null;
            // A configuration other than "modello" is applied before the network is built. The
            // restoreModel call near the end undoes it.
            if (c.Configurazione != "modello")
            {
                setConfigurationModel(c.Configurazione); // taglio rami inattivi
            }
            csiConfigurazione conf2 = getObject(ot.Configurazione, "Nome", c.Configurazione) as csiConfigurazione;
            if (conf2 != null)
                addMessage("Configurazione: " + conf2.Nome + " -> " + conf2.Descrizione);
            // KP scales every demand, at nodes and along segments, before it reaches the solver.
            double KP = c.Kp;
            string formula = c.Formula;
            double precisione = c.Precisione;
            // The formula name is matched against the first five entries of
            // AcqNet._ListofFormulaEx. The match chooses a short code and the typology parameter
            // that holds roughness; an unmatched name keeps the "GS"/"Kgs" defaults.
            if (formula.Equals(AcqNet._ListofFormulaEx[0]))
            { frm = "CW"; coeff = "Kcw"; }
            else if (formula.Equals(AcqNet._ListofFormulaEx[1]))
            { frm = "GS"; coeff = "Kgs"; }
            else if (formula.Equals(AcqNet._ListofFormulaEx[2]))
            { frm = "MON"; coeff = "Khw"; }
            else if (formula.Equals(AcqNet._ListofFormulaEx[3]))
            { frm = "DY"; coeff = "Kgs"; }
            else if (formula.Equals(AcqNet._ListofFormulaEx[4]))
            { frm = "DY2"; coeff = "Kgs"; }

            // bCalculate stays false until the run reaches its end. executeProcess, from 0 to 100,
            // and its label report progress.
            bCalculate = false;
            executeProcess = 0;
            executeProcessLabel = "Creazione modello di calcolo";

            point3D point;
            int nod_ini = 0;
            int nod_fin = 0;
            AcqNet n = null;
            try
            {
                // A failure to create the solver is reported, and the run ends with the messages
                // gathered so far.
                n = new AcqNet(true);
            }
            catch (Exception ex)
            {
                addError("Impossibile usare il modulo di calcolo: " + ex.Message);
                return messages;
            }

            // Solver formula codes: 0 for "CW"; 1 for "GS", "DY" and "DY2"; 2 for "MON". "DY" and
            // "DY2" differ from "GS" only through the converted roughness computed per typology
            // below.
            if (frm.Equals("CW"))
                n.Formula = 0;      // Colebrook
            else if (frm.Equals("GS") || frm.Equals("DY") || frm.Equals("DY2"))
                n.Formula = 1;      // Gauckler - Strickler
            else if (frm.Equals("MON"))
                n.Formula = 2;      // Hazen - Williams
            n.precisione = precisione;

            addCommentMessage("Formula: " + formula);
            addCommentMessage("Precisione: " + precisione.ToString());


            // Tanks count as intakes too. One "presa" well and one tank give 2, which the isSS
            // check below rejects.
            int pozzPresai = getDataCount(ot.PozzettoAcquedotto, "Funzione", "presa") + getDataCount(ot.SerbatoioAcquedotto);
            if (pozzPresai == 0)
                addError("Non esistono pozzetti presa: impossibile calcolare");
            if (pozzPresai > 1 && csiTaskManager.isSS())
                addError("Impossibile inserire più pozzetti di presa in questa versione");

            int c_cond = 0;
            int c_valv = 0;
            int c_pomp = 0;
            el_c = getObjects(ot.Condotta);
            if (el_c != null)
                c_cond = el_c.Length;
            // Under isSS a pipe count above 70 is refused. Zero pipes is an error in every mode.
            if (c_cond > 70 && csiTaskManager.isSS())
                addError("Impossibile inserire più di una maglia in questa versione");
            if (c_cond == 0)
                addError("Non sono presenti condotte");
            else
                addCommentMessage("Numero di condotte: " + c_cond);

            // Every pipe's Qo is reset to 0 first, so pipes skipped below keep zero flow instead
            // of an old result.
            for (int i1 = 1; i1 <= c_cond; i1++)
            {
                el_c[i1 - 1].setVar("Qo", 0);
            }

            // Asegna i consumi in base al profilo
            if (c.ModelloConsumi) assegnaConsumi(c.DataVerifica);

            // In nodes mode every node is made up front from wells, tanks and pumping stations,
            // each named by its link name; pipes then join nodes by name. When ModelloConsumi is
            // set, consumption has already been assigned just above.
            if (acq.usaNodi)
            {
                // Inserisco i nodi costituiti dai pozzetti
                el_p = getObjects(ot.PozzettoAcquedotto);
                if (el_p != null)
                    foreach (csiObject el in el_p)
                    {
                        pozz = el as csiPozzettoAcquedotto;
                        point = new point3D(pozz.getX(0), pozz.getY(0), pozz.qt);
                        // Node kinds: "presa" gives a fixed-head node at H; "alimentazione" a flow
                        // node with -Q, an inflow; "erogazione" a demand of Q × KP; any other well
                        // a zero-demand node. For example, Q 2 with KP 1.5 gives a demand of 3.
                        if (!object.Equals(pozz, null) && pozz.Funzione.Equals("presa"))
                            nod_ini = n.addNodoH(point.x, point.y, point.z, pozz.H, delta, pozz.getLinkName());
                        else if (!object.Equals(pozz, null) && pozz.Funzione.Equals("alimentazione"))
                            nod_ini = n.addNodoQ(point.x, point.y, point.z, -pozz.Q, delta, pozz.getLinkName());
                        else if (!object.Equals(pozz, null) && pozz.Funzione.Equals("erogazione"))
                            nod_ini = n.addNodoQ(point.x, point.y, point.z, pozz.Q * KP, delta, pozz.getLinkName());
                        else if (!object.Equals(pozz, null))
                            nod_ini = n.addNodoQ(point.x, point.y, point.z, 0, delta, pozz.getLinkName());
                    }
                el_p = getObjects(ot.SerbatoioAcquedotto);
                if (el_p != null)
                    foreach (csiObject el in el_p)
                    {
                        serb = el as csiSerbatoioAcquedotto;
                        // Tank head is Z + Livello, so Z 120 and Livello 4 give a fixed head of
                        // 124. The tank's node z is 0.
                        point = new point3D(serb.getX(0), serb.getY(0), 0);
                        if (!object.Equals(serb, null))
                            nod_ini = n.addNodoH(point.x, point.y, point.z, serb.Z + serb.Livello, delta, serb.getLinkName());
                    }
                el_p = getObjects(ot.Sollevamento);
                if (el_p != null)
                    foreach (csiObject el in el_p)
                    {
                        sollev = el as csiSollevamento;
                        // Disabled pumping stations create no nodes, so pipes naming them fail the
                        // lookup further down.
                        if (sollev.Disabilitato) continue;
                        point = new point3D(sollev.getX(0), sollev.getY(0), 0);
                        if (!object.Equals(sollev, null))
                        {
                            // Each station becomes two nodes, "<name>.in" and "<name>.out", with
                            // the outlet offset by 1 in x and y. They are joined by a segment of
                            // length 1 and diameter 1 that carries the station's pump curve at
                            // position 0.
                            nod_ini = n.addNodoQ(point.x, point.y, point.z, sollev.Z, delta, sollev.getLinkName() + ".in");
                            nod_fin = n.addNodoQ(point.x + 1, point.y + 1, point.z, sollev.Z, delta, sollev.getLinkName() + ".out");
                            int condotta = n.addTratto(nod_ini, nod_fin, 1, 1, 0.0, 0.0, 0.0);
                            n.setPompa(condotta, 0.0, sollev.getCurva());
                        }
                    }

            }

            // Inserisco le condotte in two way
            if (el_c != null)
                for (int i1 = 1; i1 <= c_cond; i1++)
                {
                    // sv, "<object name>.<Nome>", labels messages and names bare end nodes in
                    // geometry mode.
                    csiCondotta c1 = el_c[i1 - 1] as csiCondotta;
                    sv = c1.objectName() + "." + c1.Nome;
                    // A disabled pipe is only noted. It adds no segment, and its Link is not
                    // rewritten in this run.
                    if (c1.Disabilitato)
                        addCommentMessage(sv + " disabilitata", (int)ot.Condotta, c1.ID);
                    else
                    {
                        // Coordinates are reloaded from slot 0. A pipe without them is warned
                        // about and left out.
                        c1.coords = c1.loadCoords(0);
                        if (c1.coords == null)
                        {
                            addWarning(sv + " non ha coordinate", (int)ot.Condotta, c1.ID);
                        }
                        else
                        {
                            // Geometry mode: the pipe's first and last vertices become nodes at
                            // terrain elevation. A well whose Link contains "<pipe link>.I" (or
                            // ".E") gives the node its role. Without one, a zero-demand node named
                            // "<sv>.I" or "<sv>.E" is made.
                            if (!csiParser.resolveB(this, "Acquedotto.usaNodi"))
                            {
                                // Vertice iniziale
                                point = csiRappresentazioneMultiLinea.getFirstVertex(c1);
                                if (point == null)
                                    continue;
                                // z is read from the terrain at the vertex, not from the vertex's
                                // own z.
                                double z = territorio.getZ(point.x, point.y, uSdM.m, false);
                                // The LIKE pattern matches any well whose Link text contains the
                                // pipe link followed by ".I"; the first match is used.
                                csiObject[] apozz = this.getObjectsFS(ot.PozzettoAcquedotto, "Link LIKE '%" + c1.getLink() + ".I%'", "");
                                if (apozz != null && apozz.Length > 0)
                                {
                                    pozz = apozz[0] as csiPozzettoAcquedotto;
                                    if (!object.Equals(pozz, null) && pozz.Funzione.Equals("presa"))
                                        nod_ini = n.addNodoH(point.x, point.y, z, pozz.H, delta, pozz.getLinkName());
                                    else if (!object.Equals(pozz, null) && pozz.Funzione.Equals("alimentazione"))
                                        nod_ini = n.addNodoQ(point.x, point.y, z, -pozz.Q, delta, pozz.getLinkName());
                                    else if (!object.Equals(pozz, null) && pozz.Funzione.Equals("erogazione"))
                                        nod_ini = n.addNodoQ(point.x, point.y, z, pozz.Q * KP, delta, pozz.getLinkName());
                                    else if (!object.Equals(pozz, null))
                                        nod_ini = n.addNodoQ(point.x, point.y, z, 0, delta, pozz.getLinkName());
                                }
                                else
                                    nod_ini = n.addNodoQ(point.x, point.y, z, 0, delta, sv + ".I");
                                // Vertice finale
                                point = csiRappresentazioneMultiLinea.getLastVertex(c1);
                                if (object.Equals(point, null)) continue;
                                z = territorio.getZ(point.x, point.y, uSdM.m, false);
                                // The end node is searched for in the same way, with ".E".
                                apozz = this.getObjectsFS(ot.PozzettoAcquedotto, "Link LIKE '%" + c1.getLink() + ".E%'", "");
                                if (apozz != null && apozz.Length > 0)
                                {
                                    pozz = apozz[0] as csiPozzettoAcquedotto;
                                    if (!object.Equals(pozz, null) && pozz.Funzione.Equals("presa"))
                                        nod_fin = n.addNodoH(point.x, point.y, z, pozz.H, delta, pozz.getLinkName());
                                    else if (!object.Equals(pozz, null) && pozz.Funzione.Equals("alimentazione"))
                                        nod_fin = n.addNodoQ(point.x, point.y, z, -pozz.Q, delta, pozz.getLinkName());
                                    else if (!object.Equals(pozz, null) && pozz.Funzione.Equals("erogazione"))
                                        nod_fin = n.addNodoQ(point.x, point.y, z, pozz.Q * KP, delta, pozz.getLinkName());
                                    else if (!object.Equals(pozz, null))
                                        nod_fin = n.addNodoQ(point.x, point.y, z, 0, delta, pozz.getLinkName());
                                }
                                else
                                    nod_fin = n.addNodoQ(point.x, point.y, z, 0, delta, sv + ".E");
                            }
                            else
                            {
                                // Names mode: Origine and Recapito must both be assigned,
                                // otherwise the whole run stops with an error.
                                string orig = c1.Origine;
                                string rec = c1.Recapito;
                                if (orig.Equals("") || orig.Equals("(non assegnato)") || rec.Equals("") || rec.Equals("(non assegnato)"))
                                {
                                    addError("La condotta[" + c1.getVarS("Nome") + "] non ha l'origine o il recapito assegnato", c1.csiType(), c1.ID);
                                    return messages;
                                }
                                // An origin not found as a node is retried as "<name>.out", and a
                                // recipient as "<name>.in". A pipe leaving a pumping station
                                // therefore starts at its outlet node, and one arriving ends at
                                // its inlet node.
                                AcqNet.TNodo tn = n.findNodoByLinkName(orig);
                                if (tn == null) tn = n.findNodoByLinkName(orig + ".out");
                                AcqNet.TNodo tn2 = n.findNodoByLinkName(rec);
                                if (tn2 == null) tn2 = n.findNodoByLinkName(rec + ".in");
                                if (tn == null || tn2 == null)
                                {
                                    addError("La condotta[" + c1.getVarS("Nome") + "] ha l'origine o il recapito assegnato errato", c1.csiType(), c1.ID);
                                    return messages;
                                }
                                nod_ini = tn.num;
                                nod_fin = tn2.num;
                                // A node number of 0 counts as unavailable and also stops the run.
                                if (nod_ini == 0 || nod_fin == 0)
                                {
                                    addError("Condotta[" + c1.getVarS("Nome") + "]: i pozzetti di origine o di recapito non sono disponbili", c1.csiType(), c1.ID);
                                    return messages;
                                }

                            }

                            int nt = n.Tratti.Count;
                            // Roughness comes from the typology parameter chosen by the formula
                            // and is read once per typology name.
                            csiTipologia t = c1.getTipologia();
                            if (!ls.Contains(t.Nome))
                            {
                                // Unit conversions: "CW" divides by 1000, so 0.1 becomes 0.0001;
                                // "MON" applies 10.675 × rug^-1.852, so 130 becomes about 0.0013.
                                rug = t.getParameter(coeff);
                                // A non-positive roughness is only logged as an error here and
                                // building continues. Modes 1 and 2 stop on errors before solving.
                                if (rug <= 0)
                                {
                                    addError("La tipologia " + t.Nome + " non ha un coefficiente di scabrezza valido", (int)ot.TipologiaProdotto, c1.getTipologia().ID);
                                }
                                // Conversione formula Manning - Strickler alla formula di Colebrook
                                if (frm.Equals("MON"))
                                    rug = 10.675 * Math.Pow(rug, -1.852);
                                else if (frm.Equals("CW"))
                                    rug = rug / 1000;
                                else if (frm.Equals("DY"))
                                {
                                    // Di is the inner diameter divided by 1000. "DY" derives Kgs'
                                    // = sqrt(10.3 / (beta × Di^(1/3))) with beta = 0.00164 +
                                    // 0.000042 / Di. For Di 0.2, beta is 0.00185 and Kgs' is about
                                    // 97.6. The typology's own Kgs is only logged.
                                    double Di = c1.diametroInterno / 1000.0;
                                    double beta = 0.00164 + 0.000042 / Di;
                                    double KgsR = Math.Sqrt(10.3 / (beta * Math.Pow(Di, 1.0 / 3.0)));
                                    addMessage("Condotta:" + c1.Nome + " Di=" + ExtConvert.ToString(Di) + " Kgs=" + ExtConvert.ToString(rug) + " beta=" + ExtConvert.ToString(beta) + "=>Kgs'=" + ExtConvert.ToString(KgsR));
                                    rug = KgsR;
                                }
                                else if (frm.Equals("DY2"))
                                {
                                    // "DY2" doubles beta inside the root. For Di 0.2 that gives
                                    // sqrt(10.3 / 0.00216) ≈ 69.0.
                                    double Di = c1.diametroInterno / 1000.0;
                                    double beta = 0.00164 + 0.000042 / Di;
                                    double KgsR = Math.Sqrt(10.3 / (2 * beta * Math.Pow(Di, 1.0 / 3.0)));
                                    addMessage("Condotta:" + c1.Nome + " Di=" + ExtConvert.ToString(Di) + " Kgs=" + ExtConvert.ToString(rug) + " 2*beta=" + ExtConvert.ToString(2 * beta) + "=>Kgs'=" + ExtConvert.ToString(KgsR));
                                    rug = KgsR;
                                }
                                ls.Add(t.Nome);
                            }

                            int tratto = 0;
                            // Inserisco tratto
                            try
                            {
                                // Outer diameter, inner diameter and wall thickness are read from
                                // the typology shape in metres.
                                double D = t.Forma2D.getDiametro(uSdM_L.m);
                                double Di = t.Forma2D.getDiametroInterno(uSdM_L.m);
                                double s = t.Forma2D.getSpessore(uSdM_L.m);
                                // A zero diameter or length is an error. The continue skips both
                                // the segment and the pump and valve search for this pipe.
                                double L = c1.lunghezza_calc;
                                if (D <= 0)
                                {
                                    addError("Il diametro della tubazione è nullo.", (int)ot.Condotta, c1.ID);
                                    continue;
                                }
                                if (L <= 0)
                                {
                                    addError("La lunghezza della condotta è nulla.", (int)ot.Condotta, c1.ID);
                                    continue;
                                }

                                // The distributed flow Qd is scaled by KP like node demands.
                                // addTratto returns a 1-based segment number, and 0 means no
                                // segment was made.
                                tratto = n.addTratto(nod_ini, nod_fin, L, D, s, rug, c1.Qd * KP);
                                if (tratto > 0)
                                {
                                    // linkName ties the segment back to the pipe that produced it.
                                    n.Tratti[tratto - 1].linkName = c1.getLinkName();
                                    if (frm.Equals("MON"))
                                    {
                                        // Under "MON" the segment's exponent pair is set to 1.852
                                        // and -4.871.
                                        n.Tratti[tratto - 1].coeff_a = 1.852;
                                        n.Tratti[tratto - 1].coeff_b = -4.871;
                                    }
                                    // The pipe's Kv goes to the segment unchanged.
                                    n.Tratti[tratto - 1].Kv = c1.Kv;
                                }
                                // Link now holds the segment number as text. The results loop
                                // converts it back with Convert.ToInt32 and skips "0".
                                c1.Link = tratto.ToString();
                            }
                            catch (Exception ex2)
                            {
                                addError("Impossibile utilizzare la condotta. " + ex2.Message, (int)ot.Condotta, c1.ID);
                            }
                            if (tratto > 0)
                            {
                                // ricerca pompa
                                el_p = getObjects(ot.Pompa, "Link", c1.getLink());
                                // Pumps are found by the pipe's link. More than one is an error,
                                // but the first is still used unless it is disabled.
                                if (el_p != null)
                                {
                                    if (el_p.Length > 1)
                                        addError("La condotta " + c1.Nome + " ha più di una pompa", (int)ot.Condotta, c1.ID);
                                    csiPompa pom = el_p[0] as csiPompa;
                                    if (!pom.Disabilitato)
                                    {
                                        // Pump position is its progressive divided by the
                                        // calculation length, to 2 decimals: 37.5 along 150 gives
                                        // 0.25.
                                        double prg = Math.Round(pom.getProg() / c1.lunghezza_calc, 2);
                                        n.setPompa(tratto, prg, pom.getCurva());
                                        c_pomp++;
                                        string nomeP = pom.Nome;
                                    }
                                }
                            }
                            if (tratto > 0)
                            {
                                // ricerca valvola
                                el_v = getObjectsFS(ot.Apparecchiatura, "Link='" + c1.getLink() + "' AND Funzione LIKE 'valvola%'", "");
                                // Valves are apparatus whose Funzione starts with "valvola". A
                                // second valve, or a valve on a pipe that also has a pump, is an
                                // error.
                                if (el_v != null)
                                {
                                    if (el_v.Length > 1)
                                        addError("La condotta " + c1.Nome + " ha più di una valvola", (int)ot.Condotta, c1.ID);
                                    else if (el_v.Length > 0 && !object.Equals(el_p, null) && el_p.Length > 0)
                                        addError("La condotta " + c1.Nome + " ha più di un dispositivo", (int)ot.Condotta, c1.ID);
                                    csiApparecchiatura valv = el_v[0] as csiApparecchiatura;
                                    double prg = Math.Round(valv.getProg() / c1.lunghezza_calc, 2);
                                    double DN = valv.getTipologia().getParameter("DN");
                                    // A valve typology without DN falls back to 100. The valve's K
                                    // and DY go to the solver unchanged, with the same relative
                                    // position rule as pumps.
                                    if (DN == 0) DN = 100;
                                    n.setValvola(tratto, prg, DN, valv.K, valv.DY);
                                    c_valv++;
                                    string nomeV = valv.Nome;
                                }
                            }
                            // Pozzetti con allacciamenti
                            pozzetti = getObjectsFS(ot.PozzettoAcquedotto, "Link='" + c1.getLink() + "' AND LinkPos<>'' AND Q>0", "");
                            // Wells on an inner vertex with positive Q each add a service
                            // connection of that flow, found by the pipe's Nome.
                            if (pozzetti != null && pozzetti.Length > 0)
                            {
                                for (int i = 1; i <= pozzetti.Length; i++)
                                {
                                    double res = pozzetti[i - 1].getVarD("Q");
                                    n.addAllacciamentoTratto(c1.Nome, res);
                                }
                            }
                        }
                    } // end if not (disabilitato)
                }  // for

            string s1 = "Numero di tipologie tubazioni: ";
            int cnt = ls.Count;
            addCommentMessage(s1 + cnt);
            addCommentMessage("Numero di valvole: " + c_valv);
            addCommentMessage("Numero di pompe: " + c_pomp);

            // Q1 sums node demands, and Q2 the distributed flows carried to nodes.
            double Q1 = n.getSumQNodi();
            double Q2 = n.getSumQTratti();
            addCommentMessage("Portate erogate nei nodi: " + Q1.ToString("0.##"));
            addCommentMessage("Portata distribuite dei tratti e riportate nei nodi: " + Q2.ToString("0.##"));
            string s3 = "Portata erogata totale: ";
            // Their sum is reported as the total delivered flow: 12.4 at nodes and 3.1 distributed
            // give 15.5.
            double err = Q1 + Q2;
            addCommentMessage(s3 + err.ToString("0.##"));

            // Controlli preliminari di Errori
            for (int i = 1; i <= getDataCount(ot.Condotta); i++)
            {
                // Every pipe's verify check runs after building. Failures become errors, which
                // stop modes 1 and 2.
                csiCondotta co = getObject(ot.Condotta, i) as csiCondotta;
                csiCheck check = co.getCheck(csiObject.checkMode.verify);
                if (check != null && !check.bResult)
                {
                    addError(co.objectName() + "." + co.getName() + ": " + check.status, co.csiType(), co.ID);
                }
            }

            // Se ci sono warning non proseguo
            if (mode == 1)
            {
                // Mode 1 stops at any warning or error and writes the notice into the
                // calculation's Verifica text.
                if (getCountMessages(csiObjectMsgLink.Tipo.warning) != 0 || getCountMessages(csiObjectMsgLink.Tipo.error) != 0)
                {
                    executeProcess = 100;
                    c.Verifica = "ATTENZIONE CI SONO WARNINGS E/O ERRORI";
                    addCommentMessage(c.Verifica);
                    return messages;
                }
            }

            // Mode 2 stops on errors only; warnings let it continue.
            if (mode == 2 && getCountMessages(csiObjectMsgLink.Tipo.error) > 0)
            {
                executeProcess = 100;
                c.Verifica = "ATTENZIONE CI SONO ERRORI IMPOSSIBILE PROSEGUIRE IL CALCOLO";
                addCommentMessage(c.Verifica);
                return messages;
            }
            // A clean mode 1 ends after listing duplicate nodes as errors, without solving.
            if (mode == 1)
            {
                List<string> lss = n.checkNodiDuplicati();
                if (lss.Count > 0)
                    foreach (string s in lss) { addError(s); }
                return messages;
            }

            // Mode 100 keeps only the network graph, for getGrafo.
            if (mode == 100)
            {
                // Solo stampa per debug
                grafo = n.getGrafo();
                return messages;
            }
            executeProcess = 30;
            executeProcessLabel = "Calcolo rete";
            try
            {
                // If the solve throws, the solver log is saved and the exception and each solver
                // message become errors. A message box is also shown.
                n.Calculate();
            }
            catch (Exception ex)
            {
                // The log file is the temp path + getActiveFileName(2) + ".log". It is written
                // after a successful solve as well.
                n.saveLog(getTempPath() + getActiveFileName(2) + ".log");
                addError("Impossibile effettuare il calcolo: " + ex.Message);
                foreach (string s in n.msg) { addError(s); }
                csiActionCommand.ShowMessage(this, this, "Impossibile effettuare il calcolo: " + ex.Message);
                return messages;
            }
            n.saveLog(getTempPath() + getActiveFileName(2) + ".log");
            executeProcess = 60;
            executeProcessLabel = "Calcolo portate";
            // Aggiorna i risultati
            for (int i = 1; i <= getDataCount(ot.Condotta); i++)
            {
                // Results are read by 1-based index over all pipes. An empty Link gets a warning,
                // and Link "0" means no segment and is skipped.
                csiCondotta cond = getObject(ot.Condotta, i) as csiCondotta;
                if (cond.Link.Equals(""))
                {
                    addWarning("Errore nel recupero dati condotta: " + cond.Nome);
                    continue;
                }
                int l = Convert.ToInt32(cond.Link);
                if (l != 0)
                {
                    // Flow, head loss, velocity and the heads at both ends are copied from segment
                    // l.
                    cond.setVarD("Qo", n.getTrattoQ(l));
                    cond.setVarD("DH", n.getTrattoDH(l));
                    cond.setVarD("V", n.getTrattoV(l));
                    cond.setVarD("HIni", n.getTrattoHIni(l));
                    cond.setVarD("HEnd", n.getTrattoHEnd(l));
                    cond.coords = cond.loadCoords(0);
                    if (cond.coords != null && cond.coords.Length > 0)
                    {
                        double Pmin = 0, Pmax = 0, pt;
                        double pz = territorio.getZ(cond.coords[0].x, cond.coords[0].y, uSdM.m, false);
                        // Pmin and Pmax scan getPterr over every vertex, starting from vertex 1:
                        // values 32, 28 and 35 give 28 and 35.
                        double Pt = cond.getPterr(1);
                        Pmin = Pmax = Pt;
                        for (int i1 = 2; i1 <= cond.coords.Length; i1++)
                        {
                            pz = territorio.getZ(cond.coords[i1 - 1].x, cond.coords[i1 - 1].y, uSdM.m, false);
                            pt = cond.getPterr(i1);
                            if (pt < Pmin) Pmin = pt;
                            if (pt > Pmax) Pmax = pt;
                        }
                        cond.setVarD("Pmin", Pmin);
                        cond.setVarD("Pmax", Pmax);
                    }

                    // Aggiorno informazioni link
                    el_p = getObjects(ot.Pompa, "Link", cond.getLink());
                    // Only the first pump on the pipe is updated, and only when it is not
                    // disabled: result [0] goes to Q and [1] to H.
                    if (el_p != null && el_p.Length > 0 && !el_p[0].getVarB("Disabilitato"))
                    {
                        double[] dd = n.getPompaResult(l);
                        el_p[0].setVar("Q", dd[0]);
                        el_p[0].setVar("H", dd[1]);
                    }
                    // The first apparatus linked to the pipe, whatever its Funzione, receives DYc
                    // from the valve result.
                    el_p = getObjects(ot.Apparecchiatura, "Link", cond.getLink());
                    if (el_p != null && el_p.Length > 0 && !el_p[0].getVarB("Disabilitato"))
                    {
                        double dd = n.getValvolaResult(l);
                        el_p[0].setVar("DYc", dd);
                    }
                }
            }
            // Ricalcola vertici
            makeVertex();

            // makeVertex has just rebuilt the vertex objects, so the inner-vertex head lookup
            // below sees current values. In geometry mode, wells take their results from the pipes
            // in their Link.
            if (!acq.usaNodi)
            {
                // Aggiorna Q e H nei pozzetti
                for (int i = 1; i <= getDataCount(ot.PozzettoAcquedotto); i++)
                {
                    pozz = getObject(ot.PozzettoAcquedotto, i) as csiPozzettoAcquedotto;
                    // "presa" wells restart Q at 0 and then sum the flows of linked pipes. Qo is
                    // added where a pipe starts at the well and subtracted where it ends there, so
                    // two outgoing pipes with Qo 3 and 2 give Q = 5.
                    if (pozz.Funzione.Equals("presa"))
                        pozz.setVar("Q", 0);
                    if (!pozz.Link.Equals(""))
                    {
                        // Link holds ";"-separated entries, each resolved to a pipe and a position
                        // on it.
                        string[] ss = pozz.Link.Split(';');
                        if (ss.Length > 0)
                        {
                            for (int j = 1; j <= ss.Length; j++)
                            {
                                string lk1 = ss[j - 1];
                                csiCondotta cond = csiObjectLink.getCsiObject(this, lk1) as csiCondotta;
                                if (!object.Equals(cond, null))
                                {
                                    // Other wells take HIni at a pipe start, HEnd at a pipe end,
                                    // or the H of vertex "<pipe>.<LinkPos>" when on an inner
                                    // vertex. With several links, the last one read wins.
                                    if (csiObjectLink.getPos(this, lk1).Equals("I"))
                                    {
                                        // Iniziale
                                        if (pozz.Funzione.Equals("presa"))
                                            pozz.setVar("Q", pozz.Q + cond.Qo);
                                        else
                                            pozz.setVar("H", cond.HIni);
                                    }
                                    else if (csiObjectLink.getPos(this, lk1).Equals("E"))
                                    {
                                        // Finale
                                        if (pozz.Funzione.Equals("presa"))
                                            pozz.setVar("Q", pozz.Q - cond.Qo);
                                        else
                                            pozz.setVar("H", cond.HEnd); ;
                                    }
                                    else if (!pozz.LinkPos.Equals(""))
                                    {
                                        // Vertice
                                        csiVerticeCondotta vcond = getObject(ot.VerticeCondotta, "Nome", cond.Nome + "." + pozz.LinkPos) as csiVerticeCondotta;
                                        if (vcond != null)
                                            pozz.setVar("H", vcond.H);
                                    }
                                }
                            }
                        }
                    }
                    // forcesUpdate is called for every well, changed or not.
                    pozz.forcesUpdate();
                }
            }
            else
            {
                // Assegna Q ed H ai nodi
                foreach (AcqNet.TNodo nq in n.NodiH)
                {
                    // In nodes mode results go back by node linkName. Nodes that are not wells,
                    // such as tanks and station inlets and outlets, fail the cast and are skipped.
                    csiPozzettoAcquedotto p = csiObjectLink.getCsiObjectByName(this, nq.linkName) as csiPozzettoAcquedotto;
                    if (!object.Equals(p, null))
                    {
                        // Fixed-head nodes store the reported Q negated, while flow nodes store it
                        // as reported.
                        p.setVar("Q", -nq.Q);
                        p.setVar("H", nq.H);
                        p.forcesUpdate();
                    }
                }
                foreach (AcqNet.TNodo nq in n.NodiQ)
                {
                    csiPozzettoAcquedotto p = csiObjectLink.getCsiObjectByName(this, nq.linkName) as csiPozzettoAcquedotto;
                    if (!object.Equals(p, null))
                    {
                        p.setVar("Q", nq.Q);
                        p.setVar("H", nq.H);
                        p.forcesUpdate();
                    }
                }
            }
            executeProcess = 80;
            executeProcessLabel = "Verifica idraulica elementi";
            if (csiParser.resolveB(this, "CalcoloReteAcquedotto.Verifiche"))
            {
                int nAlerts = 0;
                for (int i1 = 1; i1 <= getDataCount(ot.Condotta); i1++)
                {
                    csiCondotta c2 = getObject(ot.Condotta, i1) as csiCondotta;
                    // Verifica is reset to 0 for every pipe and set to 1 only on a failed
                    // hydraulic check; each failure is also a warning.
                    c2.setVarI("Verifica", 0);
                    csiVerificaIdraulica check2 = c2.getVerificaIdraulica(0);
                    if (check2 != null && !check2.bResult)
                    {
                        addWarning(c2.objectName() + "." + c2.Nome + ": " + check2.status, c2.csiType(), c2.ID);
                        nAlerts++;
                        c2.setVarI("Verifica", 1);
                    }
                }
                if (nAlerts == 0)
                {
                    addCommentMessage("Verifica limiti eseguita senza riscontri");
                }
            }
            executeProcess = 100;
            executeProcessLabel = "Calcolo terminato";

            int tw = getCountMessages(csiObjectMsgLink.Tipo.warning);
            int te = getCountMessages(csiObjectMsgLink.Tipo.error);
            // The summary counts both kinds: 2 errors and 3 warnings give "ATTENZIONE 2 errori 3
            // avvertenze", and none give "Verifica OK".
            if (te > 0 && tw > 0) c.Verifica = "ATTENZIONE " + te + " errori " + tw + " avvertenze";
            else if (te > 0) c.Verifica = "ATTENZIONE " + te + " errori";
            else if (tw > 0) c.Verifica = "ATTENZIONE " + tw + " avvertenze";
            else c.Verifica = "Verifica OK";
            // bCalculate turns true only here. Every return after the reset at the start leaves it
            // false.
            bCalculate = true;
            // The configuration applied at the start is restored here, and only under isEI.
            if (csiTaskManager.isEI() && c.Configurazione != "modello") restoreModel(c.Configurazione);
            return messages;
        }

        // Restituisce il modello di calcolo
        public csiCalcoloReteAcquedotto getCalcoloReteAcquedotto()
        {
            // The same singleton lookup that calculate uses, exposed for callers.
            return getObject(ot.CalcoloReteAcquedotto, 1) as csiCalcoloReteAcquedotto;
        }


        // Crea il modello di calcolo della rete
        public AcqNet makeNet()
        {
            // Builds an AcqNet model in geometry mode without solving it. Formula and precision
            // come through the parser, and only "CW", "GS" and "MON" are mapped. Node names take a
            // Funzione suffix such as "W1[presa]", with "*" for bare ends, and demands are not
            // scaled by KP. A roughness or segment failure returns null, with a note in warnings.
            double delta = 0.01;
            double rug = 0;
            string frm = "GS";
            string coeff = "Kgs";
            csiObject[] el_p = null;
            csiObject[] el_c = null;
            csiPozzettoAcquedotto pozz = null;

            territorio = getTerritorio() as csiTerritorio;
            List<string> ls = new List<string>();
            csiAcquedotto acq = getObject(ot.Acquedotto, 1) as csiAcquedotto;
            if (object.Equals(acq, null))
                return null;
            string formula = csiParser.resolve(this, "CalcoloReteAcquedotto.Formula");
            double precisione = csiParser.resolveD(this, "CalcoloReteAcquedotto.Precisione");
            if (formula.Equals(AcqNet._ListofFormulaEx[0]))
            { frm = "CW"; coeff = "Kcw"; }
            else if (formula.Equals(AcqNet._ListofFormulaEx[1]))
            { frm = "GS"; coeff = "Kgs"; }
            else if (formula.Equals(AcqNet._ListofFormulaEx[2]))
            { frm = "MON"; coeff = "Khw"; }

            point3D point;
            int nod_ini = 0;
            int nod_fin = 0;
            AcqNet n = null;
            try
            {
                // The solver is created with its parameterless constructor here, unlike in
                // calculate.
                n = new AcqNet();
            }
            catch (Exception ex)
            {
                addWarning("Impossibile usare il modulo di calcolo: " + ex.Message);
                return null;
            }

            if (frm.Equals("CW"))
                n.Formula = 0;      // Colebrook
            else if (frm.Equals("GS"))
                n.Formula = 1;      // Gauckler - Strickler
            else if (frm.Equals("MON"))
                n.Formula = 2;      // Hazen - Williams
            n.precisione = precisione;

            addWarning("Formula: " + formula);
            addWarning("Precisione: " + precisione.ToString());


            int pozzPresai = getDataCount(ot.PozzettoAcquedotto, "Funzione", "presa");

            int c_cond = 0;
            int c_valv = 0;
            int c_pomp = 0;

            el_c = getObjects(ot.Condotta);
            if (el_c != null)
                c_cond = el_c.Length;

            // Qo is reset on every pipe even though nothing is solved here.
            for (int i1 = 1; i1 <= c_cond; i1++)
            {
                el_c[i1 - 1].setVar("Qo", 0);
            }

            // Inserisco le condotte in two way
            if (el_c != null)
                for (int i1 = 1; i1 <= c_cond; i1++)
                {
                    csiCondotta c1 = el_c[i1 - 1] as csiCondotta;
                    string sv = c1.objectName() + "." + c1.Nome;
                    // A pipe without a first vertex adds nothing. One without a last vertex adds a
                    // start node but no segment.
                    point = csiRappresentazioneMultiLinea.getFirstVertex(c1);
                    if (!object.Equals(point, null))
                    {
                        double z = territorio.getZ(point.x, point.y, uSdM.m, false);
                        // Start and end wells are matched with the same LIKE patterns on ".I" and
                        // ".E" as in calculate.
                        csiObject[] apozz = this.getObjectsFS(ot.PozzettoAcquedotto, "Link LIKE '%" + c1.getLink() + ".I%'", "");
                        if (!object.Equals(apozz, null) && apozz.Length > 0)
                        {
                            pozz = apozz[0] as csiPozzettoAcquedotto;
                            if (!object.Equals(pozz, null) && pozz.Funzione.Equals("presa"))
                                nod_ini = n.addNodoH(point.x, point.y, z, pozz.H, delta, pozz.Nome + "[presa]");
                            else if (!object.Equals(pozz, null) && pozz.Funzione.Equals("alimentazione"))
                                nod_ini = n.addNodoQ(point.x, point.y, z, -pozz.Q, delta, pozz.Nome + "[alimentazione]");
                            else if (!object.Equals(pozz, null) && pozz.Funzione.Equals("erogazione"))
                                nod_ini = n.addNodoQ(point.x, point.y, z, pozz.Q, delta, pozz.Nome + "[erogazione]");
                            else if (!object.Equals(pozz, null))
                                nod_ini = n.addNodoQ(point.x, point.y, z, 0, delta, pozz.Nome);
                        }
                        else
                            nod_ini = n.addNodoQ(point.x, point.y, z, 0, delta, "*");
                        point = csiRappresentazioneMultiLinea.getLastVertex(c1);
                        if (!object.Equals(point, null))
                        {
                            z = territorio.getZ(point.x, point.y, uSdM.m, false);
                            csiObject[] apozz1 = this.getObjectsFS(ot.PozzettoAcquedotto, "Link LIKE '%" + c1.getLink() + ".E%'", "");
                            if (!object.Equals(apozz1, null) && apozz1.Length > 0)
                            {
                                pozz = apozz1[0] as csiPozzettoAcquedotto;
                                if (!object.Equals(pozz, null) && pozz.Funzione.Equals("presa"))
                                    nod_fin = n.addNodoH(point.x, point.y, z, pozz.H, delta, pozz.Nome + "[presa]");
                                else if (!object.Equals(pozz, null) && pozz.Funzione.Equals("alimentazione"))
                                    nod_fin = n.addNodoQ(point.x, point.y, z, -pozz.Q, delta, pozz.Nome + "[alimentazione]");
                                else if (!object.Equals(pozz, null) && pozz.Funzione.Equals("erogazione"))
                                    nod_fin = n.addNodoQ(point.x, point.y, z, pozz.Q, delta, pozz.Nome + "[erogazione]");
                                else if (!object.Equals(pozz, null))
                                    nod_fin = n.addNodoQ(point.x, point.y, z, 0, delta, pozz.Nome);
                            }
                            else
                                nod_fin = n.addNodoQ(point.x, point.y, z, 0, delta, "*");
                            int nt = n.Tratti.Count;
                            csiTipologia t = c1.getTipologia();
                            if (!ls.Contains(t.Nome))
                            {
                                // Conversions here: "CW" divides by 1000; "MON" applies 4.727 ×
                                // rug^-1.852, so 130 becomes about 0.00058.
                                rug = t.getParameter(coeff);
                                if (rug <= 0)
                                {
                                    // A non-positive roughness abandons the whole model: the note
                                    // goes to warnings and null is returned.
                                    warnings.Add(new csiObjectMsgLink("La tipologia " + t.Nome + " non ha un coefficiente di scabrezza valido", (int)ot.TipologiaProdotto, c1.getTipologia().ID)); return null;
                                }
                                // Conversione formula Gauckler- Strickler alla formula di Colebrook
                                if (frm.Equals("MON"))
                                    rug = 4.727 * Math.Pow(rug, -1.852);
                                else if (frm.Equals("CW"))
                                    rug = rug / 1000;
                                ls.Add(t.Nome);
                            }

                            int tratto = 0;
                            // Inserisco tratto
                            try
                            {
                                double Di = t.Forma2D.getDiametroInterno(uSdM_L.m);
                                double s = t.Forma2D.getSpessore(uSdM_L.m);

                                // The segment uses the inner diameter, the geometric length
                                // getLunghezza(false) and the unscaled Qd.
                                tratto = n.addTratto(nod_ini, nod_fin, c1.getLunghezza(false), Di, s, rug, c1.Qd);
                            }
                            catch (Exception ex2)
                            {
                                warnings.Add(new csiObjectMsgLink("Impossibile utilizzare la condotta. " + ex2.Message, (int)ot.Condotta, c1.ID));
                                return null;
                            }

                            if (tratto > 0)
                            {
                                // ricerca pompa
                                el_p = getObjects(ot.Pompa, "Link", c1.getLink());
                                if (el_p != null)
                                {
                                    // The pump's LinkPos is a vertex number. Its position is that
                                    // vertex's progressive divided by the pipe length, to 2
                                    // decimals: 40 along 160 gives 0.25.
                                    csiPompa pom = el_p[0] as csiPompa;
                                    // Determina la posizione relativa della pompa
                                    double prg = Math.Round(csiRappresentazioneMultiLinea.getProg(c1, Convert.ToInt32(pom.LinkPos), false) / c1.Lunghezza, 2);
                                    n.setPompa(tratto, prg, pom.getCurva());
                                    c_pomp++;
                                    string nomeP = pom.Nome;
                                }
                            }
                            if (tratto > 0)
                            {
                                // ricerca valvola
                                el_p = getObjects(ot.Apparecchiatura, "Link", c1.getLink(), "Funzione", "Valvola di regolazione", false);
                                // Only apparatus whose Funzione is exactly "Valvola di
                                // regolazione" are considered here.
                                if (!object.Equals(el_p, null))
                                {
                                    csiApparecchiatura valv = el_p[0] as csiApparecchiatura;
                                    double prg = Math.Round(valv.getProg() / c1.Lunghezza, 2);
                                    double DN = valv.getTipologia().getParameter("DN");
                                    // DN is passed divided by 1000, so 150 becomes 0.15.
                                    n.setValvola(tratto, prg, DN / 1000, valv.K, valv.DY);
                                    c_valv++;
                                    string nomeV = valv.Nome;
                                }
                            }
                            // Pozzetti con allacciamenti
                            apozz1 = getObjectsFS(ot.PozzettoAcquedotto, "Link='" + c1.getLink() + "' AND LinkPos<>'' AND Q>0", "");
                            // Inner-vertex wells with Q > 0 add connections exactly as in
                            // calculate.
                            if (!object.Equals(apozz1, null) && apozz1.Length > 0)

                                for (int i = 1; i <= apozz1.Length; i++)
                                {
                                    double res = apozz1[i - 1].getVarD("Q");
                                    n.addAllacciamentoTratto(c1.Nome, res);
                                }
                        }
                    }
                }

            // The model is returned unsolved.
            return n;
        }

        /// <summary>
        /// Codes the vertex named "&lt;NomeCondotta&gt;.&lt;ivertice&gt;". With bParzialCode, Code
        /// is appended to the existing Codice; otherwise it replaces it. A non-empty Param also
        /// sets that variable to value, and a missing vertex is ignored.
        /// </summary>
        public void setCodeVertex(string Code, string NomeCondotta, int ivertice, bool bParzialCode, string Param, double value)
        {
            // "C12" with vertex 3 addresses "C12.3".
            string sv = NomeCondotta + "." + ivertice.ToString();
            csiVerticeCondotta objV = getObject(ot.VerticeCondotta, "Nome", sv) as csiVerticeCondotta;
            if (!object.Equals(objV, null))
            {
                if (bParzialCode)
                    objV.Codice += Code;
                else
                    objV.Codice = Code;
                if (!Param.Equals(""))
                    objV.setVar(Param, value);
            }
        }
        /// <summary>
        /// Link must split into exactly two parts, "type.id", each converted with Convert.ToInt32,
        /// which throws on non-numeric text. The vertex is "&lt;product Nome&gt;.&lt;LinkPos&gt;",
        /// so product "C7" with LinkPos "4" gives "C7.4".
        /// </summary>
        public void setCodeVertex(string Code, string Link, string LinkPos, bool bParzialCode, string Param, double value, string Info, string Pozzetto)
        {
            string[] lk = Link.Split(new char[] { '.' });
            if (lk.Length == 2)
            {
                int TipoProdotto = Convert.ToInt32(lk[0]);
                int nIdProd = Convert.ToInt32(lk[1]);
                csiProduct newProd = getObject(TipoProdotto, "ID", nIdProd.ToString()) as csiProduct;
                if (object.Equals(newProd, null)) return;

                string sv = newProd.Nome + "." + LinkPos.ToString();
                csiVerticeCondotta objV = getObject(ot.VerticeCondotta, "Nome", sv) as csiVerticeCondotta;
                if (!object.Equals(objV, null))
                {
                    if (bParzialCode)
                        objV.Codice += Code;
                    else
                        objV.Codice = Code;
                    if (!Param.Equals(""))
                        objV.setVar(Param, value);
                    if (!Info.Equals(""))
                    {
                        if (!objV.Info.Equals(""))
                            objV.Info = objV.Info + ";" + Info;
                        else
                            objV.Info = Info;
                    }
                    // Info gets the new text appended after ";" when some is already present.
                    // Pozzetto is overwritten on every call.
                    objV.Pozzetto = Pozzetto;
                }
            }
        }
        /// <summary>
        /// Links holds ";"-separated "type.id.pos" entries. Entries without three parts, or whose
        /// product is missing, are skipped.
        /// </summary>
        public void setCodeVertex(string Code, string Links, bool bParzialCode, string Param, double value, string Pozzetto)
        {
            string[] lk = Links.Split(new char[] { ';' });
            if (object.Equals(lk, null)) return;
            for (int i = 1; i <= lk.Length; i++)
            {
                string[] lko = lk[i - 1].Split(new char[] { '.' });
                if (lko.Length == 3)
                {
                    string ns = "";
                    int TipoProdotto = Convert.ToInt32(lko[0]);
                    int nIdProd = Convert.ToInt32(lko[1]);
                    string pos = lko[2];
                    csiProduct newProd = getObject(TipoProdotto, "ID", nIdProd.ToString()) as csiProduct;
                    if (!object.Equals(newProd, null))
                    {
                        // "I" maps to vertex 1 and "E" to the last vertex, and any other position
                        // is skipped. "12.5.E" on product "C7" with 6 vertices codes "C7.6".
                        if (pos.Equals("I")) ns = newProd.Nome + ".1";
                        else if (pos.Equals("E")) ns = newProd.Nome + "." + csiRappresentazioneMultiLinea.getNumVertex(newProd).ToString();
                        else continue;
                        csiVerticeCondotta objV = getObject(ot.VerticeCondotta, "Nome", ns) as csiVerticeCondotta;
                        if (!object.Equals(objV, null))
                        {
                            if (bParzialCode)
                                objV.Codice += Code;
                            else
                                objV.Codice = Code;
                            if (!Param.Equals(""))
                                objV.setVar(Param, value);
                            objV.Pozzetto = Pozzetto;
                        }
                    }
                }
            }
        }

        public override void traslateElements(double dx, double dy, double rotZ)
        {
            // Pipes are moved by shifting every stored coordinate and saving the array back.
            csiObject[] l = null;
            l = getObjects(ot.Condotta);
            if (l != null)
            {
                // The foreach casts every object returned for ot.Condotta to csiEMTrasporto, so an
                // object of another type would throw.
                foreach (csiEMTrasporto c in l)
                {
                    c.coords = c.loadCoords(0);
                    if (c.coords != null)
                    {
                        // The points in the loaded array are changed in place and then saved back
                        // to slot 0.
                        foreach (point3D p in c.coords)
                        {
                            p.x += dx;
                            p.y += dy;
                        }
                        c.saveCoords(0, c.coords);
                    }
                }
            }
            l = getObjects(ot.PuntoTopografico);
            if (l != null)
            {
                foreach (csiObject c in l)
                {
                    c.moveLocation(null, dx, dy);
                }
            }
            // Topographic points and wells are moved through moveLocation instead of their
            // coordinate arrays.
            l = getObjects(ot.PozzettoAcquedotto);
            if (l != null)
            {
                foreach (csiObject c in l)
                {
                    // Only wells with an empty LinkPos are moved directly. Wells placed on a pipe
                    // vertex are not moved here.
                    if (c.getVarS("LinkPos").Equals(""))
                        c.moveLocation(null, dx, dy);
                }
            }
        }
        public override csiSimulazione getSimulObject()
        {
            return null;
        }

        public override int getSimulationType()
        {
            return (int)ot.SimulazioneIdrica;
        }

        // Restituisce menu di tipo export
        public override csiMenu[] getExportTask()
        {
            // Adds export entries to the base list according to app flags: "ACQ.16" for EPANET,
            // "ACQ.13" for IFC and "ACQ.9" for pressure networks.
            csiApp a = csiTaskManager.GetApp();
            string modelext = getModelExt();
            List<csiMenu> list = new List<csiMenu>(base.getExportTask());
            if (a != null)
            {
                if (a.getFlag("ACQ.16"))
                    list.Add(new csiMenu("Epanet", "ExportEpanet", csiComponent.getImage("epanet16"), csiComponent.getImage("epanet32")));
                if (a.getFlag("ACQ.13"))
                    list.Add(new csiMenu("IFC", "ExportIfc", csiComponent.getImage("ifc16"), csiComponent.getImage("ifc32")));
            }
            if (a.getFlag("ACQ.9"))
                list.Add(new csiMenu("Reti pressione", "ExportPressNet", csiComponent.getImage("_191"), csiComponent.getImage("_191l")));
            return list.ToArray();
        }

        public Grafo getGrafo()
        {
            // calculate(100) has the side effects of any run up to graph building. It clears
            // messages, zeroes each pipe's Qo, may assign consumption and rewrites pipe Link
            // values.
            calculate(100);
            return grafo;
        }

        //-----------------------------------------------------------------------------
        // ExportModelToJson: esporta il modello completo in formato json
        //-----------------------------------------------------------------------------
        public override void ExportModelToJson()
        {
            // Writes to "<edsPath>\data\model\Acquedotto.<name>\", creating the folder if it does
            // not exist.
            string filename = edsPath + "\\data\\model\\Acquedotto." + getNomeAcquedotto() + "\\";
            if (!Directory.Exists(filename))
                Directory.CreateDirectory(filename);
            string s = "";
            csiObject[] list = null;

            s = getAcquedotto().toJson();
            makeJsonFile(filename + "Acquedotto.1.json", s);

            list = getObjects(ot.PozzettoAcquedotto);
            if (!object.Equals(list, null))
            {
                for (int i = 1; i <= list.Length; i++)
                {
                    s = list[i - 1].toJson();
                    // Files are named by object name plus 1-based position, so the third well
                    // becomes "<objectName>3.json".
                    makeJsonFile(filename + list[i - 1].objectName() + i.ToString() + ".json", s);
                }
            }
            list = getObjects(ot.Condotta);
            if (!object.Equals(list, null))
            {
                for (int i = 1; i <= list.Length; i++)
                {
                    s = list[i - 1].toJson();
                    makeJsonFile(filename + list[i - 1].objectName() + i.ToString() + ".json", s);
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
            // File-dialog filter in "label|pattern" form, matching *.csi files.
            return "Acquedotto" + " Evnovo|*.csi";
        }

        // Usata per import front end per importare dati da cartella ascii (txt, csi)
        public override void importStandardFiles(string path)
        {
            // Loads a folder of text files in a fixed order. territorio, acquedotto and tipologie
            // are each loaded when present, and a failed load stops the import before anything is
            // cleared.
            territorio = getTerritorio() as csiTerritorio;
            acquedotto = getAcquedotto();

            // Importazione territorio
            string filename = path + "\\territorio.txt";
            if (File.Exists(filename) && !object.Equals(territorio, null) &&
                !territorio.loadExternalData(filename)) return;

            // Importazione acquedotto
            filename = path + "\\acquedotto.txt";
            if (File.Exists(filename) && !object.Equals(acquedotto, null) &&
                !acquedotto.loadExternalData(filename)) return;

            // Importazione elenco tipologie
            filename = path + "\\tipologie.xml";
            if (File.Exists(filename) && !getObject(ot.TipologiaProdotto).loadExternalData(filename))
                return;

            // Reinizializzo
            clearData(ot.PuntoTopografico);
            // Points, wells, pipes and profiles are cleared before reloading. From here a missing
            // file is skipped and a failed load stops the remaining steps.
            clearData(ot.PozzettoAcquedotto);
            clearData(ot.Condotta);
            clearData(ot.Profilo);

            // Importazione punti
            filename = path + "\\punti.txt";
            // Points are loaded before pipes, and pipes before wells.
            if (File.Exists(filename) && !getObject(ot.PuntoTopografico).loadExternalData(filename))
                return;

            // Importazione condotte
            filename = path + "\\condotte.txt";
            if (File.Exists(filename) && !getObject(ot.Condotta).loadExternalData(filename))
                return;

            // Importazione pozzetti
            filename = path + "\\pozzetti.txt";
            if (File.Exists(filename) && !getObject(ot.PozzettoAcquedotto).loadExternalData(filename))
                return;

            // Importazione profili
            filename = path + "\\profili.txt";
            if (File.Exists(filename))
            {
                // Profiles are loaded last, and their load result is not checked.
                getObject(ot.Profilo).loadExternalData(filename);
            }
        }

        //-----------------------------------------------------------------------------
        // ImportFromLandXML: importa dati da cartella ascii (punti LandXML)
        //-----------------------------------------------------------------------------
        public override bool importFromLandXML(string filename)
        {
            // Needs the ImportLandXML settings object; without it nothing is read and false is
            // returned.
            csiImportLandXML current = getObject(ot.ImportLandXML, 1) as csiImportLandXML;
            if (object.Equals(current, null)) return false;
            LandXML l = new LandXML();
            // Each point read becomes a topographic point with its name and its x, y, z as read.
            // True is returned whenever the settings object exists.
            l.read(filename, current.punti, false, false);
            foreach (LandXML.CgPoint p in l.points)
                csiPuntoTopografico.add(this, p.name, new point3D(p.x, p.y, p.z));
            return true;
        }
        // Inizializza il database esistente
        public override void checkConvertFromOldFile()
        {
            // Files named "default" are never converted.
            if (getActiveFileName(2).Equals("default")) return;
            // Conversion runs when file info is missing or its appVersion, read as a 16-bit
            // integer, is below 2020.
            if ((getFileInfo() == null) || Convert.ToInt16(getFileInfo().appVersion) < 2020)
            {
                csiTerritorio territorio = (csiTerritorio)getTerritorio();
                territorio.trasformTerritorio();
                // Area and pipe polylines and well points are transformed relative to the
                // terrain's vertex 0 with factor 0.01; topographic points use factor 1.
                trasformMultilinea(0, (int)ot.AreaConsumo, territorio.getX(0), territorio.getY(0), 0.01);
                trasformMultilinea(0, (int)ot.Condotta, territorio.getX(0), territorio.getY(0), 0.01);
                trasformPoints((int)ot.PozzettoAcquedotto, territorio.getX(0), territorio.getY(0), 0.01);
                trasformPoints((int)ot.PuntoTopografico, territorio.getX(0), territorio.getY(0), 1);
                // I dataset non sono mai in estensione csv e quindi non serve trasformarli
                loadFromDefault((int)ot.GraficaCsi);  // grafiche profili
                loadFromDefault((int)ot.GraficaMisura); // misure
                // Crea stili
                applyVar((int)ot.PuntoTopografico, "Stile", "PuntoTopografico");
                applyVar((int)ot.AreaConsumo, "Stile", "AreaConsumo");
                applyVar((int)ot.Condotta, "Stile", "Condotta");
                applyVar((int)ot.PozzettoAcquedotto, "Stile", "PozzettoAcquedotto");
                // Aggiungo automatismi
                csiAcquedotto acq = getObject(ot.Acquedotto, 1) as csiAcquedotto;
                if (acq != null)
                {
                    // Converted files get automatic well height, length and slope calculation
                    // switched on, and bConverted is set.
                    acq.pozzHautom = true;
                    acq.LungCalcAutom = true;
                    acq.PendCalcAutom = true;
                }
                bConverted = true;
                csiActionCommand.ShowMessage(this, this, "File convertito nel formato 2022");
            }
        }
        // Registra gli oggetti del gestionale rete di acquedotto
        public override void registerObjects()
        {
            // Base types are registered first, then the network types, several with a catalogue
            // category and a default typology name.
            base.registerObjects();

            registerObject(new csiAcquedotto(this));
            registerObject(new csiGeneraAcquedotto(this));
            registerObject(new csiPozzettoAcquedotto(this));
            registerObject(new csiApparecchiatura(this), "Materiali.apparecchiature.sfiati", "SF-DN50");
            registerObject(new csiPezzoSpeciale(this), "Materiali.tubazioni.pezzispeciali", "PezzoSpeciale.default");
            registerObject(new csiBloccoAncoraggio(this), "Manufatti.blocchiancoraggio", "BloccoAncoraggio.default");
            registerObject(new csiPompa(this), "Materiali.apparecchiature.pompe", "Pompa.Default");
            registerObject(new csiSerbatoioAcquedotto(this), "Manufatti.Serbatoi", "Serbatoio");
            registerObject(new csiVerticeCondotta(this), "Territorio.punti", "VerticeInterno.default");
            registerObject(new csiIdranteAntincendioEsterno(this), "Materiali.idranti.esterni", "Idrante sprasuolo-DN50-2x45");
            registerObject(new csiAllacciamentoAcquedotto(this), "Aree", "");
            registerObject(new csiCalcoloReteAcquedotto(this));
            registerObject(new csiProgettoReteAcquedotto(this));
            registerObject(new csiVoceConfronto(this));
            registerObject(new csiProfiloConsumoIdrico(this));
            // wizardData is cleared before the subcomponents register and recreated after
            // createDataSet, so it always ends as a new csiWizardDataAcqNet.
            if (wizardData != null)
                wizardData = null;
            foreach (ISubComponent t in subComponents)
            {
                if (!object.Equals(t, null))
                {
                    t.setComponent(this);          // Imposta il riferimento di appartenenza del componente (questo oggetto ha lo stesso codice univoco del file csi)
                    t.registerObjects();
                }
            }
            // createDataSet runs after both this component's registrations and those of every
            // subcomponent.
            createDataSet();
            if (wizardData == null)
                wizardData = new csiWizardDataAcqNet(this);
            // warnings is recreated on every registration; makeNet adds its notes to it.
            warnings = new List<csiObjectMsgLink>();
        }

        //---------------------------------------------------------------------------------------------
        // override getObject: override per creare cataloghi tipologie
        //---------------------------------------------------------------------------------------------
        public override csiObject getObject(int ot_type, int index, bool bInit)
        {
            // Factory for this module's types. Each listed type gets its own class, some with
            // bInit, and csiProfiloConsumoIdrico always with true. Other types go to the base, and
            // every non-null result gets a data row.
            csiObject o;
            switch (ot_type)
            {
                case (int)ot.Acquedotto:
                    o = new csiAcquedotto(this, index);
                    break;
                case (int)ot.GeneraAcquedotto:
                    o = new csiGeneraAcquedotto(this, index);
                    break;
                case (int)ot.PozzettoAcquedotto:
                    o = new csiPozzettoAcquedotto(this, index);
                    break;
                case (int)ot.Apparecchiatura:
                    o = new csiApparecchiatura(this, index, bInit);
                    break;
                case (int)ot.BloccoAncoraggio:
                    o = new csiBloccoAncoraggio(this, index, bInit);
                    break;
                case (int)ot.PezzoSpeciale:
                    o = new csiPezzoSpeciale(this, index, bInit);
                    break;
                case (int)ot.Pompa:
                    o = new csiPompa(this, index, bInit);
                    break;
                case (int)ot.SerbatoioAcquedotto:
                    o = new csiSerbatoioAcquedotto(this, index, bInit);
                    break;
                case (int)ot.VerticeCondotta:
                    o = new csiVerticeCondotta(this, index);
                    break;
                case (int)ot.CalcoloReteAcquedotto:
                    o = new csiCalcoloReteAcquedotto(this, index);
                    break;
                case (int)ot.ProgettoReteAcquedotto:
                    o = new csiProgettoReteAcquedotto(this, index);
                    break;
                case (int)ot.IdranteAntincendioEsterno:
                    o = new csiIdranteAntincendioEsterno(this, index, bInit);
                    break;
                case (int)ot.Allacciamento:
                    o = new csiAllacciamentoAcquedotto(this, index);
                    break;
                case (int)ot.ProfiloConsumoIdrico:
                    o = new csiProfiloConsumoIdrico(this, index, true);
                    break;
                default:
                    o = base.getObject(ot_type, index, bInit);
                    break;
            }

            if (!object.Equals(o, null)) o.createDataRow();

            return o;
        }

        //---------------------------------------------------------------------------------------------
        // checkProgetto: inizializza il modello progetto della rete di acquedotto
        //---------------------------------------------------------------------------------------------
        public bool checkProgetto()
        {
            // Loads terrain, main object and design settings, then computes Hmax. It returns true
            // in every case.
            territorio = getTerritorio() as csiTerritorio;
            acquedotto = getObject(ot.Acquedotto, 1) as csiAcquedotto;
            progetto = getObject(ot.ProgettoReteAcquedotto, 1) as csiProgettoReteAcquedotto;
            calcHmax();
            return true;
        }

        // Restituisce le condotte oggetto del progetto
        public csiObject[] getCondotteRete()
        {
            csiObject[] list = null;

            // The selection text picks the pipe set: "Tutta la rete" gives all pipes, "Esplora
            // dati" the Progetto "Condotta" entries resolved by Link, and "profilo <name>" that
            // profile's elements. Any other text returns null.
            string s = csiParser.resolve(this, "ProgettoReteAcquedotto.Selezione");
            // i.e. Tutta la rete, Esplora dati, profilo: profilo in esame
            if (s.Equals("Tutta la rete"))
            {
                list = getObjects(ot.Condotta);
            }
            else if (s.Equals("Esplora dati"))
            {
                // Entries whose Link resolves to nothing leave null slots in the array.
                csiObject[] objs = getObjects(ot.Progetto, "TipoElemento", "Condotta");
                if (!object.Equals(objs, null) && objs.Length > 0)
                {
                    list = new csiObject[objs.Length];
                    for (int i = 1; i <= objs.Length; i++)
                    {
                        list[i - 1] = csiObjectLink.getCsiObject(this, objs[i - 1].Link);
                    }
                }
            }
            else if (s.StartsWith("profilo "))
            {
                // "profilo " is 8 characters long, so "profilo P1" looks up the profile named
                // "P1".
                csiProfilo profilo = getObject(ot.Profilo, "Nome", s.Substring(8)) as csiProfilo;
                if (profilo != null)
                {
                    list = new csiObject[profilo.Elementi.Length];
                    for (int i = 1; i <= profilo.Elementi.Length; i++)
                    {
                        list[i - 1] = getObject(profilo.Elementi[i - 1].ot_type, "ID", profilo.Elementi[i - 1].objID.ToString());
                    }
                }
            }
            return list;
        }

        // Calcola la pressione massima
        public void calcHmax()
        {
            // Hmax is the highest H among "presa" wells, starting from 0: heads 110 and 95 give
            // 110. With no wells it stays 0.
            progetto.Hmax = 0;
            csiObject[] list = getObjects(ot.PozzettoAcquedotto);
            if (object.Equals(list, null)) return;

            foreach (csiPozzettoAcquedotto p in list)
            {
                if (p.Funzione.Equals("presa") && p.H > progetto.Hmax)
                    progetto.Hmax = p.H;
            }
        }


        // Dimensionamento pozzetti
        private int addPozzettiInProfiloPerProgressiva(csiProfilo profilo, double passo, double Lmin, string tipologia)
        {
            // Places "ispezione" wells along a profile every passo. It ends with a well at the
            // full length when that point lies more than Lmin past the last well placed.
            double lungh = profilo.getLunghezza(0);
            int nPozzetti = 0;

            if (lungh > 0 && passo > 0)
            {
                double lastProgAdd = 0;
                // Convert.ToInt32 rounds to nearest, half to even. Length 95 and passo 20 give
                // 4.75 → 5, so npozzo is 6 and wells go at 0, 20, 40, 60 and 80. The sixth pass
                // checks the end: 95 − 80 = 15 > 10, so one more well goes at 95.
                int npozzo = Convert.ToInt32(lungh / passo) + 1;
                if (npozzo > 1)
                {
                    for (int j = 1; j <= npozzo; j++)
                    {
                        double prg;
                        csiObject obj = null;
                        double i = (j - 1) * passo;
                        // On the last pass the step position is replaced by the profile end. If no
                        // element is found there, the loop stops.
                        if (j == npozzo || i > lungh)
                        {
                            if (lungh - lastProgAdd > Lmin)
                            {
                                obj = profilo.getElemByProg(lungh, out prg);
                                if (obj == null)
                                    break;
                                point3D p = csiRappresentazioneMultiLinea.getPointByProg(obj as csiProduct, prg, false);
                                csiPozzettoAcquedotto pp = csiPozzettoAcquedotto.add(this, p, obj.getLink(), "p" + prg.ToString("0"));
                                pp.Funzione = "ispezione";
                                pp.Tipologia = tipologia;
                                nPozzetti++;
                            }
                            break;
                        }
                        // Each step finds the element and its local progressive, and the well is
                        // named "p" plus that progressive rounded to an integer.
                        obj = profilo.getElemByProg(i, out prg);
                        if (obj != null)
                        {
                            point3D p = csiRappresentazioneMultiLinea.getPointByProg(obj as csiProduct, prg, false);
                            csiPozzettoAcquedotto pp = csiPozzettoAcquedotto.add(this, p, obj.getLink(), "p" + prg.ToString("0")); // Aggiungo il pozzetto se la distanza
                            pp.Funzione = "ispezione";
                            pp.Tipologia = tipologia;
                            nPozzetti++;
                            lastProgAdd = i;
                        }
                    }
                }
            }
            return nPozzetti;
        }

        // Dimensionamento pozzetti
        private int addPozzettiInCondotta(csiObject[] elements, csiProduct elem, int criterio, double passo, int pos, double Lmin, double progIni, string tipologia)
        {
            // criterio selects placement: 1 for uniform steps, 2 for ends and inner vertices, 3
            // for ends only, 4 for inner vertices only. Other values place nothing.
            double delta = 1; // distanza entro la quale si riconosce la convergenza tra elementi
            int n = 0;
            point3D p = null;
            csiPozzettoAcquedotto pozz = null;
            double lungh = elem.getLunghezza();
            int nv = csiRappresentazioneMultiLinea.getNumVertex(elem);

            // Progressiva uniforme
            if (criterio == 1 && passo > 0)
            {
                // Uniform steps start at 0 and stop past the pipe length. Length 95 with passo 20
                // gives npozzo 6 and wells at 0, 20, 40, 60 and 80, because the 100 step lies
                // beyond the pipe.
                int npozzo = Convert.ToInt32(lungh / passo) + 1;
                if (npozzo > 1)
                {
                    for (int i = 1; i <= npozzo; i++)
                    {
                        double j = (i - 1) * passo;
                        if (j > lungh) break;
                        p = csiRappresentazioneMultiLinea.getPointByProg(elem, j, false);
                        pozz = csiPozzettoAcquedotto.add(this, p, elem.getLink(), "p" + j.ToString("0"));
                        // Aggiungo il pozzetto se la distanza
                        if (!object.Equals(pozz, null))
                        {
                            pozz.Funzione = "ispezione";
                            pozz.Tipologia = tipologia;
                            n++;
                        }
                    }
                }
            }
            // Assi
            if (criterio == 2 || criterio == 3)
            {
                // At an end where no other element converges within delta, the well links to the
                // pipe end "<link>.I". At a shared end, a well is added only if none lies within
                // 1. findElements then links that well to every converging pipe, so a junction
                // gets one well however many of its pipes are processed.
                p = csiRappresentazioneMultiLinea.getVertex(elem, 1);
                if (csiRappresentazioneMultiLinea.getConvergentElements(elements, p, delta, elem.Nome).Length == 0)
                {
                    pozz = csiPozzettoAcquedotto.add(this, new point3D(p.x, p.y, p.z), elem.getLink() + ".I", "");
                    if (!object.Equals(pozz, null))
                    {
                        pozz.Funzione = "ispezione";
                        pozz.Tipologia = tipologia;
                        n++;
                    }
                }
                else if (object.Equals(getNearestElemento(ot.PozzettoAcquedotto, p, 1), null))
                {
                    pozz = csiPozzettoAcquedotto.add(this, new point3D(p.x, p.y, p.z), "", "");
                    if (!object.Equals(pozz, null))
                    {
                        pozz.findElements();
                        pozz.Funzione = "ispezione";
                        pozz.Tipologia = tipologia;
                        n++;
                    }
                }
            }
            if (criterio == 2 || criterio == 3)
            {
                // The same rule applies at the last vertex, using ".E".
                p = csiRappresentazioneMultiLinea.getVertex(elem, nv);
                if (csiRappresentazioneMultiLinea.getConvergentElements(elements, p, delta, elem.Nome).Length == 0)
                {
                    pozz = csiPozzettoAcquedotto.add(this, new point3D(p.x, p.y, p.z), elem.getLink() + ".E", "");
                    if (!object.Equals(pozz, null))
                    {
                        pozz.Funzione = "ispezione";
                        pozz.Tipologia = tipologia;
                        n++;
                    }
                }
                else if (object.Equals(getNearestElemento(ot.PozzettoAcquedotto, p, 1), null))
                {
                    pozz = csiPozzettoAcquedotto.add(this, new point3D(p.x, p.y, p.z), "", "");
                    if (!object.Equals(pozz, null))
                    {
                        pozz.findElements();
                        pozz.Funzione = "ispezione";
                        pozz.Tipologia = tipologia;
                        n++;
                    }
                }
            }
            // Su vertici
            if (criterio == 2 || criterio == 4)
            {
                // Inner vertices 2 to nv-1 get wells named "v<index>"; a two-vertex pipe gets
                // none.
                for (int i = 2; i < nv; i++)
                {
                    p = csiRappresentazioneMultiLinea.getVertex(elem, i);
                    pozz = csiPozzettoAcquedotto.add(this, new point3D(p.x, p.y, p.z), elem.getLink(), "v" + i.ToString());
                    if (!object.Equals(pozz, null))
                    {
                        pozz.Funzione = "ispezione";
                        pozz.Tipologia = tipologia;
                        n++;
                    }
                }

            }
            return n;
        }


        // Posizionamento pozzetti con sfiato
        public void posizionamentoSfiati(bool bEsploraDati)
        {
        }

        // Posizionamento pozzetti con scarico
        public void posizionamentoScarichi(bool bEsploraDati)
        {
        }

        // Posizionamento pozzetti con blocchi di ancoraggio
        public void posizionamentoBlocchiAncoraggio(bool bEsploraDati)
        {
            // Anchor blocks are considered at the inner vertices of enabled pipes. checkProgetto
            // runs first because checkBloccoInterno reads progetto and territorio.
            csiObject[] l = getObjects(ot.Condotta);
            if (object.Equals(l, null)) return;
            // Verifico il modello
            this.checkProgetto();
            this.clearMessages();
            foreach (csiCondotta c in l)
            {
                // Calcolo blocchi intermedi
                if (c.Disabilitato)
                    continue;
                int nv = csiRappresentazioneMultiLinea.getNumVertex(c);
                if (nv > 2)
                    for (int i = 2; i <= nv - 1; i++)
                    {
                        checkBloccoInterno(c, i);
                    }
            }
        }

        // Posizionamento pozzetti
        public List<csiObjectMsgLink> posizionamento_pozzetti(int mode)
        {
            int tot = 0;
            clearMessages();
            // Verifico il modello
            if (!this.checkProgetto())
            {
                addError("Impossibile inizializzare il progetto");
                return messages;
            }
            // The PosizionePozzetti text maps to criterio 1 to 4. Unmatched text leaves 0, which
            // places nothing.
            int criterio = 0;
            if (progetto.PosizionePozzetti.Contains("Progressiva"))
                criterio = 1;
            else if (progetto.PosizionePozzetti.Equals("Tutti i vertici"))
                criterio = 2;
            else if (progetto.PosizionePozzetti.Contains("estremità"))
                criterio = 3;
            else if (progetto.PosizionePozzetti.Contains("interni"))
                criterio = 4;

            // Selezione picks the scope. Text containing neither of the first two phrases is
            // treated as a profile description.
            int rete = 0;
            if (progetto.Selezione.Contains("Tutta la rete"))
                rete = 1;
            else if (progetto.Selezione.Contains("Esplora dati"))
                rete = 2;
            else
                rete = 3;

            if (rete == 1)
            {
                // getCondotteRete reads the selection again through the parser and matches "Tutta
                // la rete" exactly. A null or empty result is reported as no pipes.
                csiObject[] l = getCondotteRete();
                if (object.Equals(l, null) || l.Length == 0)
                {
                    addError("Non sono presenti condotte");
                    return messages;
                }
                foreach (csiCondotta c in l)
                {
                    if (!c.Disabilitato)
                        tot += addPozzettiInCondotta(l, c, criterio, progetto.PassoPozzetti, 0, 10, 0.0, progetto.TipologiaPozzetto);
                }

            }
            else if (rete == 2)
            {
                addMessage("Funzionalità 'esplora rete' non supportata");
            }
            else if (rete == 3)   // Profilo in esame
            {
                // The profile is found by a Descrizione equal to the whole Selezione text.
                csiProfilo profilo = getObject(ot.Profilo, "Descrizione", progetto.Selezione) as csiProfilo;
                if (profilo != null)
                {
                    csiObject[] l = profilo.getObjects();
                    if (object.Equals(l, null) || l.Length == 0)
                    {
                        addError("Non sono presenti condotte nel profilo");
                        return messages;
                    }

                    // Only the exact text "Progressiva" uses the profile-wide placement; any other
                    // text places wells pipe by pipe.
                    if (progetto.PosizionePozzetti.Equals("Progressiva"))
                    {
                        tot += addPozzettiInProfiloPerProgressiva(profilo, progetto.PassoPozzetti, 10.0, progetto.TipologiaPozzetto);
                    }
                    else if (l != null && l.Length > 0)
                    {
                        foreach (csiCondotta c in l)
                        {
                            if (!c.Disabilitato)
                                tot += addPozzettiInCondotta(l, c, criterio, progetto.PassoPozzetti, 0, 10, 0.0, progetto.TipologiaPozzetto);
                        }
                    }
                    else
                    {
                        addError("Non sono presenti condotte nel profilo");
                        return messages;
                    }
                }
                else
                    addError("Il profilo è inesistente");

            }
            if (tot > 0)
                addMessage("Inseriti " + tot.ToString() + " pozzetti");
            return messages;

        }



        public bool checkBloccoInterno(csiCondotta c, int vertice)
        {
            // A block is added at a vertex only when three tests pass: deflection above
            // DevAngolareMin, thrust above Rmin, and a block length for the required weight longer
            // than twice the diameter. Every vertex that passes the angle test leaves a message.
            double angolo = Math.Abs(csiRappresentazioneMultiLinea.getRotZVertex(c, vertice, 3));
            // Controllo se ho superato il limite sulla deviazione angolare sennò esco
            if (angolo <= progetto.DevAngolareMin)
                return false;

            // The angle is in degrees, so 30 becomes 0.5236 radians.
            double angoloRad = angolo * Math.PI / 180;
            // c.diametro is divided by 1000 here and multiplied back by 1000 for the thrust call.
            // 200 becomes 0.2, so the block length threshold below is 0.4.
            double Diametro = c.diametro / 1000;
            point3D p = c.getVertex(vertice);
            // z is the terrain level minus the vertex's own z, used as depth. terr keeps the
            // vertex z.
            double z = territorio.getZ(p.x, p.y, uSdM.m, false) - p.z;  // Profondità
            double terr = p.z;
            // H = (Hmax − depth) × kPc, so Hmax 80, depth 1.5 and kPc 1.2 give 94.2.
            double H = (progetto.Hmax - z) * progetto.kPc;

            double F = BloccoAncoraggio.calcSpintaCurvaPlanimetrica(Diametro * 1000, H, angoloRad);
            // Controllo se ho superato il limite sul raggio di origine sennò esco

            if (F <= progetto.Rmin)
            {
                addMessage("Vertice condotta: " + c.Nome + "." + vertice.ToString() + " Rmin=" + progetto.Rmin.ToString("0.##"));
                return false;
            }

            // calcolo le dimenzioni minime del blocco
            double Wmin = progetto.etaSc * F / progetto.f;
            // The required weight Wmin is etaSc × F / f. A block is inserted only when its
            // rectangular length for that weight exceeds 2 × diameter.
            if (BloccoAncoraggio.getLunghezzaBloccoRettangolare(Wmin, terr) > 2 * Diametro)
            {
                addMessage("Vertice condotta: " + c.Nome + "." + vertice.ToString() + " Wmin=" + Wmin.ToString("0.##") + " blocco INSERITO");
                csiBloccoAncoraggio.add(this, c, vertice);
                return true; // blocco inserito
            }
            addMessage("Vertice condotta: " + c.Nome + "." + vertice.ToString() + " Wmin=" + Wmin.ToString("0.##"));
            return false;
        }


        public csiBloccoAncoraggio checkBloccoEsterno(csiCondotta[] list)
        {
            return null;
        }




        public void definisciProfili()
        {
        }

        // Aggionamenti dei valori delle erogazioni dei pozzetti
        public void aggiornaErogazionePozzetti(bool bEsploraDati)
        {
            // checkProgetto runs first, then each "erogazione" well's Q is replaced with its own
            // calcQ result.
            checkProgetto();
            csiObject[] l = getObjects(ot.PozzettoAcquedotto, "Funzione", "erogazione");
            if (l != null)
            {
                foreach (csiPozzettoAcquedotto p in l)
                {
                    p.setVar("Q", p.calcQ());
                }
            }
        }

        // Calcolo le erogazioni dei pozzetti per default
        public void calcolaErogazionePozzetti(bool bEsploraDati)
        {
        }


        // Salvo Epanet inp
        public bool SaveAsEpanetInp(string filename)
        {
            // Messages are cleared so that the error count checked below reflects only this
            // export.
            clearMessages();
            EPANET ep = makeModelEPANET();
            string[] content = null;
            try
            {
                content = ep.getAsInpFile();
            }
            catch (Exception) { return false; }
            // An error logged while building, such as a zero roughness coefficient, blocks
            // writing, and false is returned.
            if (getCountMessages(csiObjectMsgLink.Tipo.error) > 0) return false;
            if (content != null) System.IO.File.WriteAllLines(filename, content);
            return true;
        }

        // Importazione da Epanet Inp
        public bool ImportFromEpanetInp(string filename)
        {
            // ReadAllLines runs outside the try, so a missing or unreadable file raises to the
            // caller. Failures in import or fill return false.
            string[] content = System.IO.File.ReadAllLines(filename);
            if (content != null)
            {
                EPANET ep = new EPANET();
                try
                {
                    ep.import(content);
                    fill(ep);
                }
                catch (Exception) { return false; }
                return true;
            }
            return false;
        }

        private void fill(EPANET ep)
        {
            // When EPANET reports a bounding box, the terrain outline becomes that rectangle, with
            // corners scaled by 100.
            point2D[] box = ep.getBoundingBox();
            if (box != null)
            {
                territorio = getTerritorio() as csiTerritorio;
                if (territorio != null)
                {
                    List<point3D> pts = new List<point3D>();
                    // Corners go counter-clockwise from the lower-left: (x0,y0), (x1,y0), (x1,y1),
                    // (x0,y1).
                    pts.Add(new point3D(box[0].x * 100, box[0].y * 100));
                    pts.Add(new point3D(box[1].x * 100, box[0].y * 100));
                    pts.Add(new point3D(box[1].x * 100, box[1].y * 100));
                    pts.Add(new point3D(box[0].x * 100, box[1].y * 100));
                    territorio.saveCoords(0, pts.ToArray());
                }
            }
            getAcquedotto();
            calcOptions = getObject(ot.CalcoloReteAcquedotto, 1) as csiCalcoloReteAcquedotto;
            // Leggo le tubazioni
            clearData(ot.Pompa);
            // Pumps, apparatus typologies, pipes, wells, tanks, curves, controls, patterns and
            // network elements are all cleared before the import rebuilds them.
            clearData(ot.TipologiaApparecchiatura);
            clearData(ot.Condotta);
            clearData(ot.PozzettoAcquedotto);
            clearData(ot.SerbatoioAcquedotto);
            clearData(ot.RPCurva);
            clearData(ot.RPControllo);
            clearData(ot.RPPattern);
            clearData(ot.ElementoRete);

            // Create tipologia
            foreach (EPANET.Pipe p in ep.pipes)
            {
                point3D[] pts = ep.getLinkPolyline(p.Node1, p.Node2);
                if (pts == null) continue;
                double D = p.Diameter;
                double Ks = p.Roughness;
                // Each pipe gets its own typology under the next free "EPA-DN<D>_" name. The
                // typology size argument is D / 10, so D 200 gives 20.
                string nt = getNextName((int)ot.TipologiaProdotto, "EPA-DN" + D.ToString() + "_");
                checkCategoriaTipologia("Materiali.tubazioni", "Kgs;kms;kcb;kck;kcw;khz", 1, "Circolare");
                csiTipologia.add(this, nt, "Import da EPANET", "Condotta",
                    "Materiali.tubazioni", "Circolare", 0, 0, D / 10, 0);
                // The pipe keeps the EPANET ID as its name, its polyline scaled by 100, and
                // MinorLoss as Kv.
                csiCondotta c = csiCondotta.add(this, p.ID, point3D.toScale(pts, 100));
                c.Kv = p.MinorLoss;
            }
            // Curves, simple controls, rule-based controls and patterns are copied before the
            // pumps that may refer to them.
            csiRPCurva.fill(this, ep.curves);
            foreach (EPANET.Control control in ep.controls)
            {
                csiRPControllo.add(this, "Simple", control.Description);
            }
            foreach (EPANET.Rule rule in ep.rules)
            {
                csiRPControllo.add(this, "Rule-Based", rule.Description);
            }
            csiRPPattern.fill(this, ep.patterns);
            foreach (EPANET.Pump p in ep.pumps)
            {
                point3D[] pts = ep.getLinkPolyline(p.Node1, p.Node2);
                if (pts == null) continue;
                csiCondotta c = csiCondotta.add(this, p.ID, point3D.toScale(pts, 100));
                // Pumps become pipes too. When the polyline has fewer than 3 points expandVertex
                // is called, and the pump is then attached at position "2".
                if (pts.Length < 3) csiRappresentazioneMultiLinea.expandVertex(c);
                csiPompa.add(this, p.ID, c.getLink(), "2");
            }
            // Valves become plain pipes; no valve object is created for them.
            foreach (EPANET.Valve p in ep.valves)
            {
                point3D[] pts = ep.getLinkPolyline(p.Node1, p.Node2);
                if (pts == null) continue;
                csiCondotta c = csiCondotta.add(this, p.ID, point3D.toScale(pts, 100));
                if (pts.Length < 3) csiRappresentazioneMultiLinea.expandVertex(c);
            }
            // Create nodi
            foreach (EPANET.Junction jun in ep.junctions)
            {
                csiPozzettoAcquedotto p = null;
                csiPuntoTopografico.add(this, "", new point3D(jun.x, jun.y, jun.Elevation));
                // Junctions with a non-zero BaseDemand become "erogazione" wells with that demand,
                // and the others become "ispezione" wells. findElements then attaches each well to
                // the imported pipes.
                if (jun.BaseDemand != 0)
                    p = csiPozzettoAcquedotto.add(this, jun.ID, jun.x * 100, jun.y * 100, 0, "erogazione", 0, jun.BaseDemand);
                else
                    p = csiPozzettoAcquedotto.add(this, jun.ID, jun.x * 100, jun.y * 100, 0, "ispezione", 0, 0);
                // Attacco ai suoi elementi
                p.findElements();
            }
            foreach (EPANET.Reservoir r in ep.reservoirs)
            {
                // Reservoirs become "presa" wells, with Head passed where junction wells pass 0.
                csiPozzettoAcquedotto.add(this, r.ID, r.x * 100, r.y * 100, 0, "presa", r.Head, 0);
            }
            foreach (EPANET.Tank jun in ep.tanks)
            {
                csiPuntoTopografico.add(this, "", new point3D(jun.x, jun.y, jun.Elevation));
                // Tanks become a topographic point at their elevation plus a tank object at the
                // scaled position.
                csiSerbatoioAcquedotto.add(this, jun.ID, jun.x * 100, jun.y * 100, 0);
            }

        }


        // Crea modello di epanet
        private EPANET makeModelEPANET()
        {
            // The shared fields are loaded before the helpers run. makeOptionsEPANET must come
            // before makeModelPipesEPANET, because the latter picks the roughness parameter from
            // HEAD_LOSS.
            territorio = getTerritorio() as csiTerritorio;
            calcOptions = getObject(ot.CalcoloReteAcquedotto, 1) as csiCalcoloReteAcquedotto;
            condotte = getObjects(ot.Condotta);
            pozzetti = getObjects(ot.PozzettoAcquedotto);

            epanet = new EPANET();
            epanet.title = "EXPORT FROM EVNOVO ACQUEDOTTI: " + getActiveFileName();
            makeOptionsEPANET();
            makeModelPipesEPANET();
            return epanet;
        }

        // Aggiunge opzioni a epanet
        private void makeOptionsEPANET()
        {
            // Flow units are fixed to litres per second. HEAD_LOSS follows the formula text:
            // "Hazen" gives "H-W", "Darcy" gives "D-W", and anything else gives "C-M".
            epanet.options.UNITS = "LPS";
            if (calcOptions.Formula.Contains("Hazen"))
                epanet.options.HEAD_LOSS = "H-W";
            else if (calcOptions.Formula.Contains("Darcy"))
                epanet.options.HEAD_LOSS = "D-W";
            else
                epanet.options.HEAD_LOSS = "C-M";
            // Fixed solver settings: 40 trials, accuracy 0.001, emitter exponent 0.5, a 24-hour
            // duration and a 1-hour hydraulic step.
            epanet.options.TRIALS = 40;
            epanet.options.ACCURACY = 0.001;
            epanet.options.EMITTENT_EXPONENT = 0.5;
            epanet.options.DURATION = "24:00";
            epanet.options.HYDRAULIC_TIMESTEP = "1:00";
        }
        // Trova il nodo con caratteristiche definite
        private csiObject findNearestElementi(point3D pt, double prec)
        {
            // Looks for a well first, then a tank, then a pumping station within prec of the
            // point; the first hit wins.
            csiObject o = csiPozzetto.find(this, ot.PozzettoAcquedotto, pt, prec);
            if (o == null)
                o = csiSerbatoioAcquedotto.find(this, ot.SerbatoioAcquedotto, pt, prec);
            if (o == null)
                o = csiSollevamento.find(this, ot.Sollevamento, pt, prec);
            return o;
        }
        // Crea le condotte di epanet
        private void makeModelPipesEPANET()
        {
            int npipe = 0;

            // Roughness parameter by head-loss model: "H-W" uses "Khw", "C-M" uses "Kms", "D-W"
            // uses "Kcw".
            string coeff = "";
            if (epanet.options.HEAD_LOSS == "H-W")
                coeff = "Khw";
            else if (epanet.options.HEAD_LOSS == "C-M")
                coeff = "Kms";
            else if (epanet.options.HEAD_LOSS == "D-W")
                coeff = "Kcw";

            if (condotte != null)
            {
                foreach (csiObject o in condotte)
                {
                    npipe++;
                    // prec is subtracted from node elevation; existing junctions and nearby
                    // elements are searched within 0.1.
                    double prec = 0.1;
                    csiObject nc = null;
                    csiCondotta c = o as csiCondotta;
                    c.coords = c.loadCoords(0);
                    string lk = "";
                    // Altezza del profilo 
                    double h = c.getTipologia().Forma2D.getAltezza(uSdM_L.m);
                    // Gestico casi particolari di altezza nulla
                    if (h == 0)
                    {
                        addWarning("Il progetto della condotta: " + c.Nome + " ha altezza nulla");
                    }
                    // A zero coefficient ends the whole export at this pipe, and SaveAsEpanetInp
                    // then sees the error and writes nothing.
                    double coeff_val = c.getTipologia().getParameter(coeff);
                    if (coeff_val == 0)
                    {
                        addError("coefficiente di scabrezza non corretto nella condotta: " + c.Nome);
                        return;
                    }
                    point3D pt1 = csiRappresentazioneMultiLinea.getFirstVertex(c);
                    if (!object.Equals(pt1, null))
                    {
                        double terr = territorio.getZ(pt1.x, pt1.y, uSdM.m, false);
                        // Node elevation is terrain minus vertex z minus shape height minus prec:
                        // terrain 100, z 1.5 and height 0.3 give 98.1.
                        double pr = terr - pt1.z - h - prec;
                        double ddd = 0;
                        string den = "";
                        lk = "";
                        // An EPANET junction already within 0.1 is reused. Only when none exists
                        // is a node created and its coordinate added.
                        string ps = epanet.findJunction(pt1.x, pt1.y, 0.1);
                        if (ps.Equals(""))
                        {
                            nc = findNearestElementi(pt1, 0.1);
                            if (nc != null)
                            {
                                ps = nc.getVarS("Nome");
                                lk = nc.getLinkName();
                                if (nc.csiType() == (int)ot.PozzettoAcquedotto)
                                {
                                    // An "erogazione" well becomes a junction with its Q as
                                    // demand, a "presa" well a reservoir at its H, and any other
                                    // well a zero-demand junction. A tank becomes a tank with
                                    // diameter 0 and levels 0, 5 and 5.
                                    if (nc.getVarS("Funzione").Equals("erogazione"))
                                    {
                                        ddd = nc.getVarD("Q");
                                        epanet.addJunction(ps, pr, ddd, den, lk);
                                    }
                                    else if (nc.getVarS("Funzione").Equals("presa"))
                                    {
                                        double H = nc.getVarD("H");
                                        epanet.addReservoir(ps, H, den, lk);
                                    }
                                    else
                                        epanet.addJunction(ps, pr, 0, "", lk);
                                }
                                else if (nc.csiType() == (int)ot.SerbatoioAcquedotto)
                                {
                                    double TankDiamater = 0;
                                    double MinLevel = 0;
                                    double MaxLevel = 5;
                                    double InitLevel = 5;
                                    epanet.addTank(ps, pr, TankDiamater, MinLevel, MaxLevel, InitLevel, 0, "", lk);
                                }
                            }
                            else
                            {
                                // Without a nearby element the node is named after the pipe
                                // counter: the third pipe's start is "3i" and its end "3e".
                                ps = npipe.ToString() + "i";
                                lk = c.getLinkName();
                                epanet.addJunction(ps, pr, 0, "", lk);
                            }
                            epanet.addCoord(ps, pt1.x, pt1.y);
                        }
                        double topq = terr - c.coords[0].z;
                        lk = "";

                        point3D pt2 = csiRappresentazioneMultiLinea.getLastVertex(c);
                        if (!object.Equals(pt2, null))
                        {
                            double terr2 = territorio.getZ(pt2.x, pt2.y, uSdM.m, false);
                            double pr2 = terr2 - pt2.z - h - prec;
                            double ddd2 = 0;
                            string den2 = "";
                            string ps2 = epanet.findJunction(pt2.x, pt2.y, 0.1);
                            if (ps2.Equals(""))
                            {
                                nc = findNearestElementi(pt2, 0.1);
                                if (nc != null)
                                {
                                    ps2 = nc.getVarS("Nome");
                                    lk = nc.getLinkName();
                                    if (nc.csiType() == (int)ot.PozzettoAcquedotto)
                                    {
                                        if (nc.getVarS("Funzione").Equals("erogazione"))
                                        {
                                            ddd2 = nc.getVarD("Q");
                                            epanet.addJunction(ps2, pr2, ddd2, den2, lk);
                                        }
                                        else if (nc.getVarS("Funzione").Equals("presa"))
                                        {
                                            double H = nc.getVarD("H");
                                            epanet.addReservoir(ps2, H, den2, lk);
                                        }
                                        else
                                            epanet.addJunction(ps2, pr2, 0, "", lk);
                                    }
                                    else if (nc.csiType() == (int)ot.SerbatoioAcquedotto)
                                    {
                                        double TankDiamater = 0;
                                        double MinLevel = 0;
                                        double MaxLevel = 5;
                                        double InitLevel = 5;
                                        epanet.addTank(ps2, pr2, TankDiamater, MinLevel, MaxLevel, InitLevel, 0, "", lk);
                                    }
                                }
                                else
                                {
                                    ps2 = npipe.ToString() + "e";
                                    lk = c.getLinkName();
                                    epanet.addJunction(ps2, pr2, ddd2, den2, lk);
                                }
                                epanet.addCoord(ps2, pt2.x, pt2.y);
                            }
                            double bot2 = terr2 - c.coords[c.coords.Length - 1].z;
                            double KK = 1;
                            string StatusInit = "Open";

                            // A pump on the pipe turns the link into a pump. Its typology's curve
                            // points are added under the typology name, and the pump joins the two
                            // nodes; an empty curve adds no link for this pipe.
                            csiObject[] aa = getObjects(ot.Pompa, "Link", c.getLink());
                            if (!object.Equals(aa, null))
                            {
                                csiPompa pompa = aa[0] as csiPompa;
                                csiTipologia tipopompa = pompa.getTipologia();
                                if (!object.Equals(tipopompa, null))
                                {
                                    point2D[] cc = pompa.getCurva();
                                    if (cc.Length > 0)
                                    {
                                        for (int j = 1; j <= cc.Length; j++)
                                        {
                                            epanet.addCurve(tipopompa.Nome, cc[j - 1].x, cc[j - 1].y);
                                        }
                                        epanet.addPump(c.Nome, ps, ps2, 0, 0, "", c.getLinkName());
                                    }
                                }
                            }
                            else
                            {
                                // Without a pump, a "valvola" apparatus decides the link type. A
                                // butterfly valve ("farfalla") becomes a TCV valve with its DY and
                                // K; any other valve, or no valve, gives a plain pipe.
                                csiObject[] list = getObjectsFS(ot.Apparecchiatura, "Link='" + c.getLink() + "' AND Funzione LIKE 'valvola%'", "");
                                if (list != null && list.Length > 0)
                                {
                                    csiApparecchiatura oVal = list[0] as csiApparecchiatura;
                                    // DN is divided by 1000, so 150 becomes 0.15.
                                    double DY = oVal.getTipologia().getParameter("DN") / 1000.0;

                                    if (oVal.Funzione.Contains("farfalla"))
                                        epanet.addValve(c.Nome, ps, ps2, DY, "TCV", oVal.DY, oVal.K, c.getLinkName());
                                    else
                                    {
                                        // The pipe diameter is the outer diameter minus twice the
                                        // wall, so 200 and 10 give 180. Minor loss 1 and status
                                        // "Open" are fixed.
                                        double dtubo = c.diametro - 2 * c.spessore;

                                        epanet.addPipe(c.Nome, ps, ps2, c.Lunghezza, dtubo, coeff_val, KK, StatusInit, c.getLinkName());

                                    }
                                }
                                else
                                {
                                    double dtubo = c.diametro - 2 * c.spessore;
                                    epanet.addPipe(c.Nome, ps, ps2, c.Lunghezza, dtubo, coeff_val, KK, StatusInit, c.getLinkName());

                                }
                            }
                            // Origine and Recapito are overwritten with the node names chosen
                            // above.
                            c.Origine = ps;
                            c.Recapito = ps2;
                            // Inner vertices 2 to n-1 become EPANET vertices; the end points are
                            // already node coordinates.
                            for (int iv = 2; iv <= csiRappresentazioneMultiLinea.getNumVertex(c) - 1; iv++)
                            {
                                point3D pt = c.getVertex(iv);
                                if (!object.Equals(pt, null))
                                    epanet.addVertex(c.Nome, pt.x, pt.y);
                            }
                        }
                    }
                }
            }
        }
        // Retrieve risultati da epanet
        public void retrieveResultsEPANET(EPANET epanet)
        {
            // Needs the hydraulic simulation object. Its start date, plus the hours and minutes of
            // OraInizio, marks period zero.
            csiSimulazione sim = getObject(ot.SimulazioneIdrica, 1) as csiSimulazione;
            if (object.Equals(sim, null)) return;
            // Data di partenza
            DateTime dt = sim.DataInizio;
            // Aggiungo ore e minuti
            dt = dt.AddHours(ExtDateTime.getHours(sim.OraInizio));
            dt = dt.AddMinutes(ExtDateTime.getMinutes(sim.OraInizio));
            // Data e ora corrente
            DateTime nowdt = DateTime.Now;
            // Results go to a ".simul" file next to the active file, which is then reloaded into
            // the Simulazione data.
            string outfile = System.IO.Path.ChangeExtension(getActiveFileName(), "simul");
            TextWriter tw = File.CreateText(outfile);
            if (object.Equals(tw, null)) return;
            // Legende in testa con tre livelli separati da ;(il nome dell'oggetto ed eventualmente dall'id)
            string nomev;
            string ora = "";
            tw.WriteLine("#Simulazione: " + epanet.title);
            tw.WriteLine("#Numero nodes: " + epanet.NnodeResults.ToString());
            tw.WriteLine("#Numero links: " + epanet.NlinkResults.ToString());
            tw.WriteLine("#Numero di periodi di simulazione: " + epanet.Nperiods.ToString());
            for (int iper = 1; iper <= epanet.Nperiods; iper++)
            {
                tw.WriteLine("#Periodo: " + iper.ToString());
                // Period time is RepStart + RepStep × (period − 1) seconds after the start, so
                // RepStart 0 and RepStep 3600 put period 3 at start + 2 hours.
                int nsec = epanet.RepStart + epanet.RepStep * (iper - 1);
                nowdt = dt.AddSeconds(nsec);
                // Elenco nodi
                ora = nowdt.ToString("dd/MM/yyyy-HH:mm:ss");
                for (int j = 1; j <= epanet.NnodeResults; j++)
                {
                    string nome = epanet.nodeNamesResults[j - 1];
                    // Only results whose name maps to a non-empty model name are written.
                    nomev = nome; epanet.nodeNames.TryGetValue(nome, out nomev);
                    if (!nomev.Equals(""))
                    {
                        // Mostro risultati
                        // Q(m3/s), H(msm) , Pt(kPa)
                        double Q = epanet.nodesResultData[iper - 1, j - 1, 0];
                        double H = epanet.nodesResultData[iper - 1, j - 1, 1];
                        double P = epanet.nodesResultData[iper - 1, j - 1, 2];
                        double Qd = epanet.nodesResultData[iper - 1, j - 1, 3];
                        // Each line is "time;name;key=value", formatted with two decimals and the
                        // invariant culture, so the decimal separator is a dot. Wells use "H",
                        // other nodes "h".
                        if (nomev.Contains("PozzettoAcquedotto"))
                        {
                            tw.WriteLine(ora + ";" + nomev + ";Q=" + Q.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                            tw.WriteLine(ora + ";" + nomev + ";H=" + H.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        }
                        else
                        {
                            tw.WriteLine(ora + ";" + nomev + ";Q=" + Q.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                            tw.WriteLine(ora + ";" + nomev + ";h=" + H.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        }
                        tw.WriteLine(ora + ";" + nomev + ";Pt=" + P.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    }
                }
                // Mostro tratti
                for (int j = 1; j <= epanet.NlinkResults; j++)
                {
                    string nome = epanet.linkNamesResults[j - 1];
                    nomev = nome; epanet.linkNames.TryGetValue(nome, out nomev);
                    if (!nomev.Equals(""))
                    {
                        double Qo = epanet.linksResultData[iper - 1, j - 1, 0];
                        double V = epanet.linksResultData[iper - 1, j - 1, 1];
                        double h = epanet.linksResultData[iper - 1, j - 1, 2];
                        // COEFF. DI PERDITE: nel caso di pompa contiene la potenza in kwatt consumata dalla pompa
                        double cp = epanet.linksResultData[iper - 1, j - 1, 5];
                        // DH scales the reported h by the pipe Length over 1000, so h 2.5 on a
                        // pipe 400 long gives 1.0. Only names containing "Condotta" are written.
                        double DH = (h * epanet.findPipe(nome).Length / 1000);
                        if (nomev.Contains("Condotta"))
                        {
                            tw.WriteLine(ora + ";" + nomev + ";Qo=" + Qo.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                            tw.WriteLine(ora + ";" + nomev + ";V=" + V.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                            tw.WriteLine(ora + ";" + nomev + ";DH=" + DH.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        }
                    }
                }
            }
            tw.Close();
            // The previous simulation data is cleared and replaced by the file just written.
            clearData(ot.Simulazione);
            getObject(ot.Simulazione).loadExternalData(outfile);
        }

        // Effettua la simulazione di calcolo utilizzando epanet
        public List<csiObjectMsgLink> simulate(int mode)
        {
            executeProcess = 0;
            executeProcessLabel = "Simulazione in corso...";
            clearMessages();

            // Input, report and output files share the active file's path, with extensions .inp,
            // .rpt and .out. The executable is "EPANET\epanet2d.exe" under edsPath.
            string inputFileInp = getActiveFileName();
            string epafile = edsPath + @"\EPANET\epanet2d.exe";
            string inpfile = Path.ChangeExtension(inputFileInp, "inp");
            string rptfile = Path.ChangeExtension(inputFileInp, "rpt");
            string outfile = Path.ChangeExtension(inputFileInp, "out");

            // Cancello vecchi risultati
            addCommentMessage("Eliminazione precedente simulazione");
            // File.Delete does nothing for a missing file, so stale results are removed without
            // checking first.
            File.Delete(rptfile);
            File.Delete(outfile);

            // Creo file .inp
            addCommentMessage("Creazione file .INP");
            executeProcess = 10;
            executeProcessLabel = "Creazione file .INP in corso...";
            EPANET ep = makeModelEPANET();
            // Scrivo modello
            File.WriteAllLines(inpfile, ep.getAsInpFile());

            // Effettuo Simulazione
            addCommentMessage("Esecuzione processo esterno epanet2");
            System.Diagnostics.Process p = new System.Diagnostics.Process();
            p.StartInfo.FileName = epafile;
            // The arguments are the three quoted paths: input, report and output.
            p.StartInfo.Arguments = "\"" + inpfile + "\" \"" + rptfile + "\" \"" + outfile + "\"";
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardOutput = true;
            executeProcess = 30;
            executeProcessLabel = "Esecuzione processo esterno...";
            p.Start();
            // Standard output is read to the end before WaitForExit. This order keeps a full
            // output pipe from blocking the child process.
            string output = p.StandardOutput.ReadToEnd();
            addCommentMessage(output);
            p.WaitForExit();
            // Verifico se ha creato il file output
            executeProcess = 80;
            executeProcessLabel = "Processo eseguito...";
            // A missing .out file means no results were produced; if the .rpt exists, the user is
            // pointed to it.
            if (!System.IO.File.Exists(outfile))
            {
                addCommentMessage("File .out inesistente");
                if (System.IO.File.Exists(rptfile))
                {
                    addCommentMessage("Aprire il file .rpt");
                }
            }
            else
            {
                // Apro out file e faccio la simulazione
                try
                {
                    // A non-zero code from loadOutput is reported and stops the run before results
                    // are read.
                    int err = ep.loadOutput(File.Open(outfile, FileMode.Open), false);
                    if (err != 0)
                    {
                        addError("EPANET Errore: " + err.ToString());
                        return messages;
                    }
                    addCommentMessage("Calcolo con EPANET avvenuto con successo");
                    // Recupero risultati con quote piezometriche e Q sui due rami
                    executeProcess = 85;
                    executeProcessLabel = "Recupero risultati...";
                    addCommentMessage("Recupero risultati da Epanet");
                    // The field epanet is the same object as ep, so this reads the output just
                    // loaded.
                    retrieveResultsEPANET(epanet);
                } catch (Exception ex)
                {
                    addError("Errore: " + ex.Message);
                }

            }
            executeProcess = 100;
            executeProcessLabel = "Pronto";
            return messages;

        }

        // Epanet
        public void ExportToEpanet()
        {
            string filename = Path.ChangeExtension(getActiveFileName(), "inp");
            // An existing .inp is overwritten only after the user confirms.
            if (File.Exists(filename) && !csiActionCommand.ShowQueryYesNo(this, this, "Il file '" + filename + "' esiste. Lo sovrascrivo?"))
                return;

            // On failure, the message list gathered by SaveAsEpanetInp is shown.
            if (SaveAsEpanetInp(filename))
                csiActionCommand.ShowMessage(this, this, "File '" + filename + "' esportato con successo");
            else
                csiActionCommand.ShowMessageList(this, this);

        }

        public void ExportToPressNet()
        {
            // Needs the "RetePressione" domain. The target is the active file with extension
            // .pressnet, and an existing file is overwritten only after confirmation.
            csiDomainInfo d = csiTaskManager.findDomain("RetePressione");
            if (!object.Equals(d, null))
            {
                string filename = Path.ChangeExtension(getActiveFileName(), "pressnet");
                if (File.Exists(filename) && !csiActionCommand.ShowQueryYesNo(this, this, "Il file esiste. Lo sovrascrivo?"))
                    return;

                csiComponent dstComp = csiTaskManager.CreateNewComponent(d, filename, false);
                if (!object.Equals(dstComp, null))
                {
                    // The shared fields are loaded here because makeRPTratti reads calcOptions,
                    // condotte and territorio.
                    territorio = getTerritorio() as csiTerritorio;
                    calcOptions = getObject(ot.CalcoloReteAcquedotto, 1) as csiCalcoloReteAcquedotto;
                    condotte = getObjects(ot.Condotta);
                    pozzetti = getObjects(ot.PozzettoAcquedotto);

                    clearMessages();
                    makeRPTratti(dstComp);
                    if (getCountMessages(csiObjectMsgLink.Tipo.error) > 0)
                        csiActionCommand.ShowMessageList(this, this);
                }
            }
        }

        private void makeRPTratti(csiComponent cmp)       // RETI PRESSIONE
        {
            int npipe = 0;

            string coeff = "";
            // Roughness parameter by formula text: "Hazen" uses "Khw", "Gauckler" uses "Kms",
            // "Darcy" uses "Kcw". The target's FormulaResistenza follows the same choice.
            if (calcOptions.Formula.Contains("Hazen"))
                coeff = "Khw";
            else if (calcOptions.Formula.Contains("Gauckler"))
                coeff = "Kms";
            else if (calcOptions.Formula.Contains("Darcy"))
                coeff = "Kcw";

            // The target component's main object must be a pressure network; otherwise a message
            // is shown and nothing is exported.
            csiRPRete RptRete = cmp.getMainObject() as csiRPRete;
            if (RptRete == null)
            {
                csiActionCommand.ShowMessage(this, this, "Impossibile esportare la rete");
                return;
            }
            if (coeff == "Khw")
                RptRete.FormulaResistenza = "H-W";
            else if (coeff == "Kms")
                RptRete.FormulaResistenza = "C-M";
            else if (coeff == "Kcw")
                RptRete.FormulaResistenza = "D-W";

            // Costruzione dell'elenco dei segmenti di tubazione
            if (condotte != null)
            {
                foreach (csiObject o in condotte)
                {
                    // Ciclo sulle condotte
                    npipe++;
                    string ns = "";
                    string ns2 = "";
                    double prec = 0.1;
                    csiObject nc = null;
                    csiCondotta c = o as csiCondotta;
                    c.coords = c.loadCoords(0);
                    // Altezza del profilo o dello scavo
                    double h = c.getTipologia().Forma2D.getAltezza(uSdM_L.m);
                    // Gestico casi particolari di altezza nulla
                    if (h == 0)
                    {
                        addWarning("Il progetto della condotta: " + c.Nome + " ha altezza nulla");
                    }
                    double Ks = c.getTipologia().getParameter(coeff);
                    if (Ks == 0)
                    {
                        addError("coefficiente di scabrezza non corretto nella condotta: " + c.Nome);
                        return;
                    }
                    point3D pt1 = csiRappresentazioneMultiLinea.getFirstVertex(c);
                    if (!object.Equals(pt1, null))
                    {
                        double terr = territorio.getZ(pt1.x, pt1.y, uSdM.m, false);
                        // Node elevation follows the same rule as the EPANET export: terrain minus
                        // z, minus shape height, minus 0.1.
                        double pr = terr - pt1.z - h - prec;
                        // Controllo della presenza di un nodo al punto pt1
                        csiRPNodo n = csiRPNodo.find(cmp, ot.RPNodo, new point3D(pt1), 0.1);
                        // A node already in the target within 0.1 is reused by name. Otherwise one
                        // is made from the nearest model element, searched within 1 at the start
                        // and 0.1 at the end.
                        if (n == null)
                        {
                            nc = findNearestElementi(pt1, 1);
                            if (nc != null)
                            {
                                ns = nc.getVarS("Nome");
                                string lk = nc.getLinkName();
                                if (nc.csiType() == (int)ot.PozzettoAcquedotto)
                                {
                                    if (nc.getVarS("Funzione").Equals("erogazione"))
                                    {
                                        double Q = nc.getVarD("Q");
                                        // "erogazione" wells become "giunzione" nodes carrying Q,
                                        // "presa" wells "sorgente" nodes with Ht set to H, other
                                        // wells plain "giunzione" nodes, and tanks "serbatoio"
                                        // nodes.
                                        n = csiRPNodo.add(cmp, ns, pt1.x, pt1.y, "", "", pr, nc.getVarD("Q"), "", 0);
                                        if (n != null)
                                        {
                                            n.Tipo = "giunzione";
                                            n.Stile = "Nodo";
                                        }
                                    }
                                    else if (nc.getVarS("Funzione").Equals("presa"))
                                    {
                                        double H = nc.getVarD("H");
                                        n = csiRPNodo.add(cmp, ns, pt1.x, pt1.y, "", "", pr, 0, "", 0);
                                        if (n != null)
                                        {
                                            n.Tipo = "sorgente";
                                            n.Stile = "Sorgente";
                                            n.Ht = nc.getVarD("H");

                                        }
                                    }
                                    else
                                    {
                                        n = csiRPNodo.add(cmp, ns, pt1.x, pt1.y, "", "", pr, 0, "", 0);
                                        if (n != null)
                                        {
                                            n.Tipo = "giunzione";
                                            n.Stile = "Nodo";
                                        }
                                    }
                                }
                                else if (nc.csiType() == (int)ot.SerbatoioAcquedotto)
                                {
                                    n = csiRPNodo.add(cmp, ns, pt1.x, pt1.y, "", "", pr, 0, "", 0);
                                    if (n != null)
                                    {
                                        n.Tipo = "serbatoio";
                                        n.Stile = "Serbatoio";
                                    }
                                }
                            }
                            else
                            {
                                // Without a nearby element, the node is named with the pipe
                                // counter.
                                ns = npipe.ToString();
                                string lk = c.getLinkName();
                                n = csiRPNodo.add(cmp, ns, pt1.x, pt1.y, "", "", pr, 0, "", 0);
                                if (n != null)
                                {
                                    n.Tipo = "giunzione";
                                    n.Stile = "Nodo";
                                }
                            }
                        }
                        else
                        {
                            ns = n.getVarS("Nome");
                        }
                        double topq = terr - c.coords[0].z;
                        point3D pt2 = csiRappresentazioneMultiLinea.getLastVertex(c);
                        if (!object.Equals(pt2, null))
                        {
                            double terr2 = territorio.getZ(pt2.x, pt2.y, uSdM.m, false);
                            double pr2 = terr2 - pt2.z - h - prec;
                            // Controllo della presenza di un nodo al punto pt2
                            csiRPNodo n2 = csiRPNodo.find(cmp, ot.RPNodo, new point3D(pt2), 0.1);
                            if (n2 == null)
                            {
                                nc = findNearestElementi(pt2, 0.1);
                                if (nc != null)
                                {
                                    ns2 = nc.getVarS("Nome");
                                    string lk = nc.getLinkName();
                                    if (nc.csiType() == (int)ot.PozzettoAcquedotto)
                                    {
                                        if (nc.getVarS("Funzione").Equals("erogazione"))
                                        {
                                            double Q2 = nc.getVarD("Q");
                                            n2 = csiRPNodo.add(cmp, ns2, pt2.x, pt2.y, "", "", pr2, nc.getVarD("Q"), "", 0);
                                            if (n2 != null)
                                            {
                                                n2.Tipo = "giunzione";
                                                n2.Stile = "Nodo";
                                            }
                                        }
                                        else if (nc.getVarS("Funzione").Equals("presa"))
                                        {
                                            n2 = csiRPNodo.add(cmp, ns2, pt2.x, pt2.y, "", "", pr2, 0, "", 0);
                                            if (n2 != null)
                                            {
                                                n2.Tipo = "sorgente";
                                                n2.Stile = "Sorgente";
                                                n2.Ht = nc.getVarD("H");

                                            }
                                        }
                                        else
                                        {
                                            n2 = csiRPNodo.add(cmp, ns2, pt2.x, pt2.y, "", "", pr2, 0, "", 0);
                                            if (n2 != null)
                                            {
                                                n2.Tipo = "giunzione";
                                                n2.Stile = "Nodo";
                                            }
                                        }
                                    }
                                    else if (nc.csiType() == (int)ot.SerbatoioAcquedotto)
                                    {
                                        n2 = csiRPNodo.add(cmp, ns2, pt2.x, pt2.y, "", "", pr2, 0, "", 0);
                                        if (n2 != null)
                                        {
                                            n2.Tipo = "serbatoio";
                                            n2.Stile = "Serbatoio";
                                        }
                                    }
                                }
                                else
                                {
                                    ns2 = npipe.ToString();
                                    string lk = c.getLinkName();
                                    n2 = csiRPNodo.add(cmp, ns2, pt2.x, pt2.y, "", "", pr2, 0, "", 0);
                                    if (n2 != null)
                                    {
                                        n2.Tipo = "giunzione";
                                        n2.Stile = "Nodo";
                                    }
                                }
                            }
                            else
                            {
                                ns2 = n2.getVarS("Nome");
                            }
                            double bot2 = terr2 - c.coords[c.coords.Length - 1].z;

                            // Controllo pompa
                            csiObject[] pmp = getObjects(ot.Pompa, "Link", c.getLink());
                            if (pmp != null)
                            {
                                csiPompa pompa = pmp[0] as csiPompa;
                                csiTipologia tipopompa = pompa.getTipologia();
                                if (!object.Equals(tipopompa, null))
                                {
                                    point2D[] cc = pompa.getCurva();
                                    if (cc.Length > 0)
                                    {
                                    }
                                }
                            }
                            else
                            {
                                // Controllo di valvola
                                csiObject[] vlv = getObjectsFS(ot.Apparecchiatura, "Link='" + c.getLink() + "' AND Funzione LIKE 'valvola%'", "");
                                if (vlv != null && vlv.Length > 0)
                                {
                                    csiApparecchiatura oVal = vlv[0] as csiApparecchiatura;
                                    double DY = oVal.getTipologia().getParameter("DN") / 1000.0;

                                    if (!oVal.Funzione.Contains("farfalla"))
                                    {
                                        double dtubo = c.diametro - 2 * c.spessore;
                                        // Each segment is named after the pipe and joins the two
                                        // nodes. It copies the pipe's coordinates, geometric
                                        // length and Ks, with style "Tratto".
                                        csiRPTratto tratto = csiRPTratto.add(cmp, c.Nome, ns, ns2);
                                        if (tratto != null)
                                        {
                                            tratto.saveCoords(0, c.loadCoords(0));
                                            tratto.Diametro = dtubo / 1000;
                                            tratto.Stile = "Tratto";
                                            tratto.Lunghezza = c.getLunghezza(false);
                                            tratto.Ks = Ks;
                                        }
                                    }
                                }
                                else
                                {
                                    double dtubo = c.diametro - 2 * c.spessore;
                                    csiRPTratto tratto = csiRPTratto.add(cmp, c.Nome, ns, ns2);
                                    if (tratto != null)
                                    {
                                        tratto.saveCoords(0, c.loadCoords(0));
                                        tratto.Diametro = dtubo;
                                        tratto.Stile = "Tratto";
                                        tratto.Lunghezza = c.getLunghezza(false);
                                        tratto.Ks = Ks;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        //-----------------------------------------------------------------------------
        // makePoints: aggiorna o inserisce punti in base alle quote lette dal territorio
        //-----------------------------------------------------------------------------
        public override void makePoints()
        {
            // Controlli di base
            territorio = (csiTerritorio)getTerritorio();
            // Without terrain no points are made.
            if (territorio == null) return;

            // Creazione di punti
            csiObject[] l = getObjects(ot.Condotta);
            if (l != null)
            {
                foreach (csiObject o in l)
                {
                    point3D[] c = o.loadCoords(0);
                    // Pipes with fewer than 2 coordinates are skipped.
                    if (c == null || c.Length < 2) continue;
                    foreach (point3D p in c)
                    {
                        // A vertex gets a new point only when no point lies within 1 of it. Its z
                        // comes from the terrain, not from the vertex.
                        csiPuntoTopografico puntotopo = csiPuntoTopografico.find(this, p, 1);
                        if (puntotopo == null)
                        {
                            double z = territorio.getZ(p.x, p.y, uSdM.m, false);
                            point3D p1 = new point3D(p.x, p.y, z);
                            puntotopo = csiPuntoTopografico.add(this, "", p1);
                            // Se il territorio è gis allinea i punti ai livelli del territorio
                            if (puntotopo != null && puntotopo.isGis())
                                csiGeoreferenziazione.updateObjByCAD(this, puntotopo, p1);
                        }
                    }
                }
            }
        }

        //-----------------------------------------------------------------------------
        // alignSR: allinea il sistema di riferimento del prodotto con quello del territorio
        //-----------------------------------------------------------------------------
        public override void alignSR(int start_drawmode)
        {
        }

        //-----------------------------------------------------------------------------
        // Merge: unisce condotte e pozzetti di un altro componente
        //-----------------------------------------------------------------------------
        public override void Merge(csiComponent component, csiMergeOptions options)
        {
            // Pipes are merged before wells, so each copied well's findElements can attach to the
            // copied pipes.
            base.Merge(component, options);
            csiObject[] l = component.getObjects(ot.Condotta);
            if (l != null)
            {
                foreach (csiObject o in l)
                {
                    csiObject c = new csiCondotta(this);
                    c.createDataRow();
                    c.setDefault();
                    // Each copy is a fresh object given defaults and then overwritten by copyFrom
                    // before it is added.
                    c.copyFrom(o);
                    addNewObject(c);
                }
            }
            l = component.getObjects(ot.PozzettoAcquedotto);
            if (l != null)
            {
                foreach (csiObject o in l)
                {
                    csiObject p = new csiPozzettoAcquedotto(this);
                    p.createDataRow();
                    p.setDefault();
                    p.copyFrom(o);
                    addNewObject(p);
                    (p as csiPozzettoAcquedotto).findElements();
                }
            }
            csiActionCommand.ShowMessage(this, this, "Merge eseguito con successo");
        }

        public override bool IsComputoStandard()
        {
            return true;
        }

        //-----------------------------------------------------------------------------
        // makeStandardComputo: crea elenco prezzi e computo dalle tipologie utilizzate
        //-----------------------------------------------------------------------------
        public override void makeStandardComputo()
        {
            // Usage flags are refreshed first, because only typologies marked Utilizzata produce
            // price entries.
            UpdateUtilizzoTipologie();
            csiCategoriaElencoPrezzi.add(this, "Tubazioni");
            csiCategoriaElencoPrezzi.add(this, "Pozzetti");
            csiCategoriaComputo.add(this, "Tubazioni");
            csiCategoriaComputo.add(this, "Pozzetti");
            csiObject[] l = getObjects(ot.TipologiaProdotto);
            if (l != null)
            {
                foreach (csiObject o in l)
                {
                    csiTipologia t = o as csiTipologia;
                    // A used typology gets a price entry only if none with its name exists. It
                    // goes into "Tubazioni" for pipe typologies or "Pozzetti" for well typologies;
                    // other typologies are skipped.
                    if (t.Utilizzata && getObject(ot.VoceElencoPrezzi, "Nome", t.Nome) as csiVoceElencoPrezzi == null)
                    {
                        string categoria = "";
                        if (t.Elemento.Equals("Condotta"))
                            categoria = "Tubazioni";
                        else if (t.Elemento.Equals("PozzettoAcquedotto"))
                            categoria = "Pozzetti";
                        if (!categoria.Equals(""))
                            csiVoceElencoPrezzi.add(this, t.Nome, categoria, t.Descrizione, t.Udm, t.Costo);
                    }
                }
                // A computation criterion on the pipes' Lunghezza is added.
                csiCriterioComputo.add(this, "Condotta", "", "", "Lunghezza", "Condotte");
                return;
            }
            // Reached only when the typology list is null.
            csiActionCommand.ShowMessage(this, this, "Non ci sono ancora tipologie utilizzate. Non è possibile creare il computo automatico");
        }
    }
}
