/*
 * Represents an excavation trench as a multi-vertex line that is drawn in 2D, 3D, profile and GIS
 * views, with most of the geometry work handed to csiRappresentazioneMultiLinea. Each vertex z is
 * stored as territorio.getZ at that vertex minus a reference level. That level starts at the value
 * getQini reports and falls by pendenza percent per unit of progressive. recalcQuote rebuilds
 * these values from a first-vertex z and persists them with saveCoords. The Qini and Qend setters,
 * onPendenza, setLocation and the Sposta/Reset commands all change the cached coords array and
 * then redraw, while getQini, getQend, getPend and fillDataPic read it back. Menu commands are
 * numbered by insertion order in getCommands and mapped back to titles in ExecuteAction.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using selbeZa;
using static selbeZa.csiProdotto;

namespace selbeZa
{
    public class csiTrinceaScavo : csiAnnotation, ICsiPolyline, ICsiObject
    {
        /// <summary>
        /// Zero-based index of the start vertex of the segment being drawn; draw sets it before
        /// each getShape3D call in 3D mode, because it is the only value that changes between those
        /// calls.
        /// </summary>
        public int curPoint;
        public double[] _affondamenti;
        /// <summary>
        /// Set by init and reassigned by getRif(x, y), drawProfilo, recalcQuote and fillDataPic.
        /// The one-argument constructor does not call init, so territorio stays null until one of
        /// those runs.
        /// </summary>
        public csiTerritorio territorio = null;

        /// <summary>
        /// Working copy of the vertices loaded by loadCoords. Methods change z in place and write
        /// it back with saveCoords(0, coords), so the cached array and the stored data match only
        /// after a save.
        /// </summary>
        public point3D[] coords;
        /// <summary>
        /// Profile-view points built by the most recent drawProfilo call, with X as scaled
        /// progressive and Y as scaled (getZ minus z).
        /// </summary>
        public point3D[] rifcoords;
        public csiProfilo.ViewOption profiloViewOptions = null;

        /// <summary>
        /// Skips init, so territorio is not resolved here; use this form only when the caller sets
        /// up the object itself.
        /// </summary>
        public csiTrinceaScavo(csiComponent component) : base(component)
        {
        }

        public csiTrinceaScavo(csiComponent component, int index) : base(component, index)
        {
            init();
            }

        /// <summary>
        /// bInit false behaves like the one-argument constructor apart from passing index to the
        /// base.
        /// </summary>
        public csiTrinceaScavo(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }

        #region generic implementation

        // init
        public override void init()
        {
            base.init();

            // Looks up the object of type TERRITORIO at index 1; getRif() depends on this field
            // and does not fetch it lazily.
            territorio = (csiTerritorio)(component.getObject((int)ObjType.TERRITORIO, 1));
        }

        // oggetto di default per tipo generico
        // la stringa tipo è lo stesso del nome della variabile nella tabella oggetto: facendo riferimento alla stessa 
        // variabile si potrà varificare se sarà opportuno aprire una finestra di scelta
        public override object getDefaultClass(string tipo)
        {
            // Maps a property name to the class used for its chooser: TipologiaScavo opens
            // SezioniScavo and Terreno opens Terreni; any other name falls through to the base
            // class.
            if (tipo.Equals("TipologiaScavo")) return "SezioniScavo";
            if (tipo.Equals("Terreno")) return "Terreni";

            return base.getDefaultClass(tipo);
        }

        public override bool includiInTavola()
        {
            return true;
        }

        public override void setDefault()
        {
            base.setDefault();

            // copyFrom runs first so that the name, style, pendenza and TipologiaScavo set below
            // win over whatever the copied object holds.
            copyFrom(component.getObject(csiType()));

            Nome = component.getNextName(csiType(), "");
            setVar("Stile", "TrinceaScavo");
            // A zero slope is replaced by 1 percent, so recalcQuote gives a sloped reference line
            // from the start.
            if (pendenza == 0) pendenza = 1;

            if (TipologiaScavo.Equals(""))
                setVar("TipologiaScavo", "R300ter");
        }

        public override string objectName()
        {
            return "TrinceaScavo";
        }

        public override int csiType()
        {
            return (int)ObjType.TRINCEASCAVO;
        }

        public override int csiParent()
        {
            return (int)ObjType.TERRITORIO;
        }

        public override string[] csiParentRelation() { return new string[] { "$ID", "1" }; }

        public override int getIcon(int mode)
        {
            return (int)IconObject.TRINCEASCAVO;
        }

        // Usato per calcolare la distibuzione geografica in caso di soli Punti
        public override string getGeometryType(string viewtype)
        {
            return "lineare";
        }

        // Tooltip relativo all'oggetto
        public override string getTooltip(csiDrawMode mode)
        {
            string s = "";

            csiTipo tipoTrincea = component.getTipo("Sezioni scavo", TipologiaScavo);
            csiTipologia tipo = getTipologia();
            string nome = tipo.Descrizione;

            // viewmode 0 or 1 shows the excavation type, the length rounded to two decimals and
            // the slope; any higher viewmode shows only the name.
            if (mode.viewmode <= 1)
            {
                if (tipoTrincea != null)
                {
                    s += "TrinceaScavo " + tipoTrincea.Nome + "\r\n";
                    s += tipoTrincea.Descrizione + "\r\n";
                }
                else s += "Tipologia di scavo non assegnata!\r\n";

                // For example, a length of 123.456 and pendenza 1.5 produce "L=123.46 m I=1.5%".
                s += "L=" + getLunghezza(mode.drawmode).ToString("0.##") + " m " +
                     "I=" + pendenza.ToString("0.##") + "%\r\n";
            }
            else
            {
                s += "TrinceaScavo " + Nome + "\r\n";
            }

            return s;
        }

        public override csiRifInfo getRif()
        {
            return territorio.getChildRif();
        }

        public override csiRifInfo getRif(double x, double y)
        {
            // Fetches the territorio on demand here, unlike getRif() above, which uses the field
            // exactly as init left it.
            if (Object.Equals(territorio, null))
                territorio = (csiTerritorio)(component.getTerritorio());

            return territorio.getChildRif(x, y);
        }

        public override csiCheck getCheck(checkMode mode)
        {
            csiCheck ck = base.getCheck(mode);
            // A failed base check is returned unchanged; otherwise a fresh true result replaces
            // the base one.
            if (!ck.bResult) return ck;

            return csiCheck.getTrue();
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
        }

        // ottenimento della lunghezza in metri della rete
        public override double getLunghezza(int drawmode)
        {
            // drawmode is ignored; the length always comes from the polyline geometry.
            return csiRappresentazioneMultiLinea.getLunghezza(this);
        }

        public override string[] getHideProperties()
        {
            List<string> list = new List<string>(base.getHideProperties());

            // Hides inherited placement and coordinate fields, since this object's position comes
            // only from its vertex list.
            list.AddRange(new string[] { "Piano", "rotZ", "Tipologia", "Costo", "Tags", "TipoElemento", "Disabilitato",
                        "X", "Y", "Z", "X2", "Y2", "XLog", "YLog", "CoordinateLog" });

            return list.ToArray();
        }

        // per Gestione Modellazione Catasto per gestire evento su CD
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("TipologiaScavo"))
            {
                // Opens a list editor over the base types filtered to Categoria='Sezioni scavo'.
                // The chosen type's Nome is returned, or the current value if nothing is picked.
                csiTipo t = (csiTipo)csiActionCommand.SelectByListEditor(component.cmpTipiBase, this, "Seleziona",
                   (int)ObjType.SEZIONIREGOLARIVUOTI, "Categoria='Sezioni scavo'", true);

                if (t != null) return t.getVarS("Nome");
                return value;
            }

            return base.find(sender, varname, value);
        }

        /// GISHELL A RAPPRESENTAZIONE FALSA 2D ////////////////////////////////////////////////////////////////////////

        // shape2D: utilizzato per qualsiasi rappresentazione vettoriale 2D (CAD o GIS)
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            return csiRappresentazioneMultiLinea.getShape2D(this, mode);
        }

        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            return csiRappresentazioneMultiLinea.getShape3D(this, mode, rif);
        }

        public override void draw(csiDrawMode mode)
        {
            // Reloads coords for the active drawmode. A null result returns before any layer
            // change, so the view's current layer is left as it was.
            coords = loadCoords(mode.drawmode);
            if (coords == null) return;

            csiObject curObj = component.getDrawObject(mode.view);

            // Da'default non visibile
            mode.view.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            // The previous layer is kept and restored at the end, so every branch below draws on
            // this object's layer only.
            string oldLayer = mode.view.changeLayer(getLayerName(mode));

            // drawmode 0 is the 2D CAD shape, 1 is one solid per segment, 2 is the longitudinal
            // profile, 3 is the cross-section, and GISSHELL is a plain polyline. Any other value
            // draws nothing but still adds and switches the layer.
            if (mode.drawmode == 0)
            {
                csiShape2D shape = getShape2D(mode, getRif(curObj));
                if (shape != null) shape.draw(mode.cadView());
            }
            else if (mode.drawmode == 1)
            {
                // A polyline with n vertices yields n−1 solids; for example, 4 vertices draw
                // segments with curPoint 0, 1 and 2.
                for (int npoint = 1; npoint < coords.Length; npoint++)
                {
                    curPoint = npoint - 1;
                    csiShape3D shape = getShape3D(mode, getRif(curObj));
                    if (shape != null) shape.drawSolid(mode.cadView());
                }
            }
            else if (mode.drawmode == 2)
            {
                // The profile reference comes from the drawing object's child reference for this
                // trench, which places it along the profile axis.
                drawProfilo(mode, curObj.getChildRif(this));
            }
            else if (mode.drawmode == 3)
            {
                drawSezione(mode, curObj.getChildRif());
            }
            else if (mode.drawmode == (int)ViewMode.GISSHELL)
            {
                IEdsGISView gisView = mode.gisView();
                if (gisView != null)
                {
                    csiColor colore = csiColor.foreground;
                    csiStile stile = component.getStile(Stile);
                    // The style's map colour is used when the named style exists; otherwise the
                    // foreground colour is used.
                    if (stile != null) colore = stile.ColoreMappa;

                    gisView.setTooltip(getTooltip(mode));
                    gisView.setLink(getLink());
                    // Only X and Y of coords go to the GIS view; the scale factors passed to
                    // getList2D are both 1.
                    gisView.addPolyline(colore, 1, point2D.getList2D(coords, 1, 1));
                }
            }

            mode.view.changeLayer(oldLayer);
        }

        public virtual void drawProfilo(csiDrawMode mode, csiRifInfo rif)
        {
            IEdsCADView cadView = mode.cadView();
            csiProfilo.ViewOption viewOptions = (csiProfilo.ViewOption)mode.viewObjectOptions;

            csiTipologia tipo = getTipologia();
            if (tipo == null) return;

            territorio = (csiTerritorio)(component.getTerritorio());
            if (territorio == null) return;

            List<point3D> rifcoords = new List<point3D>();
            double progr, delta;
            double l = getLunghezza(mode.drawmode);

            // When rif.alfa is 180, vertices are walked last to first and progressives are
            // mirrored as length minus progressive, so the profile reads in the opposite
            // direction. For example, with length 100 a vertex at progressive 30 is plotted at
            // 70·sc.
            if (rif.alfa != 180)
            {
                for (int i = 1; i <= coords.Length; i++)
                {
                    progr = csiRappresentazioneMultiLinea.getProg(this, i, false);
                    // delta is getZ minus the stored z, which is the reference level at that
                    // vertex; it becomes the vertical profile coordinate.
                    delta = territorio.getZ(coords[i - 1].x, coords[i - 1].y, uSdM.m, false) - coords[i - 1].z;
                    rifcoords.Add(new point3D(rif.x + (progr * rif.sc), rif.y + (delta * rif.sc2)));
                }
            }
            else
            {
                for (int i = coords.Length; i >= 1; i--)
                {
                    progr = l - csiRappresentazioneMultiLinea.getProg(this, i, false);
                    delta = territorio.getZ(coords[i - 1].x, coords[i - 1].y, uSdM.m, false) - coords[i - 1].z;
                    rifcoords.Add(new point3D(rif.x + (progr * rif.sc), rif.y + (delta * rif.sc2)));
                }
            }

            this.rifcoords = rifcoords.ToArray();

            // The colour is saved and restored after drawing, but the pen style is reset to solid
            // rather than to its previous value.
            csiColor previousColor = cadView.getColor();

            if (viewOptions != null)
            {
                cadView.setColor(viewOptions.colFS);
                cadView.setPenStyle(viewOptions.psFS);
            }

            cadView.setTooltip(getTooltip(mode));
            cadView.setLink(csiType(), ID);
            // The point count must equal the number of polyline3DAdd calls below, so it is taken
            // from the array being iterated.
            cadView.polyline3DStart(csiColor.foreground, "VUOTO", this.rifcoords.Length);

            foreach (point3D p in this.rifcoords)
            {
                tipo.Forma2D.getAltezza(uSdM_L.m);
                cadView.polyline3DAdd(p.x, p.y, p.z);
            }

            cadView.polyline3DEnd(false);
            cadView.setColor(previousColor);
            cadView.setPenStyle(PenStyle.solid);
        }

        public virtual void drawSezione(csiDrawMode mode, csiRifInfo rif)
        {
        }

        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiNewObjectRequest req, int index)
        {
            // Lets csiRappresentazioneMultiLinea store the new vertices, then rebuilds the z
            // values and the georeferencing only if that succeeded.
            bool bRes = csiRappresentazioneMultiLinea.setLocation(this, mode, X, Y, Z, false);

            if (bRes)
            {
                // Reloads coords because setLocation has replaced the stored vertices.
                coords = loadCoords(mode.drawmode);

                // Reset quote 
                if (coords != null && coords.Length > 0)
                    recalcQuote(coords[0].z);

                if (mode.drawmode == (int)ViewMode.CADSHELL)
                {
                    // aggiorno punti di riferimento GIS
                    if (isGis())
                    {
                        // In the CAD shell, only GIS-linked objects push the new CAD coordinates
                        // to their GIS reference points; others just return bRes.
                        csiGeoreferenziazione.updateObjByCAD(component, this, coords);
                        return bRes;
                    }
                }
                else if (mode.drawmode == (int)ViewMode.GISSHELL)
                {
                    // aggiorno punti di riferimento GIS
                    csiGeoreferenziazione.updateObjByGIS(component, this, coords);
                }
            }

            return bRes;
        }

        public override bool newGraphObject(csiNewObjectRequest req)
        {
            return csiRappresentazioneMultiLinea.newGraphObject(this, req);
        }

        // Definisce i campi coinvolti per il comando ac con modalità di visualizzazione ac.drawmode
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // For the UNINO_SEC command in modes 0 and 1, the listed columns are limited to name,
            // length, slope and style.
            if (ac.cmd == (int)csiCommands.UNINO_SEC && ac.mode <= 1)
                ac.columns = "Nome;Lunghezza;pendenza;Stile";

            return ac;
        }

        // override  eventuale metodo generico che verifica se abilitare o meno il menu del comando title
        public override bool isEnabledCommand(string title, csiDrawMode mode)
        {
            if (title != null)
            {
                if (title.Equals("Sposta su"))
                {
                    // The vertical-shift and reset commands are disabled in the CAD and GIS shells
                    // and stay available only in other views, such as the profile.
                    if (mode.drawmode == (int)ViewMode.CADSHELL || mode.drawmode == (int)ViewMode.GISSHELL)
                        return false;
                }

                if (title.Equals("Sposta giù"))
                {
                    if (mode.drawmode == (int)ViewMode.CADSHELL || mode.drawmode == (int)ViewMode.GISSHELL)
                        return false;
                }

                if (title.Equals("Reset quote"))
                {
                    if (mode.drawmode == (int)ViewMode.CADSHELL || mode.drawmode == (int)ViewMode.GISSHELL)
                        return false;
                }

                if (title.Equals("Disegna profilo"))
                {
                    // Drawing a profile is disabled while already in the profile view.
                    if (mode.drawmode == (int)ViewMode.PROFILE) return false;
                }
            }

            return base.isEnabledCommand(title, mode);
        }

        // overrride command executor - definisce i comandi per menu contestuale
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            // A null base result is replaced by an empty dictionary so that the Add calls below
            // always have a target.
            if (Object.Equals(commands, null)) commands = new Dictionary<string, csiActionCommand>();

            // command 1 - un comando che invoca un command-editor di un figlio (ON DEMAND DI ESEGUIRE IL REDRAW)
            csiActionCommand ac;
            // "Parametri tipologia" is offered only when TipologiaScavo names an existing type in
            // the "Sezioni scavo" category.
            csiTipo t = component.getTipo("Sezioni scavo", TipologiaScavo);

                if (t != null)
                {
                    ac = new csiActionCommand(component, this);
                    ac.cmd = (int)csiCommands.ASSEGNA_TIPOLOGIA;
                    ac.ot_type = (int)ObjType.SEZIONIREGOLARIVUOTI;
                    ac.objID = t.ID;
                    ac.icon = (int)IconObject.SEZIONISCAVO;
                    ac.bMultipleAction = false;
                    ac.bDataEditView = true; // posso invocarlo da datalistview
                    ac.bCADView = true; // posso invocarlo da cadview
                    ac.bDataListView = true;
                    ac.bGISView = true;
                    ac.title = "Parametri tipologia";
                    // Dictionary.Add throws ArgumentException if a title is already present, so
                    // titles here must not clash with those from base.getCommands.
                    commands.Add(ac.title, ac);
                }

            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            // Command numbers are the dictionary size plus one at insertion, so they depend on how
            // many base commands exist and on whether "Parametri tipologia" was added.
            // ExecuteAction rebuilds this dictionary to map a number back to its title, so both
            // calls must produce the same set.
            ac.cmd = commands.Count + 1;
            ac.bRefreshView = false;
            ac.bCADView = true;
            ac.bGISView = true;
            ac.icon = 328;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Disegna profilo";
            ac.bMultipleAction = false;
            commands.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = commands.Count + 1;
            ac.bRefreshView = false;
            ac.bCADView = true;
            ac.bGISView = true;
            ac.icon = 169;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Sposta su";
            commands.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = commands.Count + 1;
            ac.bRefreshView = false;
            ac.bCADView = true;
            ac.bGISView = true;
            ac.icon = 170;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Sposta giù";
            commands.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = commands.Count + 1;
            ac.bRefreshView = false;
            ac.bCADView = true;
            ac.bGISView = true;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.icon = 447;
            ac.title = "Reset quote";
            commands.Add(ac.title, ac);

            return commands;
        }

        // overrride command executor - da eseguire
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Invalidazione vettore via DB -> bSend2Obj
            if (action == (int)csiCommands.INVALIDATE) // INVALIDATE
            {
                // An INVALIDATE for the pendenza field rebuilds the z values from the first
                // vertex, so the stored depths follow the new slope. Every INVALIDATE returns
                // true, whatever param3 holds.
                if (param3.Equals("pendenza"))
                {
                    coords = loadCoords(0);
                    if (!Object.Equals(coords, null))
                    {
                        recalcQuote(coords[0].z);

                        // The cast to IEdsCADView fails when the sender is not a CAD view; the
                        // empty catch then skips the redraw but keeps the recalculated
                        // coordinates.
                        try
                        {// serve a forzare il refresh delle quote nella grid utilizzando param3
                            redraw(((IEdsCADView)sender).getCsiDrawMode()); 
                        }
                        catch { };
                    }
                    return true;
                }

                return true;
            }

            // Maps the numeric action back to a title by rebuilding the command dictionary, so the
            // numbering rules in getCommands apply here.
            string key = component.getCommandKey(getCommands(), action);

            if (key.Equals("Sposta su"))
            {
                coords = loadCoords(0);
                foreach (point3D p in coords)
                {
                    // Because the reference level is getZ minus z, lowering every z by 0.1 raises
                    // Qini and Qend by 0.1 and leaves the slope unchanged.
                    p.z = p.z - 0.1;
                }

                saveCoords(0, coords);
                if (sender is IEdsCADView)
                    redraw(((IEdsCADView)sender).getCsiDrawMode());

                return true;
            }
            else if (key.Equals("Sposta giù"))
            {
                coords = loadCoords(0);
                foreach (point3D p in coords)
                {
                    // Raising every z by 0.1 lowers the reference level by 0.1 at every vertex.
                    p.z = p.z + 0.1;
                }

                saveCoords(0, coords);
                if (sender is IEdsCADView)
                    redraw(((IEdsCADView)sender).getCsiDrawMode());

                return true;
            }
            else if (key.Equals("Reset quote"))
            {
                coords = loadCoords(0);
                // Re-derives every later vertex from the first vertex's current z and the current
                // pendenza.
                recalcQuote(coords[0].z);
                if (sender is IEdsCADView)
                    redraw(((IEdsCADView)sender).getCsiDrawMode());

                return true;
            }
            else if (key.Equals("Sezione trasversale"))
            {
                if (!param3.Equals(""))
                {
                    // param3 is expected as "x;y". The nearest vertex index, which is one-based,
                    // is linked to the section object before drawing it in cross-section mode.
                    string[] p = param3.Split(new char[] { ';' });

                    if (p.Length == 2)
                    {
                        int vertex = csiRappresentazioneMultiLinea.getNearestVertex(this,
                            Convert.ToDouble(p[0]), Convert.ToDouble(p[1]));

                        if (vertex >= 1)
                        {
                            ISezioneEMTrasporto e = getSezione();

                            if (!Object.Equals(e, null))
                            {
                                e.setLink(getLink(), vertex.ToString());

                                csiActionCommand ac = new csiActionCommand(component, this);
                                ac.cmd = (int)csiCommands.DRAW; // disegna
                                ac.ot_type = e.csiType();
                                ac.objID = e.getID();
                                ac.title = "Sezione trasversale";
                                ac.drawmode = (int)ViewMode.CROSSSECTION;
                                component.switchCommand(ac);
                            }

                            return true;
                        }
                    }

                    // Returns true whenever param3 is non-empty, even if it cannot be parsed into
                    // two parts or no vertex is found.
                    return true;
                }
            }
            else if (key.Equals("Visualizza sezioni trasversali"))
            {
                csiObject e = component.getObject(484, 1);
                if (!Object.Equals(e, null))
                    e.draw(((IEdsCADView)sender).getCsiDrawMode());
            }
            else if (key.Equals("Disegna profilo"))
            {
                string nomeProf = "";
                // The profile name prefix depends on csiType(), so a subclass that overrides it
                // gets its own prefix. The same prefix is used below when the profile is created,
                // so the lookup finds it next time.
                if (csiType() == (int)ObjType.COLLETTORE) nomeProf = "_collettore" + Nome;
                else if (csiType() == (int)ObjType.CONDOTTA) nomeProf = "_condotta" + Nome;
                else if (csiType() == (int)ObjType.CANALE) nomeProf = "_canale" + Nome;
                else if (csiType() == (int)ObjType.STRADA) nomeProf = "_strada" + Nome;
                else if (csiType() == (int)ObjType.TRINCEASCAVO) nomeProf = "_trincea" + Nome;
                else nomeProf = "_elemento" + Nome;

                // Reuses an existing PROFILO with this Nome, so repeated requests share one
                // profile object instead of creating new ones.
                csiProfilo obj = (csiProfilo)(component.getObject((int)ObjType.PROFILO, "Nome", nomeProf));
                if (Object.Equals(obj, null))
                {
                    obj = new csiProfilo(component);
                    // The data row must exist before setDefault and the property setters below
                    // write into it.
                    obj.createDataRow();
                    obj.setDefault();

                    if (csiType() == (int)ObjType.COLLETTORE)
                    {
                        obj.Nome = "_collettore" + Nome;
                        obj.Tipo = 1;
                    }
                    else if (csiType() == (int)ObjType.CONDOTTA)
                    {
                        obj.Nome = "_condotta" + Nome;
                        obj.Tipo = 2;
                    }
                    else if (csiType() == (int)ObjType.CANALE)
                    {
                        obj.Nome = "_canale" + Nome;
                        obj.Tipo = 3;
                    }
                    else if (csiType() == (int)ObjType.STRADA)
                    {
                        obj.Nome = "_strada" + Nome;
                        obj.Tipo = 4;
                    }
                    else if (csiType() == (int)ObjType.TRINCEASCAVO)
                    {
                        obj.Nome = "_trincea" + Nome;
                        obj.Tipo = 5;
                    }
                    else
                    {
                        obj.Nome = "_elemento" + Nome;
                        obj.Tipo = 0;
                    }

                    obj.Descrizione = "Profilo " + obj.Nome;
                    // The new profile's elements are set to this object's link.
                    obj.setElements(getLink());

                    component.addNewObject(obj);
                }

                csiActionCommand ac = new csiActionCommand(component, this);
                ac.cmd = (int)csiCommands.DRAW; // disegna
                ac.ot_type = obj.csiType();
                ac.objID = obj.ID;
                ac.drawmode = (int)ViewMode.PROFILE;
                // Switches the view to draw the profile in PROFILE mode, whether it was just
                // created or already existed.
                component.switchCommand(ac);

                return true;
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        // riceve il parametro output available
        public virtual void onQini(double Qini)
        {
            // Sets the first-vertex z to getZ minus Qini, so afterwards getQini returns exactly
            // Qini. For example, getZ 100 and Qini 97 give z 3. Nothing happens while coords is
            // null.
            if (coords != null)
            {
                double qt0 = territorio.getZ(coords[0].x, coords[0].y, uSdM.m, false);
                recalcQuote(qt0 - Qini);
            }
        }

        public virtual void onQend(double Qend)
        {
            if (coords != null)
            {
                // Derives the start level from the end level by adding the drop over the full
                // length. For example, Qend 95, pendenza 2 and length 100 give Qini 97, which then
                // sets the first-vertex z as onQini does.
                double Qini = Qend + pendenza / 100.0 * getLunghezza(false);
                double qt0 = territorio.getZ(coords[0].x, coords[0].y, uSdM.m, false);
                recalcQuote(qt0 - Qini);
            }
        }

        // riceve il parametro input required
        public virtual void onPendenza()
        {
            // Loads coords if they are not cached yet, then rebuilds the z values for the current
            // slope and redraws.
            if (coords == null) coords = loadCoords(0);
            if (coords != null)
            {
                recalcQuote(coords[0].z);
                refresh();
                redraw();
            }
        }

        public point3D getPointByProg(double prog, bool b3D)
        {
            // Uses its own freshly loaded array rather than the cached field and needs at least
            // two vertices; otherwise it returns null.
            point3D[] coords = loadCoords(0);
            if (coords != null && coords.Length >= 2)
            {
                int nVert = coords.Length;
                // The point lies on the straight line from the first to the last vertex, not on
                // the polyline. Math.Cos and Math.Sin take radians, so calcAngle's result is used
                // as radians.
                double faseAsse = geometry.calcAngle(coords[0].x, coords[0].y,
                    coords[nVert - 1].x, coords[nVert - 1].y);
                double Qini = getQini();

                return new point3D(
                    coords[0].x + prog * Math.Cos(faseAsse),
                    coords[0].y + prog * Math.Sin(faseAsse),
                    Qini + prog * pendenza / 100);
            }

            return null;
        }

        // calcolo della quota di progetto
        public virtual double getQuotaProgetto(double prog)
        {
            // Returns getZ at the polyline point for prog minus the z interpolated there; with the
            // stored depths, this is the reference level at that progressive.
            double z = csiRappresentazioneMultiLinea.getZByProg(this, prog, false);
            point3D p = csiRappresentazioneMultiLinea.getPointByProg(this, prog, false);
            return territorio.getZ(p.x, p.y, uSdM.m, false) - z;
        }

        public csiTipo getTipologiaScavo()
        {
            return component.getTipo("Sezioni scavo", TipologiaScavo);
        }

        // riempe i dati del cailcolo longitudinale
        public void fillDataPic(ref csiProfilo.dataPic pic, double prog)
        {
            if (territorio == null) territorio = (csiTerritorio)(component.getTerritorio());

            // pic.ptXY is the straight-line point from getPointByProg, while its z is replaced
            // with the reference level taken along the polyline.
            pic.ptXY = getPointByProg(prog, false);
            if (pic.ptXY != null) pic.ptXY.z = getQuotaProgetto(prog);

            // Qt is getZ at that point rounded to two decimals.
            pic.Qt = Math.Round(territorio.getZ(pic.ptXY.x, pic.ptXY.y, uSdM.m, false), 2);
            pic.Qfp = pic.ptXY.z;
            pic.link = new csiObjectLink(getLink());

            csiForma2D f = getTipologia().Forma2D;
            // A missing Forma2D returns early, leaving only ptXY, Qt, Qfp and link filled.
            if (f == null) return;

            double H = 0, Hinf = 0;
            double Hposa = f.getSpessore(uSdM_L.m);

            if (getTipologiaScavo() != null)
                Hinf = getTipologiaScavo().getParameter("sp_posa") / 100;

            // Only section forms whose Tipo starts with "Circolare" or "Ovoidale" contribute a net
            // height; for other forms H stays 0.
            if (f.Tipo.StartsWith("Circolare") || f.Tipo.StartsWith("Ovoidale"))
                H = f.getAltezzaNetta(uSdM_L.m);

            double qf = getQuotaProgetto(prog);
            pic.Qcp = qf;
            // Levels are derived downward from Qcp. For example, with qf 10, Hposa 0.1, H 0.5 and
            // Hinf 0.15: Qsc is 9.4, Qfp is 9.3, Qap is 9.75 and Qfs is 9.15. Qfp is overwritten
            // here, replacing the value set from ptXY.z above.
            pic.Qsc = (pic.Qcp - Hposa) - H;
            pic.Qfp = pic.Qsc - Hposa;
            pic.Qap = pic.Qcp - H / 2.0;
            pic.Qfs = pic.Qfp - Hinf;
        }


        // overriding virtuale
        public virtual double getQini()
        {
            // Returns the reference level at the first vertex, getZ minus z, or 0 when there are
            // no coords or no territorio.
            if (coords == null) coords = loadCoords(0);
            if (coords == null) return 0;

            if (territorio != null)
                return territorio.getZ(coords[0].x, coords[0].y, uSdM.m, false) - coords[0].z;

            return 0;
        }

        // overriding virtuale
        public virtual double getQend()
        {
            // Same as getQini but uses the last vertex.
            if (coords == null) coords = loadCoords(0);
            if (coords == null) return 0;

            if (territorio != null)
                return territorio.getZ(coords[coords.Length - 1].x, coords[coords.Length - 1].y, uSdM.m, false) -
                    coords[coords.Length - 1].z;

            return 0;
        }

        public virtual double getLunghezza(bool b3D)
        {
            return csiRappresentazioneMultiLinea.getLunghezza(this);
        }

        public csiProduct getNearestElem(int ot_type, double x, double y)
        {
            // A linear scan over every object of ot_type, measuring to each object's point 0. Ties
            // keep the earlier index, and ot_type 0 returns null straight away.
            double minDist = 1e9, dist;
            csiProduct obj = null;

            if ((ot_type == 0)) return obj;

            for (int i = 1; i <= component.getDataCount(ot_type); i++)
            {
                csiProduct ob = (csiProduct)(component.getObject(ot_type, i));
                dist = geometry.calcDist(x, y, ob.getX(0), ob.getY(0));

                if (dist < minDist)
                {
                    minDist = dist;
                    obj = ob;
                }
            }

            return obj;
        }

        // virtual
        public virtual double getZini()
        {
            return 1.0;
        }
        // virtual
        public virtual double getLargXY()
        {
            return getTipologia().Forma2D.getLarghezza(uSdM_L.m);
        }

        // Area dello scavo alla profondita del vertice indicato 
        public double getAreaScavo(int i)
        {
            // i is one-based, so vertex i's depth is coords[i − 1].z.
            if (Object.Equals(coords, null)) coords = loadCoords(0);

            csiTipo t = component.getTipo("Sezioni scavo", TipologiaScavo);
            if (t != null)
            {
                // Bo is stored in centimetres and converted to metres. Without a positive beta the
                // section is a rectangle with area depth times Bo; for example, Bo 80 and depth
                // 1.5 give 1.2.
                double Bo = t.getParameter("Bo") / 100;
                double beta = t.getParameter("beta");
                double S = coords[i - 1].z * Bo;
                if (beta > 0)
                {
                    // With beta in degrees the top width grows by 2·depth·tan(beta) and the area
                    // becomes a trapezoid. For example, Bo 0.8, depth 1.5 and beta 45 give B1 3.8
                    // and area 3.45.
                    double B1 = Bo + 2 * coords[i - 1].z * Math.Tan(beta * Math.PI / 180);
                    S = (Bo + B1) * coords[i - 1].z / 2;
                }

                return S;
            }

            return 0;
        }

        public override void recalcQuote(double ZIni)
        {
            if (coords == null) coords = loadCoords(0);
            // Every z is first set to ZIni; only the first vertex keeps that value, since the loop
            // below overwrites the others.
            for (int i = 1; i <= coords.Length; i++) coords[i - 1].z = ZIni;

            territorio = (csiTerritorio)(component.getTerritorio());

            double x0 = coords[0].x;
            double y0 = coords[0].y;
            // Qsup0 is the reference level at the first vertex, which is what getQini later reads
            // back.
            double Qsup0 = territorio.getZ(x0, y0, uSdM.m, false) - ZIni;

            for (int i = 2; i <= coords.Length; i++)
            {
                double progr = csiRappresentazioneMultiLinea.getProg(this, i, false);
                double x1 = coords[i - 1].x;
                double y1 = coords[i - 1].y;
                double Qsup1 = territorio.getZ(x1, y1, uSdM.m, false);
                // For example, ZIni 2, getZ(v1) 100, progressive 50, pendenza 1 and getZ(v2) 99
                // give Qsup0 98, Qref1 97.5 and z 1.5.
                double Qref1 = Qsup0 - progr * pendenza / 100;

                coords[i - 1].z = Qsup1 - Qref1;
            }

            // Persists the rebuilt depths, so callers do not need to save separately.
            saveCoords(0, coords);
        }

        // Ritorna la pendenza tra i vertici v1 e v2
        public virtual double getPend(int v1, int v2)
        {
            if (Object.Equals(coords, null)) coords = loadCoords(0);
            double dumpPend = 0;

            double P1 = csiRappresentazioneMultiLinea.getProg(this, v1, false);
            double P2 = csiRappresentazioneMultiLinea.getProg(this, v2, false);
            // Coincident progressives return 0 instead of dividing by zero.
            if ((P2 - P1) == 0) return dumpPend;

            double Qt1 = territorio.getZ(coords[v1 - 1].x, coords[v1 - 1].y, uSdM.m, false);
            double Qt2 = territorio.getZ(coords[v2 - 1].x, coords[v2 - 1].y, uSdM.m, false);

            double Qt_m1 = coords[v1 - 1].z;
            double Qt = coords[v2 - 1].z;

            double deltaQt1 = Qt1 - Qt_m1;

            // Qt2 − Qt and deltaQt1 are the reference levels at v2 and v1, so the negated result
            // is the percent drop per unit of progressive. For example, levels 98 and 97.5 over 50
            // give 1; right after recalcQuote this equals pendenza.
            dumpPend = (Qt2 - Qt - deltaQt1) / (P2 - P1) * 100;

            return -dumpPend;
        }

        // Ritorna il livellamento tra i vertici v1 e v2
        public virtual string getLivInfo(int v1, int v2)
        {
            if (Object.Equals(coords, null)) coords = loadCoords(0);

            double P1 = csiRappresentazioneMultiLinea.getProg(this, v1, false);
            double P2 = csiRappresentazioneMultiLinea.getProg(this, v2, false) - P1;
            double Dumppend = getPend(v1, v2);
            // P2 is the distance between the vertices; for example, a slope of 1% over 50 gives DY
            // 0.5.
            double Dhtotal = Dumppend / 100 * P2;

            return "L=" + P2.ToString("0.##") + " I=" + Dumppend.ToString("0.##") + "% DY=" + Dhtotal.ToString("0.##");
        }

        // Ritorna la sezione del tronco a quel punto
        public virtual ISezioneEMTrasporto getSezione()
        {
            // Returns object index 1 of type 484, the same object ExecuteAction draws for
            // "Visualizza sezioni trasversali".
            return (ISezioneEMTrasporto)(component.getObject(484, 1));
        }

        #endregion

        #region engineering specific properties

        [System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [System.ComponentModel.DisplayName("Tipologia scavo")]
        [System.ComponentModel.Description("Sezione tipo scavo")]
        [System.ComponentModel.Category("C) Geometria")]
        [Position(-1, 1, 0)]
        public string TipologiaScavo
        {
            get
            {
                return getVarS("TipologiaScavo");
            }
            set
            {
                setVar("TipologiaScavo", value);
            }
        }

        [System.ComponentModel.DisplayName("Quota iniziale")]
        [System.ComponentModel.Description("Quota iniziale [m.s.l.m]")]
        [System.ComponentModel.Category("C) Geometria")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qini
        {
            get
            {
                // Computes the level from the current vertices on every read and passes it through
                // setVarD, whose result is returned.
                return setVarD("Qini", getQini());
            }
            set
            {
                setVar("Qini", value);
                // onQini rewrites the vertex depths only when coords are already cached.
                onQini(value);
                refresh();
                redraw();
            }
        }

        [System.ComponentModel.DisplayName("Quota finale")]
        [System.ComponentModel.Description("Quota finale [m.s.l.m]")]
        [System.ComponentModel.Category("C) Geometria")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qend
        {
            get
            {
                return setVarD("Qend", getQend());
            }
            set
            {
                setVar("Qend", value);
                // onQend converts the end level into a start level using pendenza and the length,
                // so the slope must be set before Qend to get the intended result.
                onQend(value);
                refresh();
                redraw();
            }
        }

        [System.ComponentModel.DisplayName("Pendenza media")]
        [System.ComponentModel.Description("Pendenza media [%]")]
        [System.ComponentModel.Category("C) Geometria")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double pendenza
        {
            get
            {
                return getVarD("pendenza");
            }
            set
            {
                // Only stores the value; the depths are rebuilt by an INVALIDATE for pendenza or
                // by onPendenza, not by this setter.
                setVarRange("pendenza", value);
            }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [System.ComponentModel.Description("Lunghezza")]
        [System.ComponentModel.Category("C) Geometria")]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Lunghezza
        {
            get
            {
                // Recomputed from the geometry on every read and passed through setVarD.
                return setVarD("Lunghezza", getLunghezza(0));
            }
        }

        #endregion

        // workflow editing punto base
        // per ricongiungimento e spezzamento - update anche per le ramificazioni a valle....
        public virtual void OnChangeBasePoint()
        {
            // Asks the component to refresh its views for this object.
            component.UpdateViews(this, new csiRefreshMode(true, true, true), false);
        }


        #region ICsiVertex
        public void setFirstPointVertex(csiDrawMode mode, int index)
        {
            // Delegates to csiRappresentazioneArea rather than the MultiLinea helper used
            // elsewhere in this class.
            csiRappresentazioneArea.setFirstPointVertex(this, mode, index);
        }

        public void moveVertex(csiDrawMode mode, int index, double dx, double dy) 
        { }
        public void removeVertex(int index)
        { }
        public point3D getVertex(int index) 
        { return null; }
        public void insertVertex(csiDrawMode mode, int index, double x, double y)
        { }
        public void insertVertexRelative(csiDrawMode mode, int index, double dx, double dy)
        { }
        public void invertVertex()
        {
        }
        #endregion

        #region ICsiPolyline
        public int getNearestVertex(csiDrawMode mode, point3D[] coords, double x, double y, bool bLocal) { return 1; }
        public string checkOperation(csiDrawMode mode, csiPolylineOperation op) { return null; }
        #endregion
    }
}
