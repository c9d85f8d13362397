/*
 * Models an open channel in a drainage network: it stores geometry and rain data through
 * getVar/setVar, builds a hydraulic cross section from its tipologia, and derives depth, velocity,
 * freeboard and capacity from that section. createSez fills the shared sez field. Nearly every
 * hydraulic getter, veridr, calcQmax and the chart call it first, then write their result back
 * with setVarD. Vertex elevations come from the terrain held in csiEMTrasporto.territorio together
 * with pendenza in recalcQuote, which the CSV import, the action handler and the activate path all
 * reuse. Commands, tooltips, checks and the CSV import connect the channel to the host editor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;

namespace selbeZa
{
    /// <summary>
    /// Classe di accesso ai dati della tabella Canale
    /// </summary>
    public class csiCanale : csiEMTFluido
    {
        /// <summary>
        /// Cached hydraulic section rebuilt by createSez. It stays null until a rectangular,
        /// trapezoidal or open polygonal shape has been seen, and an unsupported shape leaves the
        /// previous section in place.
        /// </summary>
        public sezIdr sez = null;
        /// <summary>
        /// Shared category label for the rain-flow properties Ac, Phi, Wp and tr; it must be const
        /// so the Category attributes can use it.
        /// </summary>
        private const string catDatiQPioggia = "D) Dati portata di pioggia";
        /// <summary>
        /// Static list of category descriptions shared by every channel instance and by
        /// objStringConverter. Each init call refreshes it from list id 3244, the same id the
        /// "Definisci categorie" command opens.
        /// </summary>
        public static string[] _ListofCategorie;

        #region create+init
        /// <summary>
        /// Builds the object without calling init, so the category list is not refreshed; add
        /// relies on createDataRow and setDefault afterwards.
        /// </summary>
        public csiCanale(csiComponent component) : base(component) { }
        /// <summary>
        /// Always runs init after the base constructor.
        /// </summary>
        public csiCanale(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// Runs init only when bInit is true, letting callers skip the category list reload.
        /// </summary>
        public csiCanale(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }
        public override void init()
        {
            base.init();
            _ListofCategorie = component.fillStringList(_ListofCategorie, 3244, "Descrizione", true);
        }
        public override void setDefault()
        {
            // Copies the fields of the component's template object of this type, then assigns the
            // next free name so the template's name is never kept.
            base.setDefault();
            copyFrom(component.getObject(csiType())); //Initialize from empty tipologia
            Nome = component.getNextName(csiType(), "");
        }
        #endregion
        #region Funzionalità di base
        public override string objectName() { return "Canale"; }
        public override string objectListName() { return "Canali"; }
        /// <summary>
        /// Type id 127 is also passed literally to getFirstTipologia in add and to getObject in
        /// loadExternalData, so those calls must stay in step with this value.
        /// </summary>
        public override int csiType() { return 127; }
        
        public override int getIcon(int mode) { return 1220; }
        public override string getTooltip(csiDrawMode mode)
        {
            string tooltip = "Canale " + Nome + "\n";
            string ext = getExt();
            // The category appears in parentheses only when one is assigned; an unset category
            // reads as "(non assegnato)" and is omitted.
            if (!Categoria.Equals("(non assegnato)"))
                tooltip = "Canale " + Nome + " (" + Categoria + ")\n";
            // Draw modes 0 and 1 show design or verification data, and with the "prfcor" extension
            // only length and design flow. Modes 2 and 3 show tipologia, length and slope; any
            // other mode shows just the header line.
            if (mode.drawmode <= 1)
            {
                if (ext != "prfcor")
                {
                    // Outside the "Verifica idraulica" view the stored pendenza and rain data are
                    // shown. In that view the computed slope is shown with Qo, V and Franco, and
                    // the V and Franco getters rebuild the section to produce them.
                    if (!mode.viewmodeName.Equals("Verifica idraulica"))
                    {
                        tooltip += Tipologia + "\nL=" + Lunghezza.ToString("0.##") + "m P=" + pendenza.ToString() + "%";
                        tooltip += "\nAc=" + Ac.ToString("0.##") + "ha Phi=" + Phi.ToString("0.##");
                    }
                    else if (mode.viewmodeName.Equals("Verifica idraulica"))
                        tooltip += Tipologia + "\r\nL=" + Lunghezza.ToString("0.##") + " m pendenza=" +
                          pendenza_calc.ToString() + "%\r\nQ=" + Qo.ToString("0.##") + "mc/s V=" + V.ToString("0.##") +
                          "m/s Franco=" + Franco.ToString("0.##") + " m\r\n";
                }
                else
                {
                    tooltip += "L=" + Lunghezza.ToString("0.##") + " m\r\nQ=" + Qo.ToString("0.##") + " mc/s\r\n";
                }
            }
            else if (mode.drawmode == 2)
            {
                tooltip += Tipologia + "\r\nL=" + Lunghezza.ToString("0.##") + "m P=" + pendenza.ToString() + "%";
            }
            else if (mode.drawmode == 3)
            {
                tooltip += Tipologia + "\r\nL=" + Lunghezza.ToString("0.##") + "m P=" + pendenza.ToString() + "%";
            }
            return tooltip;
        }

        public override string[] getIdroInfo()
        {
            // Builds a single summary line. h is the value stored by the last calculation, while
            // the V property rebuilds the section and recomputes the velocity.
            double qo = getVarD("Qo");
            double v = getVarD("V");
            double h = getVarD("h");
            string st = "Qo=" + Qo.ToString("0.##") + "mc/s V=" + V.ToString("0.##") + "m/s h=" + h.ToString("0.##") + "m";

            return new string[] { st };

        }
        /// <summary>
        /// ritorna la funzione di controllo dell'oggetto
        /// </summary>
        /// <returns></returns>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // Base checks run first, and a base failure is returned unchanged. In verify mode only
            // a zero pendenza fails. In chart mode both a roughness K and a computed slope are
            // required, since getChartData feeds the computed slope and the section built with K
            // into sez.getQu.
            csiCheck check = base.getCheck(mode);
            if (!check.bResult) return check;
            else if (mode == checkMode.verify && pendenza == 0)
            {
                return csiCheck.getFalse("Pendenza nulla");
            }
            else if (mode == checkMode.chart)
            {
                if (K == 0) return csiCheck.getFalse("Scabrezza non assegnata");
                else if (pendenza_calc == 0) return csiCheck.getFalse("Pendenza nulla");
                else return csiCheck.getTrue();
            }
            else
                return csiCheck.getTrue();
        }
        public override bool HasEtichette()
        {
            return true;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast throws InvalidCastException if csiObj is not a channel. After the base
            // copy, only the category and the rain data are copied here.
            csiCanale csi = (csiCanale)csiObj;
            Categoria = csi.Categoria;
            Ac = csi.Ac;
            Phi = csi.Phi;
            Wp = csi.Wp;
        }
        /// <summary>
        /// Returns an empty list: the channel declares no internal element types.
        /// </summary>
        public override List<int> getTipoElementiInterni()
        {
            List<int> tp = new List<int>();
            return tp;
        }
        /// <summary>
        /// Ritorna il pacchetto di appartenenza degli oggetti da spuntare nella form di aggiunta
        /// </summary>
        /// <returns></returns>
        public override object getDefaultClass(string tipo)
        {
            // Only the "Tipologia" property is restricted, to the "Manufatti.canali" package; add
            // uses the same package to pick the first tipologia.
            if (tipo.Equals("Tipologia"))
                return "Manufatti.canali";
            else
                return base.getDefaultClass(tipo);
        }

        /// <summary>
        /// Hides the placement coordinates and a few fields from the property grid. Wp and tr stay
        /// reachable through the "Dati Pioggia" list columns set in checkActionCommand.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> ret = new List<string>();
            ret.AddRange(new string[] { "X", "Y", "Z", "XLog", "YLog", "ZLog", "CoordinateLog", "Piano",
                "rotZ", "X2", "Y2","Lat", "Lng" });
            ret.AddRange(new string[] { "Origine", "Recapito", "Wp", "tr" });
            return ret.ToArray();
        }
        public override string[] getNewObjectList(int drawmode)
        {
            List<string> ret = new List<string>();
            ret.AddRange(new string[] { "Crea con quota iniziale e pendenza", "Crea con quota iniziale e finale", "Crea parallela al terreno" });
            // The polyline creation options appear only when csiTaskManager.isEI() is true and the
            // draw mode is 0.
            if (csiTaskManager.isEI() && drawmode == 0)
                ret.AddRange(new string[] { "Crea da polilinee", "Crea da polilinee 3D" });
            return ret.ToArray();
        }
        /// <summary>
        /// Definisco le sezioni alveo
        /// </summary>
        /// <returns></returns>
        public override sezAlveo[] getSezioniAlveo()
        {
            // territorio is a static shared by transport elements; it is fetched from the
            // component only while it is still null.
            if (csiEMTrasporto.territorio == null)
                csiEMTrasporto.territorio = (csiTerritorio)component.getTerritorio();
            List<sezAlveo> ret = new List<sezAlveo>();

            double L = lunghezza_calc;
            double P = pendenza_calc;
            // The channel is split into 100 reaches of length dL; for L = 200 m, dL = 2 m.
            double dL = L / 100;
            csiTipologia tp = getTipologia();
            sezIdr idr = null;
            // Only rectangular and trapezoidal shapes give sections here, both using the GS
            // formula with a fixed coefficient of 70. The trapezoid side is passed as the tangent
            // of the inclination in degrees, so 45° gives 1. Any other shape returns an empty
            // array.
            if (tp.Forma2D.Tipo.StartsWith("Rettangolare"))
                idr = new sezRett(Nome, tp.Forma2D.getLunghezza(uSdM_L.m), tp.Forma2D.getAltezza(uSdM_L.m), 0, sezIdr.getFormulaPL("GS"), 70);
            else if (tp.Forma2D.Tipo.Equals("Trapezia"))
                idr = new sezTrap(Nome, tp.Forma2D.getLunghezza(uSdM_L.m), tp.Forma2D.getAltezza(uSdM_L.m),
                    Math.Tan((tp.Forma2D.getInclinazione()) * Math.PI / 180), sezIdr.getFormulaPL("GS"), 70);
            if (idr == null) return ret.ToArray();
            //Costruisco la sezione idraulica
            //Recupero la quota dell'ultimo punto
            point3D pt = getBasePoint();
            // The ground elevation at the base point is the reference. Each section point keeps
            // its 2D x as x, gets y = 0 and gets z = Zend plus its 2D y.
            double Zend = csiEMTrasporto.territorio.getZ(pt.x, pt.y, uSdM.m, true);
            point2D[] pini = idr.getPoints();
            List<point3D> l = new List<point3D>();
            foreach (point2D p in pini)
                l.Add(new point3D(p.x, 0, Zend + p.y));
            sezAlveo s = new sezAlveo();
            s.setCoords(l.ToArray(), 1);
            s.formula_pl = sezIdr.TipoFormulaPL.GS;
            // The whole section is the main zone. idr.S[0] fills all three roughness slots and dL
            // fills all three reach lengths.
            s.setMainZone(1, l.Count);
            s.setK(idr.S[0], idr.S[0], idr.S[0]);
            s.setLength(dL, dL, dL);
            ret.Add(s);
            // Adds 100 copies after the first section, each lowered by P*dL*(i-1)/100. With P = 1
            // % and dL = 2 m, copy i = 51 drops 1 m. Copy i = 1 has zero shift, so the first two
            // sections share one elevation, and the array holds 101 sections.
            for (int i = 1; i <= 100; i++)
            {
                sezAlveo si = new sezAlveo(s);

                si.traslaQuote(-(P * dL * (i - 1) / 100));
                ret.Add(si);
            }
            return ret.ToArray();
        }
        /// <summary>
        /// Aggiunte di un nuovo canale
        /// </summary>
        /// <param name="component"></param>
        /// <param name="Name"></param>
        /// <param name="coords"></param>
        /// <returns></returns>
        public static csiCanale add(csiComponent component, string Name, point3D[] coords)
        {
            csiCanale newcan = new csiCanale(component);
            newcan.createDataRow();
            newcan.setDefault();
            // The given name is used only when no channel with that Nome exists; otherwise the
            // name generated by setDefault stays.
            if (Equals(component.getObject(newcan.csiType(), "Nome", Name), null))
                newcan.Nome = Name;

            // Coordinates are stored in slot 0, the slot that loadCoords(0) reads everywhere else
            // in this class.
            newcan.saveCoords(0, coords);
            // Expects at least one tipologia of type 127 in "Manufatti.canali"; the returned
            // object's Nome is used directly.
            newcan.Tipologia = component.getFirstTipologia(127, "Manufatti.canali").Nome;
            component.addNewObject(newcan);
            return newcan;
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Starts from the base commands, or from a new dictionary when the base returns null.
            // Entries are keyed by title, so Dictionary.Add throws if the base already holds one
            // of these titles.
            Dictionary<string, csiActionCommand> l = base.getCommands();
            if (Equals(l, null))
                l = new Dictionary<string, csiActionCommand>();
            #region "Definisci categorie"
            // Opens the category list with id 3244, and it does not need a selected object.
            csiActionCommand menu = new csiActionCommand(component, this);
            menu.cmd = 1;
            menu.ot_type = 3244;
            menu.title = "Definisci categorie";
            menu.icon = 1037;
            menu.bDataListView = true;
            menu.bDataTreeView = false;
            menu.bNoObjAction = true;
            menu.bListAction = true;
            l.Add(menu.title, menu);
            #endregion
            #region "Geometria"
            // Geometria, Dati Pioggia and Verifiche are read-only list views of this type that
            // differ only in mode 1, 2 and 3; checkActionCommand picks the columns for each mode.
            menu = new csiActionCommand(component, this); menu.cmd = 1; menu.bRO = true;
            menu.ot_type = csiType(); menu.objID = ID; menu.mode = 1;
            menu.title = "Geometria"; menu.icon = 1020;
            menu.bDataListView = true; menu.bNoObjAction = true;
            menu.bListAction = true;
            l.Add(menu.title, menu);
            #endregion
            #region "Dati Pioggia"
            menu = new csiActionCommand(component, this); menu.cmd = 1; menu.bRO = true;
            menu.ot_type = csiType(); menu.objID = ID; menu.mode = 2;
            menu.title = "Dati Pioggia"; menu.icon = 1029;
            menu.bDataListView = true; menu.bNoObjAction = true;
            menu.bListAction = true;
            l.Add(menu.title, menu);
            #endregion
            #region "Verifiche"
            menu = new csiActionCommand(component, this); menu.cmd = 1; menu.bRO = true;
            menu.ot_type = csiType(); menu.objID = ID; menu.mode = 3;
            menu.title = "Verifiche"; menu.icon = 1209;
            menu.bDataListView = true; menu.bNoObjAction = true;
            menu.bListAction = true;
            l.Add(menu.title, menu);
            #endregion
            #region "Scala di deflusso"
            // Command 12 appears in the edit and CAD views. Its title is not matched in
            // ExecuteAction, so it falls through to base.ExecuteAction.
            menu = new csiActionCommand(component, this); menu.cmd = 12;
            menu.ot_type = csiType(); menu.objID = ID;
            menu.title = "Scala di Deflusso"; menu.icon = 250;
            menu.bDataEditView = true; menu.bCADView = true;
            l.Add(menu.title, menu);
            #endregion
            // The current-profile command exists only with the "prfcor" extension. Its cmd is the
            // dictionary count plus one at this point, for example 6 when the base added nothing.
            if (getExt() == "prfcor")
            {
                #region "Profilo corrente"
                menu = new csiActionCommand(component, this); menu.cmd = l.Count + 1;
                menu.bSend2obj = true; menu.ot_type = 3167; menu.icon = 248;
                menu.title = "Profilo corrente"; menu.bDataEditView = true; menu.bDataListView = true;
                menu.bCADView = true;
                l.Add(menu.title, menu);
                #endregion
            }
            return l;
        }
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Only list commands (cmd 1) get columns. The modes map to the menus built in
            // getCommands, and mode 0 lists just the name and tipologia.
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                    ac.columns = "Nome;Tipologia";
                else if (ac.mode == 1)
                    ac.columns = "Nome;Tipologia;spessore;Lunghezza;pendenza";
                else if (ac.mode == 2)
                    ac.columns = "Nome;Tipologia;Ac;Phi;Wp;Tr";
                else if (ac.mode == 3)
                    ac.columns = "Nome;Tipologia;lunghezza_calc;pendenza_calc;Qo;V;Qmax;tc;Gr;Verifica";
            }
            return ac;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The key is resolved against a fresh getCommands result, so it matches the titles
            // built there.
            string key = component.getCommandKey(getCommands(), action);
            // Action 99 with "pendenza" reacts to an edited slope by recomputing elevations from
            // the stored first-vertex z, which keeps the start fixed. Other param3 values with
            // action 99 fall through to the key checks.
            if (action == 99)
            {
                if (param3.Equals("pendenza"))
                {
                    coords = loadCoords(0);
                    if (!Equals(coords, null))
                        recalcQuote(coords[0].z);
                    return true;
                }
            }
            // Commands whose key begins with "Assegna" ask for the depth below ground at the start
            // and at the end, proposing the current depths. They return early if either prompt is
            // cancelled or left empty.
            if (key.StartsWith("Assegna"))
            {
                if (Equals(coords, null))
                    coords = loadCoords(0);
                if (Equals(csiEMTrasporto.territorio, null))
                    csiEMTrasporto.territorio = (csiTerritorio)(getParent());
                // Ground minus invert gives the depth below ground at each end, and that depth is
                // what the prompts show.
                double z1 = csiEMTrasporto.territorio.getZ(coords[0].x, coords[0].y, uSdM.m), z2 = csiEMTrasporto.territorio.getZ(coords[coords.Length - 1].x, coords[coords.Length - 1].y, uSdM.m);
                double dz1 = z1 - coords[0].z;
                double dz2 = z2 - coords[coords.Length - 1].z;
                string sZ1 = dz1.ToString("0.##");
                string sZ2 = dz2.ToString("0.##");
                sZ1 = csiActionCommand.getInputNumber(component, this, "Q iniziale", "", sZ1, 0);
                if (Equals(sZ1, null) || sZ1.Equals("")) return true;
                sZ2 = csiActionCommand.getInputNumber(component, this, "Q finale", "", sZ2, 0);
                if (Equals(sZ2, null) || sZ2.Equals("")) return true;
                if (!sZ1.Equals("") && !sZ2.Equals(""))
                {
                    dz1 = Convert.ToDouble(sZ1);
                    dz2 = Convert.ToDouble(sZ2);

                    z1 = csiEMTrasporto.territorio.getZ(coords[0].x, coords[0].y, uSdM.m);
                    double zm = z1 - dz1;
                    // The slope is stored as the change in depth over the length, in percent. For
                    // example, dz1 = 1.5, dz2 = 2.5 and Lunghezza = 100 give pendenza = -1, which
                    // recalcQuote turns back into a 2.5 m depth where the progressive reaches 100.
                    pendenza = (dz1 - dz2) / Lunghezza * 100;
                    coords[0].z = zm;
                    saveCoords(0, coords);
                    recalcQuote(zm);
                    // The redraw happens only when the sender's runtime type name is "edsCADView".
                    if (sender.GetType().Name.Equals("edsCADView"))
                        redraw(((IEdsCADView)sender).getCsiDrawMode());
                }
                return true;
            }
            else if (key.Equals("Profilo corrente"))
            {
                // recalc with "@profilo" takes the veridr path and always returns true, so the
                // hydraulic values are refreshed before the profile starts.
                if (recalc("@profilo"))
                {
                    createSez();
                    // Proposes half of the section's total height as the starting depth; HTot =
                    // 1.2 proposes 0.6.
                    double testo = ((sez.getHTot()) * 0.5);
                    string shini;
                    shini = ExtConvert.ToString((double)testo);
                    shini = csiActionCommand.getInputNumber(component, this, "Inserire altezza iniziale", "[0.1;" + sez.getHTot().ToString() + "]", shini, 300);
                    // An empty answer, "0", or a value at or above HTot ends the command without
                    // computing.
                    if (shini.Equals("") || shini.Equals("0")) return true;
                    testo = ExtConvert.ToDouble(shini);
                    if (testo >= sez.getHTot())
                        return true;
                    // Calculation type 0 uses the slope converted from percent to m/m, the design
                    // flow Qo and the channel length.
                    PrfCor p = new PrfCor();
                    p.tipocalcolo = 0;
                    p.ho = (double)testo;
                    p.pend = (double)(pendenza / 100);
                    p.Q = (double)Qo;
                    p.sez = sez;
                    p.L = Lunghezza;
                    p.Calculate();
                    // Rows in list 3167 are replaced only when the calculation produced results;
                    // the list editor is shown in both cases.
                    if (p.results.Count > 0)
                    {
                        component.clearData(3167);
                        foreach (PrfCor.DatiProfilo pr in p.results)
                        {
                            csiPrfCorData.add(component, pr.h, pr.E, pr.DE, pr.J, pr.Jm, pr.DS, pr.S, pr.Spinta);
                        }
                    }
                    csiActionCommand.ShowListEditor(component, this, 3167, key, true);
                }
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Uses the network-wide ReteDeflusso.Zini expression; any exception from the parser falls
        /// back to the inherited value.
        /// </summary>
        public override double getZini()
        {
            double z;
            try
            {
                z = csiParser.resolveD(component, "ReteDeflusso.Zini");
            }
            catch { z = base.getZini(); }
            return z;
        }
        public override void recalcQuote(double ZIni)
        {
            // Coordinates are loaded from slot 0 only when not already cached. Fewer than two
            // vertices leaves them unchanged.
            if (Equals(coords, null))
                coords = loadCoords(0);
            if (coords.Length < 2) return;
            // Always refreshes the shared territorio from the component before sampling ground
            // elevations.
            csiEMTrasporto.territorio = (csiTerritorio)component.getTerritorio();
            double x = coords[0].x, y = coords[0].y;
            coords[0].z = ZIni;
            // ddz is the depth of the start below ground; ground 101.5 with ZIni 100 gives ddz =
            // 1.5.
            double zini = csiEMTrasporto.territorio.getZ(x, y, uSdM.m);
            //Calcolo la differenza tra la quota del terreno e ZIni
            double ddz = zini - ZIni;
            //Calcolo delle quote su pendenza imposta partendo dalla quota ZIni
            for (int i = 2; i <= coords.Length; i++)
            {
                double prog = csiRappresentazioneMultiLinea.getProg(this, i, false);
                double xp = coords[i - 1].x, yp = coords[i - 1].y;
                double zter = csiEMTrasporto.territorio.getZ(xp, yp, uSdM.m);
                // Each later vertex is placed at a depth of ddz - prog*pendenza/100 below its own
                // ground. For example, ddz = 1.5, prog = 50 and pendenza = 2 give a depth of 0.5,
                // so pendenza is measured against the terrain rather than as an absolute fall.
                double zp = ddz - (prog * pendenza / 100);
                coords[i - 1].z = zter - zp;
            }
            //calcolo delle pendenze

            for (int i = 2; i <= coords.Length; i++)
            {
                double zter1 = csiEMTrasporto.territorio.getZ(coords[i - 2].x, coords[i - 2].y, uSdM.m);
                double zter2 = csiEMTrasporto.territorio.getZ(coords[i - 1].x, coords[i - 1].y, uSdM.m);
                double dz1 = zter1 - coords[i - 2].z;
                double dz2 = zter2 - coords[i - 1].z;
                double l = csiRappresentazioneMultiLinea.getProg(this, i, false) - csiRappresentazioneMultiLinea.getProg(this, i - 1, false);
                double pnd = (dz2 - dz1) / l;
            }
            saveCoords(0, coords);

        }
        public override bool collegaAlPrecedente(csiEMTrasporto precElem, bool bInverted)
        {
            // Both coordinate sets are reloaded from storage, and the link fails if either is
            // missing.
            if (Equals(precElem, null))
                return false;
            precElem.coords = precElem.loadCoords(0);
            if (Equals(precElem.coords, null))
                return false;
            coords = loadCoords(0);
            if (Equals(coords, null))
                return false;
            // Only the first vertex z is aligned to the previous element's last vertex; the other
            // vertices are not recomputed here.
            coords[0].z = precElem.coords[precElem.coords.Length - 1].z;
            saveCoords(0, coords);
            return true;
        }
        public override csiVerifica getVerifica(int mode)
        {
            csiVerificaIdraulica _verIdr = null;
            csiVerificaStatica _verStat = null;
            // Exceptions from the hydraulic check are swallowed. With no result, the inherited
            // verification is returned.
            try
            {
                _verIdr = getVerificaIdraulica(mode);
            }
            catch (Exception) { }
            if (!Equals(_verIdr, null) && !Equals(_verStat, null))
            {
                _verIdr.status += "-" + _verStat.status;
                return _verIdr;
            }
            else if (!Equals(_verIdr, null))
                return _verIdr;
            else if (!Equals(_verStat, null))
                return _verStat;
            else
                return base.getVerifica(mode);
        }
        #endregion
        #region importa/esporta
        public override bool canLoadExternalData(int mode)
        {
            return true;
        }
        public override string getFilterImportData(int mode)
        {
            return "File di testo con canali|*.csv;*.dat;*.txt";
        }
        public override bool loadExternalData(string filename)
        {
            double zini = 0;
            /*Struttura del file:
            Campo1;Campo2;Campo3;Campo4;Campo5;Campo6;Campo7;Campo8
            nome;lista delle coordinate;tipologia;pendenza;Ac;phi;Wp;tr
            */
            csiEMTrasporto.territorio = (csiTerritorio)component.getTerritorio();
            // The import needs a terrain; without one, nothing is read and false is returned.
            if (Equals(csiEMTrasporto.territorio, null))
                return false;
            // Every imported channel starts from the same ReteDeflusso.Zini value. Unlike getZini,
            // a parser exception is not caught here.
            zini = csiParser.resolveD(component, "ReteDeflusso.Zini");
            StreamReader re = new StreamReader(filename);
            // The first line is read and discarded as a header.
            string input = re.ReadLine();
            input = re.ReadLine();
            while (!Equals(input, null))
            {
                // Blank lines and lines starting with '#' are skipped, and so are rows with fewer
                // than three fields.
                if (input.Equals("") || input.Trim().Equals("") || input[0] == '#')
                {
                    input = re.ReadLine();
                    continue;
                }
                string[] c = input.Split(';');
                if (c.Length < 3)
                {
                    input = re.ReadLine();
                    continue;
                }
                // A new instance is taken from getObject(127, 0) and reset with createDataRow and
                // setDefault before the row's values are applied.
                csiCanale csi = (csiCanale)component.getObject(127, 0);
                csi.createDataRow();
                csi.setDefault();
                csi.Nome = c[0];
                // Field 2 is a comma-separated x,y list that needs at least two points and an even
                // count; "0,0,10,5" gives (0,0) and (10,5). A malformed list ends the whole import
                // at that row.
                string[] cpt = c[1].Split(',');
                if (cpt.Length < 4 || (cpt.Length % 2 != 0))
                    break;
                // pts gets half as many entries as there are values. Only x and y are set here; z
                // comes from recalcQuote.
                point3D[] pts = new point3D[cpt.Length / 2];
                int j = 0;
                for (int i = 1; i <= cpt.Length; i += 2)
                {
                    pts[j] = new point3D(Convert.ToDouble(cpt[i - 1]), Convert.ToDouble(cpt[i]));
                    j++;
                }
                csi.saveCoords(0, pts);
                // A tipologia starting with '?' is looked up by findTipologia on the rest of the
                // text and left unset if nothing is found; any other text is used as the name
                // directly.
                if (c[2][0].Equals('?'))
                {
                   csiTipologia tp =  findTipologia(c[2].Substring(1));
                    if (!Equals(tp, null))
                        csi.setVar("Tipologia", tp.Nome);
                }
                else
                    csi.setVar("Tipologia", c[2]);
                // A null tipologia falls back to the component's default for this type.
                if (Equals(csi.Tipologia, null))
                    csi.setVar("Tipologia", component.getDefaultTipologia(csi.csiType()));
                // Fields 4 to 8 are optional and applied in order: pendenza, Ac, Phi, Wp and tr.
                if (c.Length >= 4)
                    csi.pendenza = Convert.ToDouble(c[3]);
                if (c.Length >= 5)
                    csi.Ac = Convert.ToDouble(c[4]);
                if (c.Length >= 6)
                    csi.Phi = Convert.ToDouble(c[5]);
                if (c.Length >= 7)
                    csi.Wp = Convert.ToDouble(c[6]);
                if (c.Length >= 8)
                    csi.tr = Convert.ToInt32(c[7]);

                // Elevations are computed from zini and pendenza before the channel is added to
                // the component.
                csi.recalcQuote(zini);
                component.addNewObject(csi);
                input = re.ReadLine();
            }
            re.Close();
            return true;
        }
        #endregion
        #region grafico
        public override string[] getChartList()
        {
            return (new string[] { "h-Q" });
        }

        public override csiChartData getChartData(csiChartMode mode)
        {
            // Only mode 1 produces the h-Q series. Other modes return chart data with no series,
            // and a missing section returns null.
            createSez();
            //restituisce un dataset di punti h_Q e/o v_Q
            //il dataset dei punti può contenere più sottodataset (series)
            if (Equals(sez, null))
                return null;
            double h = sez.getHTot();
            csiChartData chartdata = new csiChartData();
            csiSeriesDataChart serie = null;
            if (mode.mode == 1)
            {
                chartdata.Title = "Scala Deflusso h-Q";
                serie = new csiSeriesDataChart("Scala Deflusso", "Q[mc/s]", "h", csiChartType.Line);
                // Samples the depth every 0.01 m up to HTot and plots Q, rounded to 2 decimals,
                // against h; HTot = 1.0 yields about 100 points.
                for (double hu = 0.01; hu <= h; hu += 0.01)
                {
                    double Qp = sez.getQu(hu, pendenza_calc / 100);
                    serie.addPoint(Math.Round(Qp, 2), hu);
                }
                chartdata.addSeries(serie);
            }
            return chartdata;
        }
        #endregion
        #region calctable
        public override double calc(object sender, string varname, double value)
        {
            // Only Qo is computed here. The calculator object 3269 is filled with this channel's
            // data, opened for editing, and its Q is returned. Any other variable, or a missing
            // calculator, returns value unchanged.
            if (varname.Equals("Qo"))
            {
                csiCalcPortataBacino calc = (csiCalcPortataBacino)component.getObject(3269, 1);
                if (!Equals(calc, null))
                {
                    calc.Descrizione = "Canale: " + Nome;
                    string method = csiParser.resolve(component, "CalcoloReteDeflusso.FormulaQ");
                    calc.Metodo = method;
                    //a e n
                    csiObject pz = component.getObject(3122, 1);
                    if (!Equals(pz, null))
                    {
                        calc.setVar("a", pz.getVarD("a"));
                        calc.setVar("n", pz.getVarD("n"));
                    }
                    // Ac is in hectares and is divided by 100 to give km²; Ac = 250 ha sets Area =
                    // 2.5.
                    calc.setVar("Area", Ac / 100);
                    calc.setVar("Phi", Phi);
                    // Each method gets its own extra inputs. Height is lunghezza_calc *
                    // pendenza_calc / 100 and length is in km rounded to 3 decimals, so 1500 m at
                    // 2 % gives H = 30 and L = 1.5.
                    if (method.Equals("Giandotti"))
                    {
                        calc.setVar("H", lunghezza_calc * pendenza_calc / 100);
                        calc.setVar("L", Math.Round(lunghezza_calc / 1000, 3));
                    }
                    else if (method.Equals("Ventura"))
                    {
                        calc.setVar("Im", pendenza_calc / 100);
                    }
                    else if (method.Equals("Pasini"))
                    {
                        calc.setVar("Im", pendenza_calc / 100);
                        calc.setVar("L", Math.Round(lunghezza_calc / 1000, 3));
                    }
                    else if (method.Equals("Kirpich"))
                    {
                        calc.setVar("Zmax", lunghezza_calc * pendenza_calc / 100);
                        calc.setVar("Zo", 0);
                        calc.setVar("L", Math.Round(lunghezza_calc / 1000, 3));
                    }
                    // After the dialog, the stored tc and u are reset to 0, and the calculator's Q
                    // is returned as the new Qo.
                    csiActionCommand.ShowDataEdit(component, this, calc.csiType(), calc.ID, true);
                    setVar("tc", 0);
                    setVar("u", 0);
                    return calc.Q;
                }
            }
            return value;
        }
        /// <summary>
        /// Ritorna la verifica dell'oggetto
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override csiVerificaIdraulica getVerificaIdraulica(int mode)
        {
            csiVerificaIdraulica v = new csiVerificaIdraulica();
            double Fmin = 0;
            double Vmax = 0;
            //Comuni
            string cmd = "CalcoloReteDeflusso.";
            // The threshold values come from the network-wide CalcoloReteDeflusso settings.
            Fmin = csiParser.resolveD(component, cmd + "Fmin");
            Vmax = csiParser.resolveD(component, cmd + "Vmax");
            v.Qp = Qo;
            v.Qmax = calcQmax();
            // The check passes only with a nonzero design flow and a Franco of at least Fmin;
            // Franco 0.2 with Fmin 0.3 gives "Franco insufficiente: 0.2<0.3". The Franco getter
            // rebuilds the section and recomputes the depth.
            v.bResult = Franco >= Fmin && v.Qp != 0;
            if (v.Qp == 0)
                v.status = "Portata di progetto nulla";
            else if (v.bResult)
                v.status = "Verifica soddisfatta";
            else
                v.status = "Franco insufficiente: " + Franco.ToString("0.##") + "<" + Fmin.ToString("0.##");
            // The status and the capacity are also stored on the object so the list columns can
            // show them.
            setVarS("VerificaIdraulica", v.status);
            setVarD("Qmax", v.Qmax);
            return v;

        }
        public override bool invalidateCalc(string name)
        {
            // Only names that ExtStrings.existsString matches against "Tipologia" invalidate the
            // component's calculation.
            if (ExtStrings.existsString(name, "Tipologia"))
                return true;
            else
                return false;
        }
        public override bool recalc(string name)
        {
            //name rappresenta il nome della variabile cambiata
            if (name.Equals("@activate"))
                recalcQuote();
            else
                veridr();
            // Clears component.bCalculate when the changed variable invalidates the results.
            if (component.bCalculate && invalidateCalc(name))
                component.bCalculate = false;
            return true;
        }
        public void createSez()
        {
            // The formula name comes from CalcoloReteDeflusso.Formula. K is stored for it, and the
            // constructors below then read it back through the K property, which recomputes it the
            // same way.
            csiForma2D forma2D = getTipologia().Forma2D;
            string f = csiParser.resolve(component, "CalcoloReteDeflusso.Formula");
            sezIdr.TipoFormulaPL formula = sezIdr.getFormulaPL(f);
            setVarD("K", getK(f));
            // Any Tipo starting with "Rettangolare" gives a rectangle. "Trapezia" gives a
            // trapezoid with the side as the tangent of the inclination in degrees. "Poligonale
            // aperta" gives a general section from the shape's points. Other shapes leave sez
            // unchanged.
            if (forma2D.Tipo.StartsWith("Rettangolare"))
                sez = new sezRett("S", forma2D.getLunghezza(uSdM_L.m), forma2D.getAltezza(uSdM_L.m), 0, formula, K);
            else if (forma2D.Tipo.Equals("Trapezia"))
                sez = new sezTrap("S", forma2D.getLunghezza(uSdM_L.m), forma2D.getAltezza(uSdM_L.m),
                    Math.Tan((forma2D.getInclinazione()) * Math.PI / 180), formula, K);
            else if (forma2D.Tipo.Equals("Poligonale aperta"))
            {
                sez = new sezGen("S", formula, K);
                ((sezGen)sez).setCoords(forma2D.Punti, 1);
            }
        }
        /// <summary>
        /// Returns 0 when there is no section or when the capacity calculation throws; the slope is
        /// converted from percent.
        /// </summary>
        public double calcQmax()
        {
            createSez();
            if (Equals(sez, null)) return 0;
            try
            {
                double Q = sez.getQuMax(pendenza_calc / 100);
                return Q;
            }
            catch { return 0; }
        }
        public void veridr()
        {
            //calcola tutti i parametri idraulici
            createSez();
            // Skipped when there is no section or the computed slope is zero. Values are written
            // in order, and later ones read the h property, which rebuilds the section and
            // recomputes depth. An exception silently stops the sequence and leaves the earlier
            // values stored.
            try
            {
                if (!Equals(sez, null) && pendenza_calc != 0)
                {
                    setVarD("h", sez.gethu(Qo, pendenza_calc / 100));
                    setVarD("V", sez.getVu(h, pendenza_calc / 100));
                    setVarD("H", sez.getH(h, Qo));
                    setVarD("Zita", sez.getZita(h));
                    setVarD("Corda", sez.getCorda(h));
                    setVarD("Chi", sez.getChi(h));
                    setVarD("Sigma", sez.getSigma(h));
                    setVarD("Ri", sez.getRi(h));
                    setVarD("hc", sez.gethc(Qo));
                    setVarD("Vc", sez.getVc(hc));
                    setVarD("Qc", sez.getQc(h));
                    setVarD("Froude", sez.getFr(h, pendenza_calc / 100));
                    // Freeboard is the total height minus the depth; HTot = 1.0 and h = 0.65 give
                    // 0.35.
                    setVarD("Franco", sez.getHTot() - h);
                    setVarD("Qmax", calcQmax());
                }
            }
            catch { }
        }
        #endregion
        #region var
        /// <summary>
        /// Turns Categoria into a closed drop-down in the property grid. Standard values are
        /// supported and exclusive, and only the Categoria property receives the shared
        /// _ListofCategorie.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            //override the GetStandardValuesSupported method to indicate that we
            //want items with a drop-down box.
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            //GetStandardValuesExclusive method is required to indicate that we want
            //a limited set of items in the box and
            //to make sure the user cannot enter a different type value.
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override StandardValuesCollection
                GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Categoria"))
                    return new StandardValuesCollection(_ListofCategorie);
                else
                    return null;
            }
        }
        [Description("Categoria")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(2, "CategoriaCanale.Descrizione")]
        public string Categoria
        {
            // Unset categories read as "(non assegnato)", which getTooltip uses to leave the
            // category out.
            get { return getCheckString("Categoria", "(non assegnato)"); }
            set { setVar("Categoria", value); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Altezza della sezione")]
        [Category("C) Geometria")]
        [FilterColor(true)]
        public double Altezza
        {
            // Read-only. The height of the tipologia shape in metres is written back to storage
            // and returned, or 0 without a shape.
            get
            {
                csiForma2D tb = getTipologia().Forma2D;
                if (tb != null)
                    return setVarD("Altezza", tb.getAltezza(uSdM_L.m));
                return setVarD("Altezza", 0);
            }
        }
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Description("Portata di progetto")]
        [Category("D) Caratteristiche idrauliche")]
        [FilterColor(true)]
        [SdM(uSdM.mc_sec, uSdM.mc_sec)]
        [Position(1, 1, 0)]
        [Decimal(4)]
        public double Qo
        {
            // Stored design flow used by h, hc, the checks, the tooltip and the current-profile
            // calculation.
            get { return getVarD("Qo"); }
            set { setVar("Qo", value); }
        }
        [SdM(uSdM.m_sec, uSdM.m_sec)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Description("Velocità")]
        [Category("D) Caratteristiche idrauliche")]
        [Range("[0;20]")]
        [Position(-1, -1, 0)]
        [FilterColor(true)]
        public double V
        {
            // The getter recomputes velocity from the current depth and the computed slope and
            // stores it, returning 0 without a section. The setter stores through setVarRange with
            // the [0;20] range.
            get
            {
                createSez();
                if (!Equals(sez, null))
                    return setVarD("V", sez.getVu(h, pendenza_calc / 100));
                else
                    return 0;
            }
            set { setVarRange("V", value); }
        }
        [Description("Coeff. di scabrezza. E' possibile modificare il valore dai parametri della tipologia")]
        [Category("V) Verifica")]
        [Position(-1, -1, 0)]
        public double K
        {
            // Read-only, and recomputed from the configured formula and stored on every read.
            get { return setVarD("K", getK(csiParser.resolve(component, "CalcoloReteDeflusso.Formula"))); }
        }
        [SdM(uSdM.mc_sec, uSdM.mc_sec)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Description("Capacità idraulica massima")]
        [Category("D) Caratteristiche idrauliche")]
        [Position(-1, -1, 0)]
        [FilterColor(true)]
        public double Qmax
        {
            get
            {
                // Each read rebuilds the section and recomputes the capacity, so repeated reads
                // repeat the work.
                return setVarD("Qmax", calcQmax());
            }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Description("Tirante idrico")]
        [Category("V) Verifica")]
        [Position(-1, -1, 0)]
        public double h
        {
            get
            {
                // Normal depth for Qo at the computed slope, stored and returned, or 0 without a
                // section. Most other hydraulic getters read it, so they rebuild the section more
                // than once.
                createSez();
                if (!Equals(sez, null))
                    return setVarD("h", sez.gethu(Qo, pendenza_calc / 100));
                return setVarD("h", 0);
            }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Description("Carico totale")]
        [Position(-1, -1, 0)]
        [Category("V) Verifica")]
        [Browsable(false)]
        public double H
        {
            get
            {
                // These hidden getters call sez directly after createSez, so they require a
                // tipologia with a supported shape.
                createSez();
                return setVarD("H", sez.getHTot());
            }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Description("Corda")]
        [Position(-1, -1, 0)]
        [Category("V) Verifica")]
        [Browsable(false)]
        public double Corda
        {
            get
            {
                createSez();
                return setVarD("Corda", sez.getCorda(h));
            }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Description("Perimetro bagnato")]
        [Position(-1, -1, 0)]
        [Category("V) Verifica")]
        [Browsable(false)]
        public double Chi
        {
            get
            {
                createSez();
                return setVarD("Chi", sez.getChi(h));
            }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Description("Superficie bagnata")]
        [Category("V) Verifica")]
        [Position(-1, -1, 0)]
        [Browsable(false)]
        public double Sigma
        {
            get
            {
                createSez();
                return setVarD("Sigma", sez.getSigma(h));
            }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Description("Raggio idraulico")]
        [Position(-1, -1, 0)]
        [Category("V) Verifica")]
        [Browsable(false)]
        public double Ri
        {
            get
            {
                createSez();
                return setVarD("Ri", sez.getRi(h));
            }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Description("Tirante critico")]
        [Position(-1, -1, 0)]
        [Category("V) Verifica")]
        [Browsable(false)]
        public double hc
        {
            get
            {
                createSez();
                return setVarD("hc", sez.gethc(Qo));
            }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Description("Velocità critica")]
        [Position(-1, -1, 0)]
        [Category("V) Verifica")]
        [Browsable(false)]
        public double Vc
        {
            get
            {
                createSez();
                return setVarD("Vc", sez.getVc(h));
            }
        }
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Description("Numero di Froude")]
        [Position(-1, -1, 0)]
        [Category("V) Verifica")]
        [Browsable(false)]
        public double Froude
        {
            get
            {
                createSez();
                return setVarD("Froude", sez.getFr(h, pendenza_calc / 100));
            }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Description("Zita")]
        [Position(-1, -1, 0)]
        [Category("V) Verifica")]
        [Browsable(false)]
        public double Zita
        {
            get
            {
                createSez();
                return setVarD("Zita", sez.getZita(h));
            }
        }
        [SdM(uSdM.mc_sec, uSdM.mc_sec)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Description("Portata di stato critico")]
        [Position(-1, -1, 0)]
        [Category("V) Verifica")]
        [Browsable(false)]
        public double Qc
        {
            get
            {
                createSez();
                return setVarD("Qc", sez.getQc(h));
            }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Description("Franco")]
        [Position(-1, -1, 0)]
        [Category("V) Verifica")]
        [FilterColor(true)]
        public double Franco
        {
            get
            {
                // Freeboard is the section's total height minus the depth, or 0 without a section.
                createSez();
                if (!Equals(sez, null))
                    return setVarD("Franco", sez.getHTot() - h);
                else
                    return setVarD("Franco", 0);
            }
        }
        /// <summary>
        /// Only read here; calc resets it to 0 after computing Qo.
        /// </summary>
        [DisplayName("Coeff.udometrico")]
        [Description("Coefficiente udometrico [l/s/ha]")]
        [Category("V) Verifica")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Position(-1, -1, 0)]
        public double u { get { return getVarD("u"); } }
        /// <summary>
        /// Only read here; calc resets it to 0 after computing Qo.
        /// </summary>
        [DisplayName("Tempo di corrivazione")]
        [Description("Tempo di corrivazione")]
        [Category("V) Verifica")]
        [Position(-1, -1, 0)]
        [SdM(uSdM.min, uSdM.min)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double tc { get { return getVarD("tc"); } }
        /// <summary>
        /// Read-only, hidden views of stored values; no code here writes them.
        /// </summary>
        [Description("Intensità di pioggia")]
        [Category("V) Verifica")]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Browsable(false)]
        public double intensità { get { return getVarD("intensità"); } }
        [Description("Area colante totale")]
        [Category("V) Verifica")]
        [Position(-1, -1, 0)]
        [Browsable(false)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SumAc { get { return getVarD("SumAc"); } }
        [Description("Phi medio")]
        [Category("V) Verifica")]
        [Position(-1, -1, 0)]
        [Browsable(false)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double AvgPhi { get { return getVarD("AvgPhi"); } }
        [Description("Volume proprio della rete")]
        [Category("V) Verifica")]
        [Position(-1, -1, 0)]
        [Browsable(false)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Wo { get { return getVarD("Wo"); } }
        [DisplayName("Area colante")]
        [Description("Area colante")]
        [Category(catDatiQPioggia)]
        [Range("[0;100]")]
        [Position(-1, -1, 0)]
        [SdM(uSdM.ha, uSdM.ha)]
        [Decimal(2)]
        [FilterColor(true)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ac
        {
            // The rain-data setters store through setVarRange with the bounds in their Range
            // attribute. Ac is in hectares and is divided by 100 in calc.
            get { return getVarD("Ac"); }
            set { setVarRange("Ac", value); }
        }
        [DisplayName("Coeff.di afflusso")]
        [Description("Coefficiente di afflusso medio")]
        [Category(catDatiQPioggia)]
        [Range("[0;1]")]
        [Position(-1, -1, 0)]
        [FilterColor(true)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Phi
        {
            get { return getVarD("Phi"); }
            set { setVarRange("Phi", value); }
        }
        [DisplayName("Volume piccoli invasi")]
        [Description("Volume piccoli invasi [mc/ha]\r\nParametro utilizzato con i metodi di invaso/Iannelli")]
        [Category(catDatiQPioggia)]
        [Range("[0;100]")]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Wp
        {
            get { return getVarD("Wp"); }
            set { setVarRange("Wp", value); }
        }
        [DisplayName("Tempo di ruscellamento")]
        [Description("Tempo di ruscellamento [min]\r\nParametro utilizzato con i metodi cinematici/corrivazione")]
        [Category(catDatiQPioggia)]
        [Range("[0;60]")]
        [Position(-1, -1, 0)]
        public int tr
        {
            // Integer minutes, imported from the eighth CSV field with Convert.ToInt32.
            get { return getVarI("tr"); }
            set { setVarRange("tr", value); }
        }
        #endregion
        #region disegno

        public override point3D[] drawSezione(csiDrawMode mode, csiRifInfo rif, double Prog, double Qp_asse, point2D[] terreno, string selSezioneTipo)
        {
            // Delegates to the inherited drawing unchanged.
            return base.drawSezione(mode, rif, Prog, Qp_asse, terreno, selSezioneTipo);


        }
        #endregion
    }
}
