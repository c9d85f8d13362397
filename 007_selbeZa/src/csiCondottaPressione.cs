/*
 * Models a pressurised pipe run that works out its piezometric head, vertex depths and pressures
 * from the named variables HIni, HEnd, DH and Qo and from terrain heights. The vertex array coords
 * is shared by the methods. It is loaded lazily through loadCoords(0), changed in recalcQuote and
 * written back with saveCoords. Terrain heights come from the static csiEMTrasporto.territorio,
 * which recalcQuote assigns and makeVertex and getPterr then read. getProgInfo gives the
 * piezometric value at a chainage, and drawProfilo and makeVertex both build on it. The class also
 * adds one context command that re-levels the pipe, plus fixed lists of link and origin type codes
 * chosen by project extension.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
    /*** classe con la descrizione di una CondottaPressione ***/
    /// <summary>
    /// <B>Classe con la descrizione di una CondottaPressione.</B><BR>
    /// E' una classe che implementa la <B>FUNZIONALITA'</B> di una <B>Condotta in pressione acquedotto</B>
    /// </summary>
    public class csiCondottaPressione : csiEMTIInterrato
    {
        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="component">riferimento al progetto</param>
        public csiCondottaPressione(csiComponent component) : base(component)
        {
        }
        /// <summary>
        /// Costruttore specifico da DB
        /// </summary>
        /// <param name="component">riferimento al progetto</param>
        /// <param name="index">indice nella tabella DB</param>
        public csiCondottaPressione(csiComponent component, int index) : base(component, index)
        {
            // This constructor always runs init once the base has loaded the row at index; the
            // three-argument overload lets the caller skip that step.
            init();
        }
        /// <summary>
        /// Costruttore specifico da DB
        /// </summary>
        /// <param name="component">riferimento al progetto</param>
        /// <param name="index">indice nella tabella DB</param>
        /// <param name="bInit">flag per l'esecuzione della funzione csiCondottaPressione::init()</param>
        public csiCondottaPressione(csiComponent component, int index, bool bInit) : base(component, index)
        {
            // With bInit false the object is built from the DB row but init is not run, so the
            // caller must call it before relying on initialised state.
            if (bInit) init();
        }
        /// <summary>
        /// Inizializzazione variabili dell'oggetto
        /// </summary>
        public override void init()
        {
            base.init();
        }
        /// <summary>
        /// Impostazione dei valori di default dell'oggetto
        /// </summary>
        public override void setDefault()
        {
            // Base defaults are set first, then overwritten by the component's template object for
            // this type. The name is assigned last, so the value from getNextName is the one the
            // object keeps.
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");			// Indice
        }
        /// <summary>
        /// Nome del csiObject
        /// </summary>
        /// <returns></returns>
        public override string objectName()
        {
            // Fixed identifier for this object kind, returned the same way for every instance.
            return "CondottaPressione";
        }
        /// <summary>
        /// Indice icona da visualizzare nell'elenco
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override int getIcon(int mode)
        {
            // The same icon index is returned for every mode.
            return 1020;
        }
        /// <summary>
        /// Calcolo dei parametri da salvare a DB
        /// </summary>
        /// <param name="name">nome della funzione che ne richiede il calcolo</param>
        /// <returns></returns>
        public override bool recalc(string name)
        {
            // The base class gets the first chance to handle the request; when it reports it
            // handled the name, no local work is done.
            if (base.recalc(name)) return true;

            csiTipologia _tip;

            // Only the "Formula" request is handled here; any other name returns false so the
            // caller knows nothing was computed.
            if (name.Equals("Formula"))
            {
                _tip = getTipologia();
                string nomeFormula = getNomeFormula();
                // Without a tipologia, K is left at its stored value, yet the method still reports
                // the request as handled.
                if (!Object.Equals(_tip, null))
                {
                    // The roughness parameter is chosen by the position of the formula name in
                    // AcqNet._ListofFormulaEx: index 0 gives Kcw, 1 gives Kgs and 2 gives Khw. Any
                    // other name falls back to Kcw. The K property calls this on every read, so K
                    // follows the current formula.
                    if (nomeFormula.Equals(AcqNet._ListofFormulaEx[0]))
                        setVarD("K", _tip.getParameter("Kcw"));
                    else if (nomeFormula.Equals(AcqNet._ListofFormulaEx[1]))
                        setVarD("K", _tip.getParameter("Kgs"));
                    else if (nomeFormula.Equals(AcqNet._ListofFormulaEx[2]))
                        setVarD("K", _tip.getParameter("Khw"));
                    else
                        setVarD("K", _tip.getParameter("Kcw"));
                }

                return true;
            }
            return false;
        }
        /// <summary>
        /// Elenco comandi contestuali per l'oggetto
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> ls = base.getCommands();
            // The base list may be null; an empty dictionary is used then so the local command can
            // still be added.
            if (Object.Equals(ls, null)) ls = new Dictionary<string, csiActionCommand>();

            csiActionCommand ac;
            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            // The command number follows the base commands; for example, with three base entries
            // this one gets cmd 4. ExecuteAction finds it by its title, not by this number.
            ac.cmd = ls.Count + 1;
            ac.bRefreshView = false;
            ac.ot_type = csiType();
            ac.title = "Rendi parallela al terreno";
            // Dictionary.Add throws if the base list already holds an entry with the same title.
            ls.Add(ac.title, ac);

            return ls;
        }
        /// <summary>
        /// Gestione lista comandi di avanzamento del progetto
        /// </summary>
        /// <param name="ac"></param>
        /// <returns></returns>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Only command 1 in mode 1 gets a column list; every other request is returned
            // unchanged.
            if (ac.cmd == 1 && ac.mode == 1)
            {
                // Semicolon-separated property names that appear as columns for this object type.
                ac.columns = "Nome;Lunghezza;Tipologia;Qd;Qo;V;DH;HIni;HEnd;Verifica";
            }
            return ac;
        }
        /// <summary>
        /// Esecuzione delle azioni dell'oggetto (da contex menu)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="action"></param>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <returns></returns>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The action number is mapped back to a title through a fresh getCommands list, so
            // this string must match the title added in getCommands exactly.
            if (component.getCommandKey(this.getCommands(), action).Equals("Rendi parallela al terreno"))
            {
                double ZIni;
                string s;
                // Prompts for the burial depth with "1" as the suggested value. An empty answer
                // skips all changes.
                s = csiActionCommand.getInputNumber(component, this, "Affondamento", "", "1", 200);
                if (!s.Equals(""))
                {
                    ZIni = ExtConvert.ToDouble(s);
                    initQuotePA(ZIni);
                    // sender must be an IEdsCADView; the cast throws otherwise.
                    redraw(((IEdsCADView)sender).getCsiDrawMode());
                }
                // Returns true even when the input was empty, so the base never handles this
                // command.
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        /// <summary>
        /// Calcolo e salvataggio su DB delle quote dei vertici dell'oggetto
        /// </summary>
        /// <param name="ZIni"></param>
        public override void recalcQuote(double ZIni)
        {
            // coords is loaded only when no earlier call has filled it.
            if (coords == null) coords = loadCoords(0);

            // Every vertex first gets z = ZIni; only the first vertex keeps that value after the
            // next loop.
            for (int i = 1; i <= coords.Length; i++)
            {
                coords[i - 1].z = ZIni;
            }

            // Sets the shared static terrain reference; makeVertex and getPterr read it without
            // assigning it.
            csiEMTrasporto.territorio = (csiTerritorio)component.getTerritorio();

            double xt = coords[0].x;
            double yt = coords[0].y;
            double zq = csiEMTrasporto.territorio.getZ(xt, yt, uSdM.m, false);
            // DZt is the terrain height at the first vertex minus ZIni; for example, terrain 100
            // and ZIni 1 give 99.
            double DZt = zq - ZIni;
            double zj;
            double dd;
            double prgj;

            // Each later vertex gets z = terrain - (DZt - prog * pendenza / 100). With DZt 99,
            // pendenza 2 and prog 50, zj is 98; if the terrain there is 97, z becomes -1.
            for (int i = 2; i <= coords.Length; i++)
            {
                prgj = csiRappresentazioneMultiLinea.getProg(this, i, false);
                xt = coords[i - 1].x;
                yt = coords[i - 1].y;
                zq = csiEMTrasporto.territorio.getZ(xt, yt, uSdM.m, false);
                zj = DZt - prgj * pendenza / 100.0;
                coords[i - 1].z = zq - zj;
            }
            for (int i = 2; i <= coords.Length; i++)
            {
                double zt1 = csiEMTrasporto.territorio.getZ(coords[i - 2].x, coords[i - 2].y, uSdM.m, false);
                double zt2 = csiEMTrasporto.territorio.getZ(coords[i - 1].x, coords[i - 1].y, uSdM.m, false);
                double zq1 = zt1 - coords[i - 2].z;
                double zq2 = zt2 - coords[i - 1].z;
                double prg = csiRappresentazioneMultiLinea.getProg(this, i, false) / (-csiRappresentazioneMultiLinea.getProg(this, i - 1, false));
                dd = (zq2 - zq1) / prg;
            }
            // The recomputed elevations are written back to the DB under drawing mode 0.
            saveCoords(0, coords);
        }
        /// <summary>
        /// Tipologie di elementi di collegamento interni
        /// </summary>
        /// <returns></returns>
        public override List<int> getTipoElementiInterni()
        {

            // Type 143 is always allowed; the four further codes are added only when
            // csiTaskManager.isEI() is true.
            List<int> Types = new List<int>();
            Types.Add(143);

            if (csiTaskManager.isEI() == true)
            {
                Types.Add(151);
                Types.Add(152);
                Types.Add(153);
                Types.Add(148);
            }
            return Types;
        }
        /// <summary>
        /// Tipologie di elementi di collegamento esterni
        /// </summary>
        /// <returns></returns>
        public override List<int> getTipoElementiEsterni()
        {
            List<int> Types = new List<int>();
            Types.Add(143);
            return Types;
        }
        /// <summary>
        /// Tipo di recapito predefinito per l'oggetto
        /// </summary>
        /// <returns></returns>
        public override int getTipoRecapito()
        {
            return 143;
        }
        /// <summary>
        /// Tipologie di origine per l'oggetto
        /// </summary>
        /// <returns></returns>
        public override List<int> getTipiOrigine()
        {
            List<int> Types = new List<int>();
            // The origin types depend on the project extension: "dep" must match exactly, any
            // extension starting with "irr" shares one list, and "acq" and "idrosan" match
            // exactly. Any other extension yields an empty list.
            string ext = getExt();
            if (ext.Equals("dep"))
            {
                Types.Add(116);
                Types.Add(143);
                Types.Add(272);
                Types.Add(274);
                Types.Add(276);
                Types.Add(275);
                Types.Add(273);
            }
            else if (ext.StartsWith("irr"))
            {
                Types.Add(659);
                Types.Add(658);
            }
            else if(ext.Equals("acq"))
            {
                Types.Add(143);
                Types.Add(662);
                Types.Add(173);
            }
            else if (ext.Equals("idrosan"))
            {
                Types.Add(143);
            }
            return Types;
        }
        /// <summary>
        /// Tipologie di elementi recapitabili nell'oggetto
        /// </summary>
        /// <returns></returns>
        public override List<int> getTipiRecapito()
        {
            List<int> Types = new List<int>();
            // Uses the same extension dispatch as getTipiOrigine, with longer lists for "dep" and
            // "irr"; other extensions again give an empty list.
            string ext = getExt();
            if (ext.Equals("dep"))
            {
                Types.Add(116);
                Types.Add(143);
                Types.Add(272);
                Types.Add(274);
                Types.Add(276);
                Types.Add(275);
                Types.Add(273);
                Types.Add(279);
                Types.Add(278);
            }
            else if (ext.StartsWith("irr"))
            {
                Types.Add(658);
                Types.Add(575);
                Types.Add(173);
            }
            else if(ext.Equals("acq"))
            {
                Types.Add(143);
                Types.Add(662);
                Types.Add(173);
            }
            else if (ext.Equals("idrosan"))
            {
                Types.Add(143);
            }
            return Types;
        }
        /// <summary>Restituisce il valore del parametro ZINI</summary>
        /// <returns></returns>
        public override double getZini()
        {
            // Defaults to 1 whenever resolving "Acquedotto.Zini" throws, because the exception is
            // swallowed.
            double ZIni = 1;
            try
            {
                ZIni = csiParser.resolveD(component, "Acquedotto.Zini");
            }
            catch { }
            return ZIni;
        }
        /// <summary>
        /// Creazione dei vertici a profondità non ritrovata
        /// </summary>
        public override void makeVertex()
        {
            csiVerticeCondotta _ver;
            csiRifInfo rif = getRif();

            // Unlike recalcQuote, this always reloads coords. A null result ends the method before
            // any vertex is created.
            coords = loadCoords(0);
            if (coords == null) return;

            for (int i = 1; i <= coords.Length; i++)
            {
                string info = "";
                // The vertex gets its data row and defaults before its fields are set, so the
                // assignments below override the defaults.
                _ver = new csiVerticeCondotta(component);
                _ver.createDataRow();
                _ver.setDefault();
                _ver.Pozzetto = "";
                csiTipologia _tip = component.getDefaultTipologia(_ver.csiType());
                if (_tip != null) _ver.Tipologia = _tip.Nome;
                _ver.Link = getLink();
                // LinkPos is the 1-based vertex index; the name becomes, for example, "C1.3" for
                // the third vertex of a pipe named C1.
                _ver.LinkPos = i.ToString();
                _ver.Nome = this.Nome + "." + i.ToString();
                // Stored coordinates are relative to the reference point from getRif, so world X
                // and Y add rif.x and rif.y.
                _ver.setVar("X", (rif.x + coords[i - 1].x));
                _ver.setVar("Y", (rif.y + coords[i - 1].y));
                _ver.setVar("zf", coords[i - 1].z);
                double prog = csiRappresentazioneMultiLinea.getProg(this, i, false);
                // The terrain height comes from the static csiEMTrasporto.territorio.
                _ver.qt = csiEMTrasporto.territorio.getZ(rif.x + coords[i - 1].x, rif.y + coords[i - 1].y, uSdM.m, false);
                // Sgn is the sign of Qo, or +1 when Qo is zero; for example, Qo = -5 gives -1.
                double Sgn = 1.0; if (Qo != 0) Sgn = Qo / System.Math.Abs(Qo);
                // Head is interpolated linearly along the length. With HIni 50, DH 4, Lunghezza
                // 100, prog 25 and Sgn 1, H = 49.
                _ver.H = HIni - ((prog / Lunghezza) * DH) * Sgn;
                // Pt is the head above the terrain; Pc then adds the vertex elevation zf.
                _ver.Pt = _ver.H - _ver.qt;
                _ver.Pc = _ver.Pt + _ver.zf;

                // The first and last vertices are coded "E" and the rest "I". The last index comes
                // from getNumVertex, not coords.Length.
                if (i == 1 || i == csiRappresentazioneMultiLinea.getNumVertex(this)) info += "E";
                else info += "I";
                _ver.Codice = info;
                _ver.Info = "";
                component.addNewObject(_ver);
            }
        }
        /// <summary>
        /// Recupero informazioni sulla profondità con progressiva
        /// </summary>
        /// <param name="prog">progressiva espressa in m</param>
        /// <param name="name">nome della variabile della quale ricercare il dato</param>
        /// <returns></returns>
        public override string getProgInfo(double prog, string name)
        {
            string s;
            string s2 = "";
            // Only "piezo" produces a value; any other name returns an empty string.
            if (name.Equals("piezo"))
            {
                // A local copy of DH that the internal-element branches below replace.
                double DH = this.DH;
                double Sgn = 1.0; if (Qo != 0) Sgn = Qo / System.Math.Abs(Qo);
                double lung = this.getLunghezza(false);
                // A zero length returns "0" before any division by lung.
                if (lung == 0) return "0";

                // Special handling applies only when exactly one element of type 148 or 151 is
                // found; otherwise the plain linear line below is used.
                csiObject[] _oi = getElementiInterni(new int[] { 148, 151 });
                if ((_oi != null) && (_oi.Length == 1) && (_oi[0].csiType() == 151))
                {
                    double prgEl = ((csiElementoInterno)_oi[0]).getProg();
                    double DYEl = _oi[0].getVarD("DY");
                    // For type 151 with DY > 0, DH becomes HIni - HEnd - DY. Example with HIni 50,
                    // HEnd 40, DY 4 and lung 100: DH is 6. Past the element, prog 80 gives 50 - 4
                    // - 4.8 = 41.2.
                    if ((prgEl != -1) && (prgEl < prog) && (DYEl > 0))
                    {
                        DH = HIni - HEnd - DYEl;
                        s = System.Convert.ToString(HIni - DYEl - DH * (prog / lung) * Sgn);
                        return s;
                    }
                    else if ((prgEl != -1) && (prgEl == prog) && (DYEl > 0))
                    {
                        DH = HIni - HEnd - DYEl;
                        double q1 = HIni - DH * (prog / lung) * Sgn;
                        double q2 = q1 - DYEl * Sgn;
                        s = System.Convert.ToString(q1) + ";" + System.Convert.ToString(q2);
                        return s;
                    }
                    else
                    {
                        DH = HIni - HEnd - DYEl;
                        s = System.Convert.ToString((HIni - DH * (prog / lung) * Sgn));
                        return s;
                    }
                }
                else if ((_oi != null) && (_oi.Length == 1) && (_oi[0].csiType() == 148))
                {
                    double prgEl = ((csiElementoInterno)_oi[0]).getProg();
                    double HEl = _oi[0].getVarD("H");
                    // For type 148 with H > 0 at or before prog, a ";"-separated pair is returned,
                    // whose second value adds HEl*Sgn to the first. Otherwise control falls
                    // through to the linear line.
                    if ((prgEl != -1) && (prgEl <= prog) && (HEl > 0))
                    {
                        DH = HIni - HEnd - HEl;
                        double q1 = HIni - DH * prog * Sgn;
                        double q2 = q1 + HEl * Sgn;
                        s2 = System.Convert.ToString(q1) + ";" + System.Convert.ToString(q2);
                        return s2;
                    }
                }
                // A zero DH falls back to HIni - HEnd before interpolating.
                if (DH == 0) DH = (HIni - HEnd);
                s2 = ExtConvert.ToString((HIni - DH * (prog / lung) * Sgn));
            }
            return s2;
        }
        /// <summary>
        /// Restituzione dei parametri da riportare in tabella per N
        /// </summary>
        /// <returns></returns>
        public override string[] getIdroInfo()
        {
            double qp = getVarD("Qo");
            double vp = getVarD("V");
            // "0.##" keeps at most two decimals, so Qo 12.3456 and V 1.2 give "Qo=12.35l/s
            // V=1.2m/s".
            string s = "Qo=" + qp.ToString("0.##") + "l/s " + "V=" + vp.ToString("0.##") + "m/s";
            string[] ss = new string[1];
            ss[0] = s;
            return ss;
        }
        /// <summary>
        /// Calcola la pressione rispetto al terreno 
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        public double getPterr(int v)
        {
            // v is a 1-based vertex index.
            if (coords == null) coords = loadCoords(0);
            double Sgn = 1.0; if (Qo != 0) Sgn = Qo / System.Math.Abs(Qo);
            double prg = csiRappresentazioneMultiLinea.getProg(this, v, false);
            double qt = csiEMTrasporto.territorio.getZ(coords[v - 1].x, coords[v - 1].y, uSdM.m, false);

            // The interpolated piezometric head at the vertex's chainage minus the terrain height.
            // For example, HIni 50, DH 4, Lunghezza 100, chainage 50 and terrain 45 give 3.
            double Pterr = (HIni - prg / Lunghezza * DH * Sgn) - qt;
            return Pterr;
        }
        /// <summary>
        /// Calcola la pressione in chiaro
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        public double getPtubo(int v)
        {
            // getPterr(v) is evaluated first, and it loads coords when null, before coords[v - 1]
            // is read here.
            return (getPterr(v) + coords[v - 1].z + diametro / 2.0);
        }
        /// <summary>
        /// Restituisce il nome della formula calcolo perdite di carico
        /// </summary>
        /// <returns></returns>
        public virtual string getNomeFormula()
        {
            // The returned name is what recalc compares against AcqNet._ListofFormulaEx.
            return csiParser.resolve(component, "CalcoloReteAcquedotto.Formula");
        }
        /// <summary>
        /// Calcola definendo le quantità prioritarie da utilizzare per il calcolo del computo metrico
        /// </summary>
        /// <param name="criterio"></param>
        /// <returns></returns>
        public override double resolveCriterioComputo(csiCriterioComputo criterio)
        {
            // Excavation and backfill quantities are fixed constants; length is rounded to two
            // decimals. Any other criterion goes to the base.
            if (criterio.Qtà.Equals("$volume_scavo")) return (0.4);
            if (criterio.Qtà.Equals("$volume_reinterro")) return (0.2);
            if (criterio.Qtà.Equals("$lunghezza")) return (System.Math.Round(Lunghezza, 2));
            return (base.resolveCriterioComputo(criterio));
        }
        /// <summary>
        /// Diametro esterno
        /// </summary>
        [FilterColor(true)]
        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [System.ComponentModel.DisplayName("Diametro")]
        [System.ComponentModel.Description("Diametro esterno")]
        [System.ComponentModel.Category("C) Geometria")]
        [Position(1, 1, 0)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [DecimalAttribute(0)]
        public double diametro
        {
            get
            {
                // The getter also stores the value it returns through setVarD: the Forma2D height
                // in mm, or 0 when there is no tipologia or shape.
                csiTipologia tip = getTipologia();
                if (tip != null)
                {
                    if (tip.Forma2D != null)
                        return setVarD("diametro", tip.Forma2D.getAltezza(uSdM_L.mm));
                }
                return setVarD("diametro", 0.0);
            }
        }
        /// <summary>
        /// Spessore
        /// </summary>
        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [System.ComponentModel.DisplayName("Spessore")]
        [System.ComponentModel.Description("Spessore")]
        [System.ComponentModel.Category("C) Geometria")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(1, 1, 0)]
        public double spessore
        {
            get
            {
                // Same pattern as diametro: the Forma2D thickness in mm is stored and returned, or
                // 0.
                csiTipologia tip = getTipologia();
                if (tip != null)
                {
                    csiForma2D f2 = tip.Forma2D;
                    if (f2 != null)
                    { return setVarD("spessore", f2.getSpessore(uSdM_L.mm)); }
                }
                return setVarD("spessore", 0.0);
            }
        }
        /// <summary>
        /// Diametro interno
        /// </summary>
        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DecimalAttribute(0)]
        [System.ComponentModel.DisplayName("Diametro interno")]
        [System.ComponentModel.Description("Diametro interno equivalente")]
        [System.ComponentModel.Category("C) Geometria")]
        [Position(1, 1, 0)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double diametroInterno
        {
            // Outer diameter minus twice the wall; for example, 110 and 10 give 90.
            get { return setVarD("diametroInterno", diametro - 2.0 * spessore); }
        }
        /// <summary>
        /// Q di progetto
        /// </summary>
        [FilterColor(true)]
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [System.ComponentModel.DisplayName("Q di progetto")]
        [System.ComponentModel.Description("Portata circolante")]
        [System.ComponentModel.Category("D) Caratteristiche idrauliche")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(1, 1, 0)]
        public double Qo
        {
            get { return getVarD("Qo"); }
            set { setVar("Qo", value); }
        }
        /// <summary>
        /// K di scabrezza
        /// </summary>
        [FilterColor(true)]
        [System.ComponentModel.Description("Coeff. di scabrezza. E' possibile modificare il valore dai parametri della tipologia")]
        [System.ComponentModel.Category("V) Verifica")]
        [Position(-1, -1, 0)]
        public double K
        {
            // Every read first reruns recalc("Formula"), so K follows the current formula and
            // tipologia.
            get { recalc("Formula"); return getVarD("K"); }
        }
        /// <summary>
        /// Velocità
        /// </summary>
        [FilterColor(true)]
        [SdMAttribute(uSdM.m_sec, uSdM.m_sec)]
        [Range("[0;20]")]
        [System.ComponentModel.DisplayName("Velocità")]
        [System.ComponentModel.Description("Velocità")]
        [System.ComponentModel.Category("D) Caratteristiche idrauliche")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double V
        {
            get { return getVarD("V"); }
            set { setVarRange("V", value); }
        }
        /// <summary>
        /// Perdita di carico
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [FilterColor(true)]
        [System.ComponentModel.Description("Perdita di carico")]
        [System.ComponentModel.Category("V) Verifica")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        public double DH
        {
            get
            {
                // For "veridr" and "dep" projects, DH is the stored value written by the setter.
                // For other extensions, each read overwrites it with HIni - HEnd, so a value set
                // through the setter does not last.
                if ((getExt() == "veridr") || (getExt() == "dep")) return getVarD("DH"); return setVarD("DH", HIni - HEnd);
            }
            set { setVar("DH", value); }
        }
        /// <summary>
        /// Quota piezometrica iniziale
        /// </summary>
        [FilterColor(true)]
        [SdMAttribute(uSdM.mca, uSdM.mca)]
        [System.ComponentModel.Description("Quota piezometrica nell'estremo iniziale")]
        [System.ComponentModel.Category("V) Verifica")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double HIni
        {
            get { return getVarD("HIni"); }
            set { setVar("HIni", value); }
        }
        /// <summary>
        /// Quota piezometrica finale
        /// </summary>
        [FilterColor(true)]
        [SdMAttribute(uSdM.mca, uSdM.mca)]
        [System.ComponentModel.Description("Quota piezometrica nell'estremo finale")]
        [System.ComponentModel.Category("V) Verifica")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double HEnd
        {
            get { return getVarD("HEnd"); }
            set { setVar("HEnd", value); }
        }
        /// <summary>
        /// Pressione minima sulla condotta
        /// </summary>
        [System.ComponentModel.Description("Pressione minima riscontrata lungo la condotta")]
        [System.ComponentModel.Category("V) Verifica")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pmin
        {
            get { return getVarD("Pmin"); }
        }
        /// <summary>
        /// Pressione massima sulla condotta
        /// </summary>
        [System.ComponentModel.Description("Pressione massima riscontrata lungo la condotta")]
        [System.ComponentModel.Category("V) Verifica")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Pmax
        {
            get { return getVarD("Pmax"); }
        }
        /// <summary>
        /// Disegna su profilo
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="rif"></param>
        public override void drawProfilo(csiDrawMode mode, csiRifInfo rif)
        {
            // The base drawing comes first; the piezometric line is added only when the profile
            // options ask for it. viewObjectOptions must be a csiProfilo.ViewOption.
            base.drawProfilo(mode, rif);

            csiProfilo.ViewOption opt = (csiProfilo.ViewOption)mode.viewObjectOptions;
            if (opt.bPiezometriche == false) return;

            IEdsCADView cadView = mode.cadView();

            if (Lunghezza == 0) return;
            // The current colour is saved and restored at the end; the pen style is reset to solid
            // rather than restored.
            csiColor tmpColor = cadView.getColor();
            cadView.setTooltip("Piezometrica " + getTooltip(mode));
            ((IEdsDrawView)cadView).setLink(csiType(), ID);
            // The custom colour and pen are applied only when profiloViewOptions is set.
            if (Object.Equals(profiloViewOptions, null) == false)
            {
                cadView.setColor(profiloViewOptions.colPz);
                cadView.setPenStyle(profiloViewOptions.psPz);
            }
            List<point3D> pts = new List<point3D>();

            for (int i = 1; i <= coords.Length; i++)
            {
                double prg = csiRappresentazioneMultiLinea.getProg(this, i, false);
                string vp = getProgInfo(prg, "piezo");
                double q1 = 0;
                double q2 = 0;
                // A single value gives one point. A "q1;q2" pair gives two points at the same x,
                // which draws a vertical step. A split with other than two parts leaves both
                // values at 0.
                if (vp.Contains(";") == false)
                {
                    q1 = System.Convert.ToDouble(vp);
                    q2 = q1;
                }
                else
                {
                    string[] lvp = vp.Split(';');
                    if (lvp.Length == 2)
                    {
                        q1 = System.Convert.ToDouble(lvp[0]);
                        q2 = System.Convert.ToDouble(lvp[1]);
                    }
                }
                // x = rif.x + prg * sc and y = rif.y + (q - FondPressioni) * sc2. For example, prg
                // 20, sc 1, q 45, FondPressioni 40 and sc2 10 put the point 20 right and 50 above
                // the reference.
                pts.Add(new point3D(rif.x + prg * rif.sc, rif.y + (q1 - (opt.FondPressioni)) * rif.sc2, 0));
                if (q2 != q1) pts.Add(new point3D(rif.x + prg * rif.sc, rif.y + (q2 - (opt.FondPressioni)) * rif.sc2, 0));
            }
            // The point count is passed up front, then every collected point is added. The false
            // argument to polyline3DEnd is the same flag passed as false to setPolyline for pipe
            // outlines.
            cadView.polyline3DStart(csiColor.foreground, "VUOTO", pts.Count);
            foreach (point3D p3d in pts)
                cadView.polyline3DAdd(p3d.x, p3d.y, p3d.z);
            cadView.polyline3DEnd(false);
            cadView.setColor(tmpColor);
            cadView.setPenStyle(PenStyle.solid);
        }
        /// <summary>
        /// Disegna su sezione
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="rif"></param>
        /// <param name="Prog"></param>
        /// <param name="Qp_asse"></param>
        /// <param name="terreno"></param>
        /// <param name="selSezoneTipo"></param>
        /// <returns></returns>
        public override point3D[] drawSezione(csiDrawMode mode, csiRifInfo rif, double Prog, double Qp_asse, point2D[] terreno, string selSezoneTipo)
        {
            point3D[] pts3d;
            // Adds nothing to the base section drawing and returns its points unchanged.
            pts3d = base.drawSezione(mode, rif, Prog, Qp_asse, terreno, selSezoneTipo);
            return pts3d;
        }
        /// <summary>
        /// Verifica visualizzazione da M-SETTINGS
        /// </summary>
        public static bool bVisualizzaBlocchiAncoraggio = true;
        /// <summary>
        /// Verifica visualizzazione da M-SETTINGS
        /// </summary>
        public static bool bVisualizzaPezziSpeciali = true;
        /// <summary>
        /// Verifica visualizzazione da M-SETTINGS
        /// </summary>
        public static bool bVisualizzaSfiati = true;
        /// <summary>
        /// Verifica visualizzazione da M-SETTINGS
        /// </summary>
        public static bool bVisualizzaScarichi = true;
        /// <summary>
        /// Verifica visualizzazione da M-SETTINGS
        /// </summary>
        public static bool bVisualizzaValvole = true;
        /// <summary>
        /// Verifica visualizzazione da M-SETTINGS
        /// </summary>
        public static bool bVisualizzaIdranti = true;
        /// <summary>
        /// Verifica visualizzazione da M-SETTINGS
        /// </summary>
        public static bool bVisualizzaVenturimetri = true;

    }
}
