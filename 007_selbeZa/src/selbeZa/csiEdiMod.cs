/*
 * Turns a masonry building model into an EdiMur calculation, runs it and writes the results back,
 * and also saves and loads that calculation as JSON. registerObjects and getObject map numeric
 * type codes to the object classes of the model, and onLoad fixes the main building object after
 * loading. getEdiMur reads floors, walls with openings, slabs, site data and enabled combinations
 * into one EdiMur instance. While doing so it fills a per-floor list of the wall behind each
 * panel, which calculateEdimur uses to turn EdiMur wall segments back into model objects.
 * ExportEdiMur serializes the same instance, and ImportEdiMur clears floors, nodes, walls,
 * openings, slabs and segments before rebuilding them from a file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace selbeZa
{
    /// <summary>
    /// Modello degli edifici in muratura (driver "EdiMod"): piani, muri con le aperture, campi di
    /// solaio, nodi, opzioni sismiche e combinazioni. Il calcolo passa il modello a EdiMur e ne
    /// riporta i risultati sui piani, sui setti murari e sull'oggetto di calcolo.
    /// </summary>
    public class csiEdiMod : csiComponent
    {
        #region construction
        public csiEdiMod(string path)
            : base(path, "")
        {
        }
        /// <summary>
        /// Registers one prototype per handled object class, then lets each subcomponent register
        /// its own; createDataSet runs only after every registration.
        /// </summary>
        public override void registerObjects()
        {
            base.registerObjects();
            //registro gli oggetti di questo componente
            registerObject(new csiEdificio(this));
            registerObject(new csiPiano(this));
            registerObject(new csiMuro(this));
            registerObject(new csiAperturaMuro(this));
            registerObject(new csiCampoSolaio(this));
            registerObject(new csiNodoStruttura(this));
            registerObject(new csiSettoMurario(this));
            registerObject(new csiSettoApertura(this));
            registerObject(new csiNTC18Sisma(this));
            registerObject(new csiCondizioneCarico(this));
            registerObject(new csiCombinazioneCaricoSTR(this));
            registerObject(new csiCombinazioneEdiMur(this));
            registerObject(new csiCalcoloEdificio(this));
            registerObject(new csiAnalisiEdificio(this));
            foreach (ISubComponent c in subComponents)
            {
                // Null entries in subComponents are skipped.
                if (!Object.Equals(c, null))
                {
                    c.setComponent(this);
                    c.registerObjects();
                }
            }
            createDataSet();
        }
        /// <summary>
        /// Creates the object for a type code bound to a stored row. The guard rejects only
        /// positive indexes past the stored count, so index 0 passes: with 3 floors stored, index 4
        /// gives null and index 3 gives the floor in row 3.
        /// </summary>
        public override csiObject getObject(int ot_type, int index, bool bInit)
        {
            csiObject retVal = null;
            // An index past the stored rows gives no object.
            if (index > 0 && index > getDataCount(ot_type))
                return null;

            switch (ot_type)
            {
                case 408:
                    retVal = new csiEdificio(this, index, bInit);
                    break;
                case 400:
                    retVal = new csiPiano(this, index, bInit);
                    break;
                case 401:
                    retVal = new csiMuro(this, index, bInit);
                    break;
                case 639:
                    retVal = new csiAperturaMuro(this, index, bInit);
                    break;
                case 404:
                    retVal = new csiCampoSolaio(this, index, bInit);
                    break;
                case (int)csiTypes.cosiNodoStruttura:
                    retVal = new csiNodoStruttura(this, index, bInit);
                    break;
                case 3084:
                    retVal = new csiSettoMurario(this, index, bInit);
                    break;
                case 566:
                    retVal = new csiSettoApertura(this, index, bInit);
                    break;
                case 3114:
                    retVal = new csiNTC18Sisma(this, index, bInit);
                    break;
                case 117:
                    retVal = new csiCondizioneCarico(this, index, bInit);
                    break;
                case 139:
                    retVal = new csiCombinazioneCaricoSTR(this, index, bInit);
                    break;
                case 665:
                    retVal = new csiCombinazioneEdiMur(this, index, bInit);
                    break;
                case 3326:
                    retVal = new csiCalcoloEdificio(this, index, bInit);
                    break;
                case 3202:
                    retVal = new csiAnalisiEdificio(this, index, bInit);
                    break;
                // Codes not listed here go to the base component, whose result may be null.
                default:
                    retVal = base.getObject(ot_type, index, bInit);
                    break;
            }
            // Every non-null result gets its data row here, whichever branch created it.
            if (!Object.Equals(retVal, null))
                retVal.createDataRow();

            return retVal;
        }
        /// <summary>
        /// After the base load, the single-instance codes are checked and row 1 of the building
        /// code becomes current and main object. setModified(false) comes last, so the model reads
        /// as unmodified whatever the earlier calls changed.
        /// </summary>
        public override void onLoad(bool bNew)
        {
            base.onLoad(bNew);
            checkSingleObj(408);
            checkSingleObj(3114);
            checkSingleObj(3326);
            checkSingleObj(3202);
            setCurrentObject(408, 1);
            mainObject = getObject(408, 1);
            setModified(false);
        }
        public override string getVersion()
        {
            return "1.0.1";
        }
        public override string getInfo()
        {
            return "Edificio in muratura";
        }
        public override int getCodeApp()
        {
            return (int)enApplications.appBuildings;
        }
        public override string getDriverName()
        {
            return "EdiMod";
        }
        public override int getRootImage()
        {
            return 194;
        }
        /// <summary>
        /// Fetches row 1 of the building code again on each call instead of returning the cached
        /// mainObject.
        /// </summary>
        public override csiObject getMainObject()
        {
            return getObject(408, 1);
        }
        #endregion

        #region modello EdiMur
        /// <summary>
        /// Nodo di EdiMur alla posizione data, creato se non ce n'e' uno entro 1 cm. I numeri dei
        /// nodi sono le loro posizioni in Nodi (da 1), come EdiMur le legge.
        /// </summary>
        private int getNodo(EdiMur m, point3D p)
        {
            // Linear search; X and Y are compared separately, so the match area is a square, and Z
            // is ignored. Node (2.000, 3.000) matches point (2.005, 2.995), while (2.02, 3.0) adds
            // a new node numbered Count + 1.
            foreach (EdiMur.Nodo n in m.Nodi)
                if (Math.Abs(n.x - p.x) < 0.01 && Math.Abs(n.y - p.y) < 0.01) return n.num;
            return m.addNodo(m.Nodi.Count + 1, p.x, p.y).num;
        }
        /// <summary>
        /// Finds a structure node by its Nome and keeps only X and Y of its first coordinate; null
        /// when no node has that name.
        /// </summary>
        private point3D getPuntoNodo(string nome)
        {
            csiNodoStruttura n = (csiNodoStruttura)getObject((int)csiTypes.cosiNodoStruttura, "Nome", nome);
            if (n == null) return null;
            return new point3D(n.getX(0), n.getY(0));
        }
        /// <summary>
        /// Trasforma il modello in un calcolo EdiMur: un piano per ogni csiPiano (nell'ordine in
        /// cui sono memorizzati, dal basso), un pannello per ogni muro con le sue aperture ordinate
        /// per X, un solaio per ogni campo di solaio, i dati del sito dall'oggetto sismico e le
        /// combinazioni abilitate. muri riceve, piano per piano, il muro di ogni pannello.
        /// </summary>
        private EdiMur getEdiMur(List<List<csiMuro>> muri)
        {
            // piani maps each floor name to the number addPiano returned; if two floors share a
            // name, the later one wins.
            EdiMur m = new EdiMur(true);
            Dictionary<string, int> piani = new Dictionary<string, int>();

            // piani
            double quota = 0;
            // quota sums the floor heights, so each floor gets the elevation of its top: heights
            // 3.0 and 2.8 give addPiano(3.0, 3.0) and addPiano(5.8, 2.8). The final sum becomes
            // m.H below.
            int np = getDataCount(400);
            for (int i = 1; i <= np; i++)
            {
                csiPiano piano = (csiPiano)getObject(400, i);
                quota += piano.h;
                piani[piano.Nome] = m.addPiano(quota, piano.h);
                // One wall list per floor. They are later read as muri[p - 1] with the number
                // addPiano returned, so those numbers must run from 1 in step with this loop.
                muri.Add(new List<csiMuro>());
            }

            // muri e aperture
            csiObject[] oo = getObjects(401);
            if (oo != null)
            {
                foreach (csiMuro muro in oo)
                {
                    // A wall whose Piano names no floor is skipped without a warning, unlike a
                    // wall without coordinates.
                    if (!piani.ContainsKey(muro.Piano)) continue;
                    int p = piani[muro.Piano];
                    point3D[] pts = muro.loadCoords(0);
                    point3D p1, p2;
                    // Only the first and last stored points are used; any intermediate vertex is
                    // ignored.
                    if (pts != null && pts.Length >= 2)
                    {
                        p1 = pts[0];
                        p2 = pts[pts.Length - 1];
                    }
                    else
                    {
                        // muri collegati ai nodi senza coordinate proprie
                        p1 = getPuntoNodo(muro.Nodo1);
                        p2 = getPuntoNodo(muro.Nodo2);
                        if (p1 == null || p2 == null)
                        {
                            addWarning("Muro senza coordinate: " + muro.Nome, muro.csiType(), muro.ID);
                            continue;
                        }
                    }
                    // materiale: parametri della tipologia del muro (MPa e kN/mc); al piano terra
                    // EdiMur legge la muratura attraverso il tipo di fondazione di pari indice
                    csiTipologia tip = muro.getTipologia();
                    // Without a typology object, the wall's own Tipologia name is used and ps is
                    // 0.
                    string nomeTip = (tip != null) ? tip.Nome : muro.Tipologia;
                    double ps = (tip != null) ? tip.getParameter("ps") : 0;
                    int mat = m.checkTipoMuratura(nomeTip, (int)EdiMur.tm.mattoni, ps, muro.fm, muro.tau0, muro.G, muro.E);
                    // Pads TipiFondazioni up to mat entries: with mat 3 and two foundation types,
                    // one placeholder numbered 3 is added.
                    while (m.TipiFondazioni.Count < mat)
                        m.TipiFondazioni.Add(new EdiMur.TipoFondazione(nomeTip, m.TipiFondazioni.Count + 1, 0, 0, 0, 0, 1));

                    // A height of 0 counts as unset and falls back to getH(); an unset H2 equals
                    // h1. pan.h keeps the larger value, so h1 2.7 and h2 3.1 give 3.1.
                    double h1 = muro.H;
                    if (h1 == 0) h1 = muro.getH();
                    double h2 = muro.H2;
                    if (h2 == 0) h2 = h1;
                    // Spessore is divided by 100 before it reaches EdiMur, the same scaling
                    // calcStatisticheEdificio uses for volumes.
                    EdiMur.Pannello pan = m.addPannello(p, getNodo(m, p1), getNodo(m, p2), mat, muro.Spessore / 100.0, 0, h1);
                    pan.h2 = h2;
                    pan.h = Math.Max(h1, h2);
                    pan.Qd = muro.Q;
                    pan.Qc = muro.Qc;
                    pan.piano = p;
                    pan.Link = muro.getLink();
                    // calculateEdimur reads muri[p - 1][s.pan - 1], so this list must grow in the
                    // same order as the panels of floor p.
                    muri[p - 1].Add(muro);

                    csiObject[] aa = muro.getAperture();
                    if (aa != null)
                    {
                        foreach (csiAperturaMuro ape in aa)
                        {
                            double B = ape.getLunghezza();
                            double H = ape.getAltezza();
                            // Openings share a type when typology and size, formatted to two
                            // decimals, agree. Typology F with size 1.2 by 2.1 gives F_1.20x2.10,
                            // which ImportEdiMur cuts back to F.
                            string nomeApe = ape.Tipologia + "_" + B.ToString("0.00") + "x" + H.ToString("0.00");
                            if (m.TipiAperture.Find(a => a.Nome == nomeApe) == null)
                            {
                                EdiMur.TipoApertura ta = new EdiMur.TipoApertura();
                                ta.Nome = nomeApe;
                                ta.B = B;
                                ta.H = H;
                                m.TipiAperture.Add(ta);
                            }
                            // X e' l'inizio dell'apertura lungo il muro, EdiMur vuole il centro
                            m.addApertura(pan, ape.getX(0) + B / 2, ape.getZ(0), nomeApe, B);
                        }
                    }
                }
            }

            // solai
            oo = getObjects(404);
            if (oo != null)
            {
                foreach (csiCampoSolaio sol in oo)
                {
                    if (!piani.ContainsKey(sol.Piano)) continue;
                    point3D[] pts = sol.loadCoords(0);
                    // With fewer than 3 stored points, the vertices come from the ';'-separated
                    // node names in Link. Unknown names are dropped, and fewer than 3 found points
                    // lead to a warning and the slab is skipped.
                    if (pts == null || pts.Length < 3)
                    {
                        // solaio definito dai nomi dei nodi nel Link
                        pts = null;
                        List<point3D> lp = new List<point3D>();
                        foreach (string nome in sol.Link.Split(';'))
                        {
                            point3D pn = getPuntoNodo(nome);
                            if (pn != null) lp.Add(pn);
                        }
                        if (lp.Count >= 3) pts = lp.ToArray();
                    }
                    if (pts == null)
                    {
                        addWarning("Solaio senza vertici: " + sol.Nome, sol.csiType(), sol.ID);
                        continue;
                    }
                    int[] nodi = new int[pts.Length];
                    // Slab vertices go through getNodo too, so they merge with wall ends that lie
                    // within the tolerance.
                    for (int i = 0; i < pts.Length; i++) nodi[i] = getNodo(m, pts[i]);
                    EdiMur.Solaio s = m.addSolaio(piani[sol.Piano], nodi);
                    // Every slab adds its own impalcato type, even when typologies repeat. s.tipo
                    // is a 0-based index, unlike the 1-based node and material numbers.
                    m.TipiImpalcati.Add(new EdiMur.TipoImpalcato(sol.Tipologia, (int)EdiMur.tt.ca, 0, 0, 0, 0, sol.G1));
                    s.tipo = m.TipiImpalcati.Count - 1;
                    s.sp = sol.G2;
                    s.sa = sol.Qk;
                    s.alfa = sol.rotZ;
                    // quota quasi permanente del carico variabile nelle masse sismiche: psi2 della
                    // condizione di carico scelta, 0.3 (ambienti residenziali) se non c'e'
                    s.rs = 0.3;
                    // The load condition is matched by a Descrizione equal to the slab's TipoQk.
                    csiCondizioneCarico cond = (csiCondizioneCarico)getObject(117, "Descrizione", sol.TipoQk);
                    if (cond != null) s.rs = cond.psi2;
                }
            }

            // sito e spettri
            csiEdificio edi = (csiEdificio)getMainObject();
            if (edi != null)
            {
                m.Comune = edi.Comune;
                m.Descrizione = edi.Descrizione;
            }
            // Without a seismic object in row 1, the site fields keep EdiMur's defaults and S is
            // not set below.
            csiNTC18Sisma sisma = (csiNTC18Sisma)getObject(3114, 1);
            if (sisma != null)
            {
                m.ZonaS = sisma.ZonaS;
                m.VN = sisma.VN;
                m.lat = sisma.Lat;
                m.lng = sisma.Lng;
                m.altitudine = sisma.Altitudine;
                m.Suolo = sisma.Suolo;
                m.Topografia = sisma.Topografia;
                m.ag_g_SLV = sisma.ag_g_SLV;
                m.Fo_SLV = sisma.Fo_SLV;
                m.Tc_SLV = sisma.Tc_SLV;
                m.ag_g_SLD = sisma.ag_g_SLD;
                m.Fo_SLD = sisma.Fo_SLD;
                m.Tc_SLD = sisma.Tc_SLD;
            }

            // altezza, periodo e fattori di comportamento
            m.H = quota;
            csiCalcoloEdificio calcolo = (csiCalcoloEdificio)getObject(3326, 1);
            if (calcolo != null)
            {
                // q is overridden only when positive. lambda and T1 are always copied, and a 0 is
                // then replaced by the defaults below.
                if (calcolo.q > 0) m.q = calcolo.q;
                m.lambda = calcolo.lambda;
                m.T1 = calcolo.T1;
            }
            // T1 = C1·H^(3/4) con C1 = 0.050 per le costruzioni in muratura (NTC18 §7.3.3.2)
            if (m.T1 == 0) m.T1 = 0.050 * Math.Pow(m.H, 0.75);
            // Example for the formula above: H = 16 gives 16^0.75 = 8, so T1 = 0.4.
            if (m.lambda == 0) m.lambda = 1.0;
            if (sisma != null)
            {
                // The return value of Se is not used; m.S is read from NTC18.Sisma.S right after
                // the call, so the two steps must stay together.
                NTC18.Sisma.Se(m.ag_g_SLV, m.Fo_SLV, m.Tc_SLV, m.Topografia, m.Suolo, m.q, m.T1);
                m.S = NTC18.Sisma.S;
            }

            // combinazioni
            oo = getObjects(665);
            if (oo != null)
            {
                foreach (csiCombinazioneEdiMur comb in oo)
                {
                    // Disabled combinations are left out. Without a seismic object, an empty
                    // parameter list named Sisma is passed.
                    if (!comb.Disabilitato)
                        m.addCombinazione(comb.Nome, comb.Verifica, comb.Analisi, comb.getParameters(), sisma != null ? sisma.getParameters() : new csiParameter.ParametersList("Sisma"));
                }
            }
            return m;
        }
        #endregion

        #region calculate
        /// <summary>
        /// Calcolo EdiMur dell'edificio. I setti murari (3084) vengono rigenerati dai maschi
        /// calcolati, con le sollecitazioni e gli impegni delle cinque verifiche; i piani ricevono
        /// baricentri, masse e forze sismiche (SLV); l'oggetto di calcolo gli impegni massimi.
        /// </summary>
        public List<csiObjectMsgLink> calculateEdimur(int mode)
        {
            // bCalculate is cleared first and set again only at the end, so any early return
            // leaves it false. executeProcess moves through 10, 30, 80 and 100.
            clearMessages();
            bCalculate = false;
            executeProcess = 10;
            executeProcessLabel = "Generazione del modello";

            List<List<csiMuro>> muri = new List<List<csiMuro>>();
            EdiMur m = getEdiMur(muri);
            // Nodes are created only by walls and slabs, so an empty Nodi means nothing structural
            // was read.
            if (m.Piani.Count == 0 || m.Nodi.Count == 0)
            {
                addError("Non esistono piani o muri da calcolare");
                return messages;
            }

            executeProcess = 30;
            executeProcessLabel = "Calcolo EdiMur";
            try
            {
                // A failure in calculate becomes an error message, and no model object has been
                // changed yet at this point.
                m.calculate();
            }
            catch (Exception e)
            {
                addError("Errore di calcolo: " + e.Message);
                return messages;
            }
            m.saveLog(getTempPath() + getActiveFileName(2) + ".log");

            executeProcess = 80;
            executeProcessLabel = "Risultati";
            // The SLV combination index picks the seismic entry from every per-combination array
            // read below.
            const int slv = (int)EdiMur.combinazione.sismica_SLV;
            // i pesi di EdiMur sono in kN, le masse del modello in kg
            const double kN2kg = 1000.0 / 9.81;

            // Existing segments are cleared, so after each run only the segments of this
            // calculation remain.
            clearData(3084);
            for (int p = 1; p <= m.Piani.Count; p++)
            {
                EdiMur.Piano piano = m.Piani[p - 1];
                // EdiMur floor p is written to model row p, the order in which getEdiMur read the
                // floors.
                csiPiano pm = (csiPiano)getObject(400, p);
                pm.setVar("Xg", piano.Xg);
                pm.setVar("Yg", piano.Yg);
                pm.setVar("Xr", piano.Xr);
                pm.setVar("Yr", piano.Yr);
                pm.setVar("Ws", piano.Mp[slv] * kN2kg);
                pm.setVar("Fs", piano.Fs[slv]);
                pm.setVar("Ts", piano.Ts[slv]);

                foreach (EdiMur.SettoMurario s in piano.Setti)
                {
                    csiMuro muro = muri[p - 1][s.pan - 1];
                    csiSettoMurario sm = csiSettoMurario.add(this, muro, s.xp, s.b, s.h, s.b);
                    sm.setVar("X", s.xc);
                    sm.setVar("Y", s.yc);
                    // The angle is converted from radians to degrees: π/2 gives 90.
                    sm.setVar("alfa", s.alfa * 180.0 / Math.PI);
                    // Q is the sum of the two SLV values N2s and N2d.
                    sm.setVar("Q", s.N2s[slv] + s.N2d[slv]);
                    sm.setVar("P", s.N1[slv]);
                    sm.setVar("GG", s.Pp[slv]);
                    sm.setVar("Kx", s.Kx);
                    sm.setVar("Ky", s.Ky);
                    sm.setVar("B", s.Zc[0]);
                    // i cinque gruppi seguono gli indici di EdiMur.verifiche
                    sm.setVar("Ned1", s.Ned[0]);
                    sm.setVar("Ved1", s.Ved[0]);
                    sm.setVar("Med1", s.Med[0]);
                    sm.setVar("Mu1", s.Mu[0]);
                    sm.setVar("Vu1", s.Vt[0]);
                    for (int v = 1; v <= 5; v++)
                    {
                        if (v > 1)
                        {
                            sm.setVar("Ned" + v.ToString(), s.Ned[v - 1]);
                            sm.setVar("Ved" + v.ToString(), s.Ved[v - 1]);
                            sm.setVar("Med" + v.ToString(), s.Med[v - 1]);
                        }
                        sm.setVar("Impegno" + v.ToString(), s.TSF[v - 1]);
                        // One warning per check above 1, formatted to at most three decimals:
                        // 1.23456 shows as 1.235.
                        if (s.TSF[v - 1] > 1)
                            addWarning(string.Format("{0}: impegno {1} = {2:0.###}", sm.Nome, v, s.TSF[v - 1]), sm.csiType(), sm.ID);
                    }
                }
            }

            // The overall result stores the T1 in use, given or computed, and the SLV weight in
            // kg. A maximum of exactly 1 still counts as Verificato.
            csiCalcoloEdificio calcolo = (csiCalcoloEdificio)getObject(3326, 1);
            if (calcolo != null)
            {
                calcolo.setVar("T1", m.T1);
                calcolo.setVar("Wt", m.Wt[slv] * kN2kg);
                double max = 0;
                for (int v = 1; v <= 5; v++)
                {
                    calcolo.setVar("Impegno" + v.ToString(), m.TSF[v - 1]);
                    max = Math.Max(max, m.TSF[v - 1]);
                }
                calcolo.setVar("Verifica", max <= 1 ? "Verificato" : "Non verificato");
                calcolo.recalc("");
            }

            // EdiMur's log lines are added after the results, so they come after any warnings
            // about the checks.
            foreach (string s in m.log)
                addMessage(s);
            executeProcess = 100;
            bCalculate = true;
            // The model is flagged modified because the results were written into its objects.
            setModified(true);
            return messages;
        }
        #endregion

        #region statistiche
        /// <summary>
        /// 0 numero di aperture, 1 lunghezza dei muri, 2 superficie dei muri al netto delle
        /// aperture, 3 volume dei muri. Con bEsploraDati solo i muri e le aperture della selezione
        /// di Esplora dati.
        /// </summary>
        public double[] calcStatisticheEdificio(bool bEsploraDati)
        {
            // Selection mode resolves each selected product's Link to its object and drops links
            // that do not resolve. stat[0] counts the collected openings only.
            double[] stat = new double[4];
            List<csiObject> muri = new List<csiObject>();
            List<csiObject> aperture = new List<csiObject>();
            if (!bEsploraDati)
            {
                csiObject[] oo = getObjects(401);
                if (oo != null) muri.AddRange(oo);
                oo = getObjects(639);
                if (oo != null) aperture.AddRange(oo);
            }
            else
            {
                csiObject[] oo = getObjects(csiType.PRODUCT, "TipoElemento", "Muro");
                if (oo != null)
                    foreach (csiProduct p in oo)
                    {
                        csiObject c = csiObjectLink.getCsiObject(this, p.Link);
                        if (c != null) muri.Add(c);
                    }
                oo = getObjects(csiType.PRODUCT, "TipoElemento", "AperturaMuro");
                if (oo != null)
                    foreach (csiProduct p in oo)
                    {
                        csiObject c = csiObjectLink.getCsiObject(this, p.Link);
                        if (c != null) aperture.Add(c);
                    }
            }
            foreach (csiMuro muro in muri)
            {
                double L = muro.getLunghezza();
                double H = muro.H;
                if (H == 0) H = muro.getH();
                double S = L * H;
                // The surface subtracts all openings of the wall, even in selection mode when they
                // are not selected. Example: L 5, H 3 and one 1 by 2 opening give S 13; with
                // Spessore 30, the volume is 3.9.
                csiObject[] aa = muro.getAperture();
                if (aa != null)
                    foreach (csiAperturaMuro ape in aa)
                        S -= ape.getLunghezza() * ape.getAltezza();
                stat[1] += L;
                stat[2] += S;
                stat[3] += S * muro.Spessore / 100.0;
            }
            stat[0] = aperture.Count;
            return stat;
        }
        #endregion

        #region EdiMur files
        /// <summary>
        /// Scrive i dati di calcolo EdiMur del modello (nodi, piani, pannelli, aperture, solai,
        /// tipi e dati del sito) nel file .mur, in JSON.
        /// </summary>
        public bool ExportEdiMur(string filename)
        {
            // Builds the calculation with a throwaway wall list, so any warnings from getEdiMur
            // stay among the messages. The file is overwritten, and the method returns true
            // whenever no exception is thrown.
            EdiMur m = getEdiMur(new List<List<csiMuro>>());
            File.WriteAllText(filename, JsonConvert.SerializeObject(m, Formatting.Indented));
            addMessage("Esportazione eseguita in: " + filename);
            return true;
        }
        /// <summary>
        /// Ricostruisce piani, nodi, muri, aperture e solai da un file .mur scritto da ExportEdiMur.
        /// Le tipologie di muri, aperture e solai sono richiamate per nome, come le ha scritte
        /// l'esportazione; quelle che il modello non ha restano da assegnare.
        /// </summary>
        public bool ImportEdiMur(string filename)
        {
            // Returns false for a missing file or when JSON.NET yields null, before anything is
            // cleared.
            if (!File.Exists(filename)) return false;
            EdiMur m = JsonConvert.DeserializeObject<EdiMur>(File.ReadAllText(filename));
            if (m == null) return false;

            // Everything the file rebuilds is cleared first, with segments and openings, which
            // depend on walls, going before the walls.
            clearData(3084);
            clearData(639);
            clearData(401);
            clearData(404);
            clearData(400);
            clearData((int)csiTypes.cosiNodoStruttura);

            // Nodes are named by their EdiMur number. Walls and slab Link refer to them by that
            // text, which getPuntoNodo finds again on a later export.
            foreach (EdiMur.Nodo n in m.Nodi)
                csiNodoStruttura.add(this, n.num.ToString(), new point3D(n.x, n.y));

            // quota_pc gets the base elevation of each floor: 0 for the first floor, then the sum
            // of the heights below.
            double quota = 0;
            for (int p = 1; p <= m.Piani.Count; p++)
            {
                EdiMur.Piano piano = m.Piani[p - 1];
                // Each floor starts from the prototype with a data row and defaults, and is named
                // Piano1, Piano2 and so on; walls and slabs refer to it by that name.
                csiPiano pm = (csiPiano)getObject(400);
                pm.createDataRow();
                pm.setDefault();
                pm.Nome = "Piano" + p.ToString();
                pm.h = piano.h;
                pm.quota_pc = quota;
                addNewObject(pm);
                quota += piano.h;

                foreach (EdiMur.Pannello pan in piano.Pannelli)
                {
                    // Panel node numbers are 1-based positions in Nodi.
                    EdiMur.Nodo n1 = m.Nodi[pan.nodo1 - 1];
                    EdiMur.Nodo n2 = m.Nodi[pan.nodo2 - 1];
                    csiMuro muro = csiMuro.add(this, pm.Nome, new point3D(n1.x, n1.y), new point3D(n2.x, n2.y), false);
                    // When csiMuro.add returns null, the panel and its openings are skipped.
                    if (muro == null) continue;
                    muro.Nodo1 = n1.num.ToString();
                    muro.Nodo2 = n2.num.ToString();
                    // An out-of-range material index leaves the wall typology unset.
                    if (pan.mat > 0 && pan.mat <= m.TipiMurature.Count) muro.Tipologia = m.TipiMurature[pan.mat - 1].Nome;
                    muro.H = pan.h1;
                    muro.H2 = pan.h2;
                    muro.Q = pan.Qd;
                    muro.Qc = pan.Qc;
                    foreach (EdiMur.Apertura ap in pan.Aperture)
                    {
                        // ap.tipo is a 0-based index into TipiAperture. A name without '_' after
                        // its first character is kept whole.
                        EdiMur.TipoApertura ta = m.TipiAperture[ap.tipo];
                        string tip = ta.Nome ?? "";
                        // il nome esportato e' "<tipologia>_<B>x<H>"
                        if (tip.LastIndexOf('_') > 0) tip = tip.Substring(0, tip.LastIndexOf('_'));
                        // The stored centre is moved back to the opening start by subtracting B/2.
                        // Every imported opening takes the first vertical opening type of the
                        // list.
                        csiAperturaMuro.add(this, muro, Edifici._ListofTipoAperturaVerticale[0], ap.x - ta.B / 2, ap.h, tip);
                    }
                }

                foreach (EdiMur.Solaio s in piano.Solai)
                {
                    csiCampoSolaio sol = (csiCampoSolaio)getObject(404);
                    sol.createDataRow();
                    sol.setDefault();
                    sol.Piano = pm.Nome;
                    point3D[] pts = new point3D[s.nodi.Length];
                    string link = "";
                    // Node numbers are joined with ';', so nodes 4, 5 and 9 give "4;5;9", the
                    // format getEdiMur splits.
                    for (int i = 0; i < s.nodi.Length; i++)
                    {
                        EdiMur.Nodo n = m.Nodi[s.nodi[i] - 1];
                        pts[i] = new point3D(n.x, n.y);
                        if (!link.Equals("")) link += ";";
                        link += n.num.ToString();
                    }
                    sol.saveCoords(0, pts);
                    sol.setVar("Link", link);
                    // A tipo outside the list leaves Tipologia and G1 at their defaults.
                    if (s.tipo >= 0 && s.tipo < m.TipiImpalcati.Count)
                    {
                        sol.Tipologia = m.TipiImpalcati[s.tipo].Nome;
                        sol.G1 = m.TipiImpalcati[s.tipo].pp;
                    }
                    sol.G2 = s.sp;
                    sol.Qk = s.sa;
                    sol.rotZ = s.alfa;
                    addNewObject(sol);
                }
            }
            addMessage("Importazione eseguita da: " + filename);
            setModified(true);
            return true;
        }
        #endregion
    }
}
