/*
 * Keeps and edits the vertex list of a multi-segment line product, and works out chainage
 * (distance measured along the line) for points on it. Almost every operation loads the point3D
 * array for one draw mode with loadCoords, changes it in place or builds a new one, and writes it
 * back with saveCoords. After a GIS or CAD edit, updateObjByGIS or updateObjByCAD syncs the
 * object. The element's coords field works as a shared cache. getProg, getPointByProg,
 * addVertexByProg, getFirstVertex, getLastVertex and getNumVertex load coords only when it is
 * null. getVertexByProg, getPreviousVertexByProg and getTangenteByProg read it without loading, so
 * a caller must fill it first. Vertex numbers are 1-based everywhere: vertex i is coords[i - 1].
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace selbeZa
{
    /// <summary>
    /// Most members are static and take the product explicitly. The instance members (insertVertex,
    /// insertVertexRelative, setLine, getBounds and the hooks) work on the coords, loadCoords and
    /// saveCoords they inherit.
    /// </summary>
    public class zenlelixRappresentazioneMultiLinea : zenlelixRappresentazione
    {
        /// <summary>
        /// Only passes the object to the base representation; this class adds no state of its own.
        /// </summary>
        public zenlelixRappresentazioneMultiLinea(zenlelixObject elem)
            : base(elem)
        {

        }
        /// <summary>
        /// Shifts every vertex of the mode's coordinates by the same dx, dy and leaves z unchanged.
        /// For example (10,5) with dx=2, dy=-1 becomes (12,4). When loadCoords returns null,
        /// nothing is saved or synced.
        /// </summary>
        public static void moveLocation(zenlelixProduct elem, zenlelixDrawMode mode, double dx, double dy)
        {
            elem.coords = elem.loadCoords(mode.drawmode);
            if (elem.coords != null)
            {
                for (int i = 1; i <= elem.coords.Length; i++)
                {
                    elem.coords[i - 1].x += dx;
                    elem.coords[i - 1].y += dy;
                }

                // The result is saved before syncing, so updateObjByGIS and updateObjByCAD see the
                // moved vertices. In GIS mode the GIS sync always runs. In CAD mode the CAD sync
                // runs only for elements where isGis() is true. Plan and section modes do not
                // sync.
                elem.saveCoords(mode.drawmode, elem.coords);

                if (mode.drawmode == zenlelixDrawMode.gis) elem.updateObjByGIS();
                else if ((mode.drawmode == zenlelixDrawMode.cad) && (elem.isGis()))
                    elem.updateObjByCAD();
            }
        }

        /// <summary>
        /// Builds the whole vertex list from the parallel arrays X and Y, so Y must be at least as
        /// long as X. When Z is given, only Z[0] is read, so every vertex gets the same elevation.
        /// With bRif, the draw object's reference point is subtracted to turn absolute input into
        /// local coordinates. For example X=105 with rif.x=100 stores x=5. The method always
        /// returns true.
        /// </summary>
        public static bool setLocation(zenlelixProduct elem, zenlelixDrawMode mode, double[] X, double[] Y, double[] Z, bool bRif)
        {
            // With a factor of 1.0, the divisions below leave the values unchanged.
            double scaleFactor = 1.0;

            zenlelixObject draw = elem.component.getDrawObject(mode.view);
            // The reference point is fetched even when bRif is false, but it is only read in the
            // bRif branch.
            zenlelixRifInfo rif = elem.getRif(draw);

            point3D[] vertex = new point3D[X.Length];
            for (int i = 1; i <= X.Length; i++)
            {
                double x = X[i - 1] / scaleFactor;
                double y = Y[i - 1] / scaleFactor;

                if (bRif)
                {
                    if (Z != null) vertex[i - 1] = new point3D(x - rif.x / scaleFactor, y - rif.y / scaleFactor, Z[0]);
                    else vertex[i - 1] = new point3D(x - rif.x / scaleFactor, y - rif.y / scaleFactor);
                }
                else
                {
                    if (Z != null) vertex[i - 1] = new point3D(x, y, Z[0]);
                    else vertex[i - 1] = new point3D(x, y);
                }
            }

            // The new array replaces all coordinates stored for this draw mode; it is not merged
            // with the old ones.
            elem.saveCoords(mode.drawmode, vertex);

            if (mode.drawmode == zenlelixDrawMode.gis) elem.updateObjByGIS();
            else if ((mode.drawmode == zenlelixDrawMode.cad) && (elem.isGis()))
                elem.updateObjByCAD();

            return true;
        }

        /// <summary>
        /// Starts interactive creation of the graphic by switching the view to a command. The "Crea
        /// da polilinee" query starts CMD_SELECT_POLY, which picks existing polylines. Any other
        /// request starts CMD_POINTER on a fresh data object. The return value is false when
        /// switchCommand returns a non-null value and true when it returns null.
        /// </summary>
        public static bool newGraphObject(zenlelixProduct elem, zenlelixObject.zenlelixNewObjectRequest req)
        {
            // Equals compares the whole query string exactly and is case-sensitive.
            if ((req != null) && req.query.Equals ("Crea da polilinee"))
            {
                zenlelixActionCommand ac = new zenlelixActionCommand();
                ac.cmd = zenlelixActionCommand.CMD_SELECT_POLY;
                ac.target = req.view;
                ac.ot_type = elem.zenlelixType();
                ac.component = elem.component;

                ac.ot_type = elem.zenlelixType();
                ac.req = req;
                // In this branch ac.zenlelixObj is never assigned here, so this call runs only if
                // the constructor sets it.
                if ((ac != null) && (ac.zenlelixObj != null)) ac.zenlelixObj.onBeforeGraphCreate(req);
                // In this branch no onAfterGraphCreate call follows the switch.
                if (elem.component.switchCommand(req.view, ac) != null) return false;

                return true;
            }
            else
            {
                zenlelixActionCommand ac = new zenlelixActionCommand();
                ac.cmd = zenlelixActionCommand.CMD_POINTER;
                ac.target = req.view;

                // Object 0 of this type from the component becomes the command's object.
                // createDataRow and then setDefault prepare it before the onBeforeGraphCreate hook
                // sees it.
                ac.zenlelixObj = elem.component.getObject(elem.zenlelixType(), 0);

                ac.zenlelixObj.createDataRow();
                ac.zenlelixObj.setDefault();

                ac.ot_type = elem.zenlelixType();
                ac.component = elem.component;

                ac.req = req;
                // Linking the command back onto the request lets later handlers of the request
                // reach it.
                req.ac = ac;

                if ((ac != null) && (ac.zenlelixObj != null)) ac.zenlelixObj.onBeforeGraphCreate(req);
                // Both view kinds switch the command to CMD_LOAD_POLY when the style's VistaPianta
                // is "Traccia". For a CAD view, the current draw mode must also be plan. Each
                // branch then makes the element's layer for the view's draw mode the active one.
                if (req.view is IEdsCADView)
                {
                    IEdsCADView cadView = req.view as IEdsCADView;
                    zenlelixStile st = elem.component.getStile(elem.Stile);
                    if (st != null)
                    {
                        if (cadView.getDrawMode() == (int)zenlelixDrawMode.plan)
                        {
                            if (st.VistaPianta.Equals("Traccia"))
                                ac.cmd = zenlelixActionCommand.CMD_LOAD_POLY;
                        }
                    }
                    string s = cadView.changeLayer(elem.getLayerName(cadView.getZenlelixDrawMode()));
                }
                else if (req.view is IEdsGISView)
                {
                    IEdsGISView gisView = req.view as IEdsGISView;
                    zenlelixStile st = elem.component.getStile(elem.Stile);
                    if (st != null)
                    {
                        if (st.VistaPianta.Equals("Traccia"))
                            ac.cmd = zenlelixActionCommand.CMD_LOAD_POLY;
                    }
                    string s = gisView.changeLayer(elem.getLayerName(gisView.getZenlelixDrawMode()));
                }
                // onAfterGraphCreate runs in both outcomes; only the return value depends on what
                // switchCommand returns.
                if (elem.component.switchCommand(req.view, ac) != null)
                {
                    if ((ac != null) && (ac.zenlelixObj != null)) ac.zenlelixObj.onAfterGraphCreate(req);

                    return false;
                }
                else
                {
                    if ((ac != null) && (ac.zenlelixObj != null)) ac.zenlelixObj.onAfterGraphCreate(req);

                    return true;
                }
            }
        }

        /// <summary>
        /// Adds six geometry-menu commands keyed by title, unless the configuration value
        /// "View2D.Disable" is true (its default is false). Dictionary.Add throws ArgumentException
        /// if the dictionary already holds one of these titles.
        /// </summary>
        public static void getCommands(zenlelixProduct elem, Dictionary<string, zenlelixActionCommand> commands)
        {
            if (!zenlelixConfig.getValue("View2D.Disable", false))
            {
                zenlelixActionCommand ac = new zenlelixActionCommand(elem.component, elem);
                ac.cmd = zenlelixActionCommand.CMD_EDIT;
                ac.cmd_cad = (int)zenlelixActionCommand.CMD_CAD_MG_MODIFY_EXTERN;
                ac.ot_type = elem.zenlelixType();
                ac.objID = elem.ID;
                ac.icon = 0x108;
                ac.title = "Edita";
                ac.menu_group = "Geometria";
                commands.Add(ac.title , ac);

                // infitisci vertici
                ac = new zenlelixActionCommand(elem.component, elem);
                ac.bSend2obj = true;
                // The command number is taken from the dictionary size at insert time. Starting
                // from an empty dictionary, "Edita" is added first, so this command gets 2,
                // "Modifica in tratti costanti" gets 3, "Inverti verso" gets 4, and "Dividi" gets
                // action 5. bSend2obj routes these commands to the object, where ExecuteAction
                // matches them by title.
                ac.cmd = commands.Count + 1;
                ac.ot_type = elem.zenlelixType();
                ac.objID = elem.ID;
                ac.title = "Infittisci i vertici";
                ac.bRefreshView = false;
                ac.menu_group = "Geometria";
                commands.Add(ac.title, ac);

                // modifica in tratti costanti
                ac = new zenlelixActionCommand(elem.component, elem);
                ac.bSend2obj = true;
                ac.cmd = commands.Count + 1;
                ac.ot_type = elem.zenlelixType();
                ac.objID = elem.ID;
                ac.title = "Modifica in tratti costanti";
                ac.bRefreshView = false;
                ac.menu_group = "Geometria";
                commands.Add(ac.title, ac);

                // inverti verso
                ac = new zenlelixActionCommand(elem.component, elem);
                ac.bSend2obj = true;
                ac.cmd = commands.Count + 1;
                ac.bRefreshView = false;
                ac.ot_type = elem.zenlelixType();
                ac.objID = elem.ID;
                ac.title = "Inverti verso";
                ac.bRefreshView = false;
                ac.menu_group = "Geometria";
                commands.Add(ac.title, ac);

                // The split command uses CMD_EDIT with the CAD split sub-command. Its number goes
                // into action rather than cmd, again taken from Count + 1.
                ac = new zenlelixActionCommand(elem.component, elem);
                ac.cmd = zenlelixActionCommand.CMD_EDIT;
                ac.cmd_cad = (int)zenlelixActionCommand.CMD_CAD_MG_SPLIT;
                ac.action = commands.Count + 1;
                ac.ot_type = elem.zenlelixType();
                ac.objID = elem.ID;
                ac.title = "Dividi";
                ac.icon = 0x1BB;
                ac.menu_group = "Geometria";
                commands.Add(ac.title, ac);

                // This is the only command of the group created as CMD_ACTION. It carries "metri"
                // as its text and does not allow multiple actions.
                ac = new zenlelixActionCommand(elem.component, elem);
                ac.cmd = zenlelixActionCommand.CMD_ACTION;
                ac.ot_type = elem.zenlelixType();
                ac.objID = elem.ID;
                ac.icon = 0x108;
                ac.title = "Modifica forma da coordinate";
                ac.menu_group = "Geometria";
                ac.text = "metri";
                ac.bMultipleAction = false;
                commands.Add(ac.title, ac);
            }
        }

        /// <summary>
        /// Dispatches on the command title. Every recognised key returns true, even when nothing
        /// changed, for example after a cancelled prompt or a point outside the line. Only unknown
        /// keys return false.
        /// </summary>
        public static bool ExecuteAction(zenlelixProduct elem, string key, object sender, int param1, int param2, string param3)
        {
            if (key.Equals("Dividi"))
            {
                // For "Dividi" the sender is cast with as and then used directly, so it must be a
                // CAD view. A profile whose name begins with '_' is refused with a message.
                IEdsCADView cadView = sender as IEdsCADView;
                zenlelixObject drawObj = (zenlelixObject)cadView.getObjectDraw();
                if ((drawObj.zenlelixType() == car.OT_PRO_PROFILO) && (drawObj.getName()[0] == '_'))
                {
                    zenlelixActionCommand.ShowMessage(elem.component, elem, "Il comando non può essere utilizzato in un profilo temporaneo");
                    return true;
                }
                if (!param3.Equals(""))
                {
                    string[] xys = param3.Split(new char[] { ';' });
                    if ((xys != null) && (xys.Length == 2))
                    {
                        zenlelixDrawMode mode = ((IEdsCADView)sender).getZenlelixDrawMode();
                        double prog = -1;

                        point2D pt = new point2D(Convert.ToDouble(xys[0]), Convert.ToDouble(xys[1]));
                        // Inside a profile, the clicked x is turned into the profile's chainage
                        // with invPrfX. The element's start chainage in the profile,
                        // getProgElem(elem)[1], is then subtracted to get a chainage local to the
                        // element. For example, profile chainage 120 with the element starting at
                        // 100 gives 20. Otherwise the point is projected onto the line with
                        // getProgByPoint.
                        if (drawObj.zenlelixType() == car.OT_PRO_PROFILO)
                        {
                            zenlelixProfilo prf = drawObj as zenlelixProfilo;
                            prog = prf.invPrfX(pt.x);
                            double pref = prf.getProgElem(elem)[1];
                            prog -= pref;
                        }
                        else
                            prog = getProgByPoint(elem, mode, pt.x, pt.y, true);

                        // Only points strictly between the two ends are split. splitByProg, called
                        // with precision 1, also refuses points closer than 1 unit to either end.
                        if ((prog > 0) && (prog < getLunghezza(elem)))
                        {
                            zenlelixProduct nuovoTratto = splitByProg(elem, mode, prog, 1);
                            if (nuovoTratto != null)
                            {
                                // In a profile, the new piece is inserted right after the
                                // element's position, but only when getPos returns a value greater
                                // than 0. Outside a profile, both pieces redraw themselves.
                                elem.updateDivide(nuovoTratto);
                                if (drawObj.zenlelixType() == car.OT_PRO_PROFILO)
                                {
                                    zenlelixProfilo prf = drawObj as zenlelixProfilo;
                                    int index = prf.getPos(elem);
                                    if (index > 0)
                                    {
                                        zenlelixObjectInSelection ele = new zenlelixObjectInSelection(nuovoTratto.Nome, nuovoTratto.getLink(), prf.getLunghezza(0));
                                        prf.insertElement(index + 1, ele);
                                        prf.redraw();
                                    }
                                }
                                else
                                {
                                    elem.redraw();
                                    nuovoTratto.redraw();
                                }
                            }
                            return true;
                        }
                    }
                }
                // Returns true even when no split took place.
                return true;    // esegue il comando di default
            }
            else if (key.Equals("Infittisci i vertici"))
            {
                // Inserts a midpoint into every segment; see expandVertex.
                expandVertex(elem);
                elem.redraw();

                return true;
            }
            else if (key.Equals("Modifica in tratti costanti"))
            {
                double Lo = 50;
                double dl = 50;

                string sl = zenlelixActionCommand.getInputNumber(elem.component, elem, "Lunghezza primo tratto", "", Lo.ToString(), 350);
                if (sl == "") return true;
                Lo = Convert.ToDouble(sl);
                sl = zenlelixActionCommand.getInputNumber(elem.component, elem, "Lunghezza dei tratti successivi", "", Lo.ToString(), 350);
                if (sl == "") return true;
                dl = Convert.ToDouble(sl);
                makeConstantSegments(elem, Lo, dl);
                elem.redraw();
                return true;
            }
            else if (key.Equals("Inverti verso"))
            {
                invertVertex(elem);
                elem.redraw();
                return true;
            }
            else if (key.Equals("Inserisci vertice da progressiva"))
            {
                // The prompt starts at "0". The vertex is added in the sender's draw mode using 2D
                // distances, and a redraw happens only when addVertexByProg reports an insertion
                // (t > 0).
                string txtprog = "0";
                txtprog = zenlelixActionCommand.getInputNumber(elem.component, elem, "Progressiva[m]", "", txtprog, 200);
                if (!txtprog.Equals(""))
                {
                    double prog = ExtConvert.ToDouble(txtprog);
                    int t = addVertexByProg(elem, ((IEdsCADView)sender).getZenlelixDrawMode(), prog, false);
                    if (t > 0)
                    {
                        elem.redraw();
                    }
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Builds the 2D shape. The style, when it belongs to this object, sets the colour and
        /// arrows. In plan view a "Traccia" style draws a band (setMultiline) of width dimTraccia
        /// instead of a plain polyline. The points are copied, made relative to the first vertex,
        /// and the shape is then translated back to that vertex, plus the reference point when one
        /// is given.
        /// </summary>
        public static zenlelixShape2D getShape2D(zenlelixProduct elem, zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            double scaleFactor = 1.0;

            #region Definizione colori e frecce
            zenlelixColor lineColor = zenlelixColor.byLayer;
            double scaleFrecce = 0;
            bool bDisplayFrecce = false;

            bool bTraccia = false;
            double dimTraccia = 0.10;
            #endregion

            zenlelixShape2D shp2D = new zenlelixShape2D(elem);
            shp2D.setTooltip(elem.getTooltip(mode));
            shp2D.setLink(elem.zenlelixType(), elem.ID);

            zenlelixStile st = elem.component.getStile(elem.Stile, elem.objectName());
            zenlelixTipologia tip = null;
            // The tipologia is only looked up when its name is not empty.
            if (!elem.Tipologia.Equals("") && !elem.Tipologia.Equals("")) tip = elem.component.getTipologia(elem.Tipologia, false);
            // When the style belongs to another element name, or is missing, the defaults stay:
            // colour byLayer, no arrows and a plain polyline.
            if (st != null && st.Elemento.Equals(elem.objectName()))
            {
                if (mode.drawmode == zenlelixDrawMode.plan)
                {
                    lineColor = st.ColoreLineaPianta;
                    bDisplayFrecce = st.FrecciaPianta;
                    scaleFrecce = st.ScalaFrecciaPianta;

                    if (st.VistaPianta.Equals("Traccia"))
                    {
                        bTraccia = true;
                        shp2D.Ly = 0.2;
                        if (tip != null && tip.Forma3D != null) dimTraccia = tip.Forma3D.getLarghezza(uSdM_L.m);
                        dimTraccia = elem.getGeometryWidth(zenlelixObject.getGraphType((int)mode.drawmode));
                    }
                }
                else if (mode.drawmode == zenlelixDrawMode.section_x)
                {
                    lineColor = st.ColoreLineaSchema;
                    bDisplayFrecce = st.FrecciaSchema;
                    scaleFrecce = st.ScalaFrecciaSchema;
                }
                else if (mode.drawmode == zenlelixDrawMode.section_y)
                {
                    lineColor = st.ColoreLineaSchema;
                    bDisplayFrecce = st.FrecciaSchema;
                    scaleFrecce = st.ScalaFrecciaSchema;
                }
            }
            shp2D.color = lineColor;

            #region Definizione delle coordinate
            point3D[] pts = elem.loadCoords(mode.drawmode);
            // se viene richiesta la rappresentazine di schema devo trasformare la pianta in un sezione
            if (mode.drawmode == zenlelixDrawMode.section_x)
            {
                foreach (point3D pt in pts)
                {
                    pt.x = Math.Sqrt(pt.x * pt.x + pt.y * pt.y);
                    pt.y = pt.z;
                }
            }
            // The copy is what gets shifted, so the loaded pts keep their values; pts[0] is still
            // needed for the translation below.
            point3D[] coordsInv = new point3D[pts.Length];
            for (int i = 1; i <= coordsInv.Length; i++)
                coordsInv[i - 1] = (new point3D(pts[i - 1].x, pts[i - 1].y, pts[i - 1].z));
            // The loop runs in reverse so that coordsInv[0] is shifted last. If it were shifted
            // first it would become (0,0), and the remaining points would have nothing subtracted.
            // For example (10,20),(13,24) becomes (0,0),(3,4).
            foreach (point3D pt in coordsInv.Reverse())
            {
                pt.x -= coordsInv[0].x;
                pt.y -= coordsInv[0].y;
            }
            #endregion
            if (!bTraccia) shp2D.setPolyline("VUOTO", zenlelixColor.black, coordsInv, false, 0, "");
            else shp2D.setMultiline("Standard", coordsInv, false, dimTraccia, "");
            // The origin goes back to the first vertex, plus rif when given. For example rif
            // (1000,500) with a first vertex at (10,20) translates by (1010,520).
            if (!object.Equals(rif, null)) shp2D.translate(rif.x + pts[0].x, rif.y + pts[0].y);
            else shp2D.translate(pts[0].x, pts[0].y);

            // Arrows are added only when enabled and the scale is positive. Elements 1, 2 and 3 of
            // the metrics, computed from the relative points, go into the "VDDIM_DEFAULT"
            // auxiliary block, which takes the line colour.
            if (bDisplayFrecce && scaleFrecce > 0)
            {
                // determina le metriche dell'unica porzione dell'oggetto
                double[] metriche = calcGeometry(coordsInv);
                zenlelixShape2D frecce = shp2D.addAuxiliaryBlock(metriche[1], metriche[2], "VDDIM_DEFAULT", scaleFrecce, scaleFrecce, metriche[3], elem.getLayerName(mode));
                if (frecce != null) frecce.color = lineColor;
            }

            return shp2D;
        }
        /// <summary>
        /// Returns null when there are fewer than two vertices, no tipologia, or a tipologia named
        /// "(non assegnato)". Forma2D.Tipo picks the body: a "Rettangolare" prefix gives a box from
        /// length and height in metres, and a "Circolare" prefix gives a pipe along the vertices
        /// with the radius in metres. Any other type returns a shape that has only its colour,
        /// tooltip and link.
        /// </summary>
        public static zenlelixShape3D getShape3D(zenlelixProduct elem, zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            #region Definizione colori e visibilità
            zenlelixColor lineColor = zenlelixColor.byLayer;
            #endregion

            #region Definizione delle coordinate
            elem.coords = elem.loadCoords(mode.drawmode);
            if ((elem.coords == null) || (elem.coords.Length < 2)) return null;
            #endregion

            #region Definizione tipologia
            zenlelixTipologia tip = elem.getTipologia();
            if (tip == null) return null;
            if (tip.Nome.Equals("(non assegnato)")) return null;
            #endregion

            #region Definizione colore e stile
            zenlelixStile st = elem.component.getStile(elem.Stile);
            if ((st != null) && st.Elemento.Equals(elem.objectName()))
            {
                // section_x has no colour entry here, so it stays byLayer.
                if (mode.drawmode == zenlelixDrawMode.plan) lineColor = st.ColoreLineaPianta;
                else if (mode.drawmode == zenlelixDrawMode.zenlelix3d) lineColor = st.Colore3D;
                else if (mode.drawmode == zenlelixDrawMode.section_y) lineColor = st.ColoreLineaSchema;
            }
            #endregion

            zenlelixShape3D shp3D = new zenlelixShape3D(elem);
            shp3D.color = lineColor;
            shp3D.setTooltip(elem.getTooltip(mode));
            shp3D.setLink(elem.zenlelixType(), elem.ID);
            if (tip.Forma2D.Tipo.StartsWith("Rettangolare"))
                shp3D.makeBoxXY(tip.Forma2D.getLunghezza(uSdM_L.m), tip.Forma2D.getAltezza(uSdM_L.m), 0.0);
            else if (tip.Forma2D.Tipo.StartsWith("Circolare"))
            {
                elem.coords = elem.loadCoords(mode.drawmode);
                if (elem.coords != null) shp3D.makePipeXY(elem.coords, tip.Forma2D.getRaggio(uSdM_L.m), elem.getLayerName(mode));
            }
            return shp3D;
        }
        /// <summary>
        /// Draws into the element's layer. The layer is created if needed, made current, and the
        /// previous layer is restored at the end. Plan mode draws the 2D shape into the CAD view.
        /// GIS mode adds a polyline with the style's map colour and size. Other modes only switch
        /// layers. When the coordinates are null, the method returns before touching any layer.
        /// </summary>
        public static void draw(zenlelixProduct elem, zenlelixDrawMode mode, bool bRif)
        {
            point3D[] coords = elem.loadCoords(mode.drawmode);
            if (object.Equals(coords, null)) return;
            zenlelixObject drawObject = elem.component.getDrawObject(mode.view);

            string layerName = elem.getLayerName(mode);
            mode.view.addLayer(layerName, zenlelixColor.foreground, 0, true);
            string currentLayer = mode.view.changeLayer(layerName);

            if (mode.drawmode == zenlelixDrawMode.plan)
            {
                zenlelixRifInfo rif = null;
                // The reference point is applied only when bRif is set; otherwise getShape2D
                // receives null and places the shape at the first vertex.
                if (bRif) rif = elem.getRif(drawObject);
                zenlelixShape2D shp = elem.getShape2D(mode, rif);
                if (!object.Equals(shp, null))
                {
                    shp.draw(mode.cadView());
                }
            }
            else if (mode.drawmode == zenlelixDrawMode.gis)
            {
                zenlelixColor color = zenlelixColor.grey;
                zenlelixColor fillcolor = zenlelixColor.grey;
                double dim = 1;

                zenlelixStile st = elem.component.getStile(elem.Stile);
                if (st != null)
                {
                    color = st.ColoreMappa;
                    fillcolor = st.ColoreMappa;
                    dim = st.DimMappa;
                }

                mode.view.setTooltip(elem.getTooltip(mode));
                mode.view.setLink(elem.getLink());
                // Convert.ToInt16 rounds half to even, so a map size of 2.5 becomes 2 and 3.5
                // becomes 4.
                mode.gisView().addPolyline(color, Convert.ToInt16(dim), point2D.getList2D(coords, 1, 1));
            }
            mode.view.changeLayer(currentLayer);
        }

        /// <summary>
        /// Sposta il vertice indicato
        /// </summary>
        /// <param name="index">Numero del vertixe</param>
        /// <param name="dx">Spostamento orizzontale</param>
        /// <param name="dy">Spostamento verticale</param>
        public static void moveVertex(zenlelixProduct elem, zenlelixDrawMode mode, int index, double dx, double dy)
        {
            // index is 1-based, and a value outside 1..Length throws IndexOutOfRangeException.
            // Only x and y change.
            point3D[] coords = elem.loadCoords(mode.drawmode);
            if (object.Equals(coords, null)) return;
            coords[index - 1].x += dx;
            coords[index - 1].y += dy;
            elem.saveCoords(mode.drawmode, coords);
        }
        /// <summary>
        /// Elimina un vertice dalla mappa
        /// </summary>
        /// <param name="index">Numero di vertice</param>
        public static void removeVertex(zenlelixProduct elem, int index)
        {
            // Reads the CAD coordinates, removes the vertex, normalises the list with
            // trasform2Standard, and stores the result under the plan draw mode.
            point3D[] coords = elem.loadCoords(zenlelixDrawMode.cad);
            if (object.Equals(coords, null)) return;
            coords = Polygon.removeVertex(coords, index);
            coords = Polygon.trasform2Standard(coords);
            elem.saveCoords(zenlelixDrawMode.plan, coords);
        }
        public virtual void insertVertex(zenlelixDrawMode mode, int index, double x, double y)
        {
            // x and y are absolute; the object's reference point is subtracted before inserting.
            // For example a click at (105,52) with rif (100,50) inserts (5,2). The list is then
            // normalised with trasform2Standard, as in removeVertex.
            coords = loadCoords(mode);
            if (object.Equals(coords, null)) return;
            zenlelixRifInfo rif = elem.getRif();
            coords = Polygon.insertVertex(coords, index, x - rif.x, y - rif.y);
            coords = Polygon.trasform2Standard(coords);
            saveCoords(mode, coords);
        }

        public virtual void insertVertexRelative(zenlelixDrawMode mode, int index, double dx, double dy)
        {
            coords = loadCoords(mode);
            if (object.Equals(coords, null)) return;
            // An index outside 1..Length returns without saving. The new point is vertex index
            // moved by dx, dy. This path does not call trasform2Standard.
            if ((index < 1) || (index > coords.Length)) return;

            double x = coords[index - 1].x + dx;
            double y = coords[index - 1].y + dy;
            coords = Polygon.insertVertex(coords, index, x, y);
            saveCoords(mode, coords);
        }

        /// <summary>
        /// Reverses the vertex order so the first vertex becomes the last, taking the CAD
        /// coordinates and storing them under plan. Array.Reverse throws ArgumentNullException if
        /// loadCoords returns null.
        /// </summary>
        public static void invertVertex(zenlelixProduct elem)
        {
            elem.coords = elem.loadCoords(zenlelixDrawMode.cad);
            Array.Reverse(elem.coords);
            elem.saveCoords(zenlelixDrawMode.plan, elem.coords);
        }

        /// <summary>
        /// Indirizza il vertice/punto base in posizione index
        /// </summary>
        /// <param name="index">Posizione del vertice</param>
        public static void setFirstPointVertex(zenlelixProduct elem, zenlelixDrawMode mode, int index)
        {
            // Rotates the list so that vertex index comes first, copying each point. For example
            // A,B,C,D with index 3 becomes C,D,A,B. Index 1, or Length + 1, keeps the order; an
            // index below 1 reads coords[-1] and throws.
            point3D[] coords = elem.loadCoords(mode.drawmode);
            if (object.Equals(coords, null)) return;
            List<point3D> elenco = new List<point3D>();
            for (int i = index; i <= coords.Length; i++)
                elenco.Add(new point3D(coords[i - 1]));
            for (int i = 1; i < index; i++)
                elenco.Add(new point3D(coords[i - 1]));
            elem.saveCoords(mode.drawmode, elenco.ToArray());
        }
        /// <summary>
        /// The one-argument overload measures the plan length, ignoring z.
        /// </summary>
        public static double getLunghezza(zenlelixProduct elem) { return getLunghezza(elem, false); }
        /// <summary>
        /// Sums the segment lengths of the CAD coordinates. For (0,0,0),(3,4,12) the 2D length is 5
        /// and the 3D length is 13. Null coordinates give 0, and so does a single vertex.
        /// </summary>
        public static double getLunghezza(zenlelixProduct elem, bool b3D)
        {
            double lun = 0;
            point3D[] coords = elem.loadCoords(zenlelixDrawMode.cad);

            if (coords == null) return lun;

            for (int i = 1; i < coords.Length; i++)
            {
                if (b3D) lun += Math.Sqrt(Math.Pow(coords[i].y - coords[i - 1].y, 2) + Math.Pow(coords[i].x - coords[i - 1].x, 2) + Math.Pow(coords[i].z - coords[i - 1].z, 2));
                else lun += Math.Sqrt(Math.Pow(coords[i].y - coords[i - 1].y, 2) + Math.Pow(coords[i].x - coords[i - 1].x, 2));
            }

            return lun;
        }

        /// <summary>
        /// Returns the 1-based number of the first vertex whose position, shifted by the reference
        /// point, lies within eps of (x,y) on each axis separately. This is a square window, not a
        /// circle. Returns 0 when there is no match or no coordinates.
        /// </summary>
        public static int getIndexVertex(zenlelixProduct elem, double x, double y, double eps)
        {
            zenlelixRifInfo rif = elem.getRif();

            point3D[] coords = elem.loadCoords(zenlelixDrawMode.cad);
            if ((coords == null) || (coords.Length == 0)) return 0;
            for (int ind = 1; ind <= coords.Length; ind++)
            {
                double x1 = rif.x + coords[ind - 1].x;
                double y1 = rif.y + coords[ind - 1].y;

                double diffX = Math.Abs(x1 - x);
                double diffY = Math.Abs(y1 - y);

                if ((diffX <= eps) && (diffY <= eps))
                    return ind;
            }
            return 0;
        }
        /// <summary>
        /// Finds the CAD vertex nearest to a local point, measured in 2D. Ties keep the earlier
        /// vertex, so the result is at least 1. It needs a non-empty coordinate array.
        /// </summary>
        public static int getNearestVertex(zenlelixProduct elem, double xlocal, double ylocal)
        {
            point3D[] coords = elem.loadCoords(zenlelixDrawMode.cad);

            point3D pt = new point3D(xlocal, ylocal, 0);
            point3D p = new point3D(coords[0].x, coords[0].y, 0);

            int ind = 1;
            double dist = geometry.getDist(pt, p, true);
            for (int i = 2; i <= coords.Length; i++)
            {
                p = new point3D(coords[i - 1].x, coords[i - 1].y, 0);
                double dst = geometry.getDist(pt, p, true);
                if (dst < dist)
                {
                    dist = dst;
                    ind = i;
                }
            }
            return ind;
        }
        public static int getNearestVertex(zenlelixProduct elem, zenlelixDrawMode mode, double x, double y, bool bLocal)
        {
            if (bLocal) return getNearestVertex(elem, x, y);
            else
            {
                return getNearestVertex(elem, x, y);
            }
        }

        // aggiunge un vertice del tracciato per la progressiva indicata
        public static int addVertexByProg(zenlelixProduct elem, zenlelixDrawMode mode, double prog, bool b3D)
        {
            // Inserts one vertex at chainage prog by walking the segments while summing their
            // lengths. The point goes into the first segment where the running total would pass
            // prog, offset ds1 along the segment's XY direction. The returned index is the new
            // vertex's position. For (0,0),(10,0),(20,0) with prog 15, the third step has 10+10>15
            // and ds1=5, so (15,0) becomes vertex 3. A prog at or beyond the total length inserts
            // nothing and returns 0.
            List<point3D> newCoords = new List<point3D>();
            int index = 0;
            bool bInserito = false;
            double prg = 0;

            // Uses the cached coords when present and loads the mode's coordinates only when the
            // cache is null.
            if (elem.coords == null) elem.coords = elem.loadCoords(mode.drawmode);

            point3D pt = elem.coords[0];
            newCoords.Add(pt);
            for (int i = 2; i <= elem.coords.Length; i++)
            {
                point3D pt2 = elem.coords[i - 1];
                double ds = geometry.getDist(pt, pt2, !b3D);
                if (!bInserito && prg + ds > prog)
                {
                    double ds1 = prog - prg;
                    double ang = geometry.calcAngle(pt.x, pt.y, pt2.x, pt2.y);
                    point3D pt3 = new point3D(pt.x + ds1 * Math.Cos(ang), pt.y + ds1 * Math.Sin(ang));
                    newCoords.Add(pt3);
                    bInserito = true;
                    index = i;
                }
                prg += ds;
                newCoords.Add(pt2);
                pt = pt2;
            }
            // The list is saved only when exactly one point was added, that is, when the insertion
            // happened.
            if (newCoords.Count == elem.coords.Length + 1)
            {
                elem.saveCoords(mode.drawmode, newCoords.ToArray());
                return index;
            }
            return 0;
        }

        // ottiene la progressiva sulla mappa a partire dalle coordinate x,y.
        // se b3D = false è possibile recuperare la progressiva di oggetti non ancora posati (proiezione sul piano XY).
        public static double getProgByPoint(zenlelixProduct elem, zenlelixDrawMode mode, double x, double y, bool bLocal)
        {
            // Returns the chainage of the foot of the perpendicular from (x,y) to the line, or
            // -100 when no foot is found or elem is null. The foot is taken on a segment next to
            // the nearest vertex. The distance from that vertex to the foot is added to the
            // vertex's chainage for the following segment and subtracted for the preceding one.
            double prog = -100;

            if (elem == null) return -100;

            // Reloading here also fills the cache that getProg reads below.
            elem.coords = elem.loadCoords(mode.drawmode);

            int v = getNearestVertex(elem, mode, x, y, bLocal);
            if (v == 0)
                return prog;
            double dist = geometry.getDist(x, y, elem.coords[v - 1].x, elem.coords[v - 1].y);
            // At the first vertex only the following segment exists, so the distance to the foot
            // is added to the chainage.
            if (v == 1)
            {
                retta r1 = new retta(elem.coords[v - 1].x, elem.coords[v - 1].y, elem.coords[v].x, elem.coords[v].y, true);
                retta r2 = new retta(false);
                r2.rettaPerp(x, y, r1);
                point3D pt1 = r2.interseca2(r1);
                if (object.Equals(pt1, null)) ;
                else
                {
                    dist = geometry.getDist(pt1.x, pt1.y, elem.coords[v - 1].x, elem.coords[v - 1].y);
                    prog = getProg(elem, v, false) + dist;
                }
            }
            else if (v == elem.coords.Length)
            {
                retta r1 = new retta(elem.coords[v - 2].x, elem.coords[v - 2].y, elem.coords[v - 1].x, elem.coords[v - 1].y, true);
                retta r2 = new retta(false);
                r2.rettaPerp(x, y, r1);
                point3D pt1 = r2.interseca2(r1);
                if (object.Equals(pt1, null)) ;
                else
                {
                    dist = geometry.getDist(pt1.x, pt1.y, elem.coords[v - 1].x, elem.coords[v - 1].y);
                    prog = getProg(elem, v, false) - dist;
                }
            }
            else
            {
                retta r1 = new retta(elem.coords[v - 1].x, elem.coords[v - 1].y, elem.coords[v - 2].x, elem.coords[v - 2].y, true);
                retta r2 = new retta(elem.coords[v - 1].x, elem.coords[v - 1].y, elem.coords[v].x, elem.coords[v].y, true);
                // At an interior vertex, the segment line closer to the point is used. For
                // vertices (0,0),(10,0),(10,10) and point (11,4), vertex 2 is nearest. The line
                // through (10,0),(10,10) is 1 away and the x axis is 4 away, so the foot is
                // (10,4), and prog = 10 + 4 = 14.
                double dist1 = r1.getDistPunto(x, y);
                double dist2 = r2.getDistPunto(x, y);

                if (Math.Abs(dist2) < Math.Abs(dist1))
                {
                    retta r3 = new retta(false);
                    r3.rettaPerp(x, y, r2);
                    point3D pt1 = r3.interseca2(r2);
                    if (object.Equals(pt1, null)) ;
                    else
                    {
                        dist = geometry.getDist(pt1.x, pt1.y, elem.coords[v - 1].x, elem.coords[v - 1].y);
                        prog = getProg(elem, v, false) + dist;
                    }
                }
                else
                {
                    retta r3 = new retta(false);
                    r3.rettaPerp(x, y, r1);
                    point3D pt1 = r3.interseca2(r1);
                    if (object.Equals(pt1, null)) ;
                    else
                    {
                        dist = geometry.getDist(pt1.x, pt1.y, elem.coords[v - 1].x, elem.coords[v - 1].y);
                        prog = getProg(elem, v, false) - dist;
                    }
                }
            }
            return prog;
        }

        // effettua la divisione dell'oggetto a partire dalla posizione del vertice
        public static zenlelixProduct splitByVertex(zenlelixProduct elem, zenlelixDrawMode mode, int i)
        {
            // Splits at vertex i. A clone of the element is reset with setDefault, takes the
            // element's data with copyFrom, receives vertices i..end and is registered with the
            // component. The original keeps vertices 1..i, so vertex i is copied into both. For
            // example, with 5 vertices and i=3, the clone gets 3,4,5 and the original keeps 1,2,3.
            zenlelixProduct nuovo = (zenlelixProduct)((object)elem.clone());

            if (!object.Equals(nuovo, null))
            {
                nuovo.setDefault();
                nuovo.copyFrom(elem);

                elem.coords = elem.loadCoords(mode.drawmode);
                List<point3D> newCoords = new List<point3D>();
                for (int j = i; j <= elem.coords.Length; j++)
                    newCoords.Add(new point3D(elem.coords[j - 1]));
                nuovo.saveCoords(mode.drawmode, newCoords.ToArray());

                elem.component.addNewObject(nuovo);

                newCoords.Clear();
                for (int j = 1; j <= i; j++)
                    newCoords.Add(new point3D(elem.coords[j - 1]));
                elem.saveCoords(mode.drawmode, newCoords.ToArray());
                return nuovo;
            }
            return null;
        }

        // splitta la polilinea generando un vertice alla progressiva indicata
        public static zenlelixProduct splitByProg(zenlelixProduct elem, zenlelixDrawMode mode, double prog, double PREC)
        {
            // Refuses a chainage within PREC of either end. If an existing vertex lies within PREC
            // of prog, the split happens there. Otherwise a vertex is inserted first:
            // addVertexByProg returns 0 on failure, so i > 1 means success. After recalcQuote the
            // split happens at the inserted vertex, i - 1.
            if ((prog < PREC) || (prog > (elem.getLunghezza(mode.drawmode) - PREC)))
                return null;

            // getVertexByProg reads the cached coords without loading them, so they must already
            // be set when this runs.
            int i = getVertexByProg(elem, prog, true, PREC);
            if (i == 0)
            {
                i = addVertexByProg(elem, mode, prog, true) + 1;
                if (i > 1)
                {
                    elem.recalcQuote();
                    return splitByVertex(elem, mode, i - 1);
                }
                else return null;
            }
            else return splitByVertex(elem, mode, i);
        }

        /// <summary>
        /// Compares against the first CAD vertex with a tolerance of 0.01 on each axis. Returns
        /// false for null or empty coordinates. It also refreshes the elem.coords cache.
        /// </summary>
        public static bool isStartVertex(zenlelixProduct elem, double x, double y)
        {
            double EPS = 0.01;

            elem.coords = elem.loadCoords(zenlelixDrawMode.cad);
            if (object.Equals(elem.coords, null) || (elem.coords.Length == 0)) return false;
            if ((Math.Abs(elem.coords[0].x - x) > EPS) || (Math.Abs(elem.coords[0].y - y) > EPS)) return false;
            return true;
        }

        /// <summary>
        /// Same test as isStartVertex, applied to the last vertex.
        /// </summary>
        public static bool isEndVertex(zenlelixProduct elem, double x, double y)
        {
            double EPS = 0.01;

            elem.coords = elem.loadCoords(zenlelixDrawMode.cad);
            if (object.Equals(elem.coords, null) || (elem.coords.Length == 0)) return false;
            if ((Math.Abs(elem.coords[elem.coords.Length - 1].x - x) > EPS) || (Math.Abs(elem.coords[elem.coords.Length - 1].y - y) > EPS)) return false;
            return true;
        }

        /// <summary>
        /// ang1 is the direction in degrees of the segment arriving at vertex i, and ang2 is the
        /// direction of the segment leaving it. Each stays 0 when its condition fails. pos 0
        /// returns ang1 when it is non-zero, else ang2. pos 1 and 2 return each angle, pos 3
        /// returns the turn ang2 - ang1, and other values return 0. For (0,0),(10,0),(10,10) at
        /// i=2, ang1=0 and ang2=90, so pos 0 and pos 3 both return 90.
        /// </summary>
        public static double getRotZVertex(zenlelixObject elem, int i, int pos)
        {
            double ang1 = 0;
            double ang2 = 0;
            point3D[] pts = elem.loadCoords(zenlelixDrawMode.cad);
            if (i > 1 && pts.Length >= i + 1)
                ang1 = Math.Atan2(pts[i - 1].y - pts[i - 2].y, pts[i - 1].x - pts[i - 2].x) * 180 / Math.PI;
            if (i < pts.Length)
                ang2 = Math.Atan2(pts[i].y - pts[i - 1].y, pts[i].x - pts[i - 1].x) * 180 / Math.PI;
            if (pos == 0)
            {
                if (ang1 != 0) return ang1;
                else if (ang2 != 0) return ang2;
                else return 0;
            }
            else if (pos == 1) return ang1;
            else if (pos == 2) return ang2;
            else if (pos == 3) return ang2 - ang1;
            return 0;
        }

        /// <summary>
        /// Reads through the cache and loads the CAD coordinates only if it is null. An empty array
        /// throws on index 0.
        /// </summary>
        public static point3D getFirstVertex(zenlelixProduct elem)
        {
            if (object.Equals(elem.coords, null)) elem.coords = elem.loadCoords(zenlelixDrawMode.cad);
            if (object.Equals(elem.coords, null)) return null;
            return elem.coords[0];
        }

        public static point3D getLastVertex(zenlelixProduct elem)
        {
            if (object.Equals(elem.coords, null)) elem.coords = elem.loadCoords(zenlelixDrawMode.cad);
            if (object.Equals(elem.coords, null)) return null;
            return elem.coords[elem.coords.Length - 1];
        }
        /// <summary>
        /// Always reloads the CAD coordinates, bypassing the cache. i is 1-based.
        /// </summary>
        public static point3D getVertex(zenlelixProduct elem, int i)
        {
            point3D[] pts = elem.loadCoords(zenlelixDrawMode.cad);
            if (object.Equals(pts, null)) return null;
            return pts[i - 1];
        }
        /// <summary>
        /// Fills the cache when it is null; returns 0 only when no coordinates can be loaded.
        /// </summary>
        public static int getNumVertex(zenlelixProduct elem)
        {
            if (object.Equals(elem.coords, null)) elem.coords = elem.loadCoords(zenlelixDrawMode.cad);
            if (object.Equals(elem.coords, null)) return 0;
            return elem.coords.Length;
        }

        /// <summary>
        /// Inserts the 3D midpoint of every segment, so n vertices become 2n - 1. For example
        /// (0,0,0),(10,0,2) gains (5,0,1). The original vertex objects are reused in the new list,
        /// which is saved under CAD.
        /// </summary>
        public static void expandVertex(zenlelixProduct elem)
        {
            List<point3D> vertici = new List<point3D>();

            elem.coords = elem.loadCoords(zenlelixDrawMode.cad);
            int oldCount = elem.coords.Length;
            for (int i = 1; i <= elem.coords.Length; i++)
            {
                if (i < elem.coords.Length)
                {
                    point3D p1 = elem.coords[i - 1];
                    point3D p2 = elem.coords[i];
                    point3D p3 = new point3D((p1.x + p2.x) / 2, (p1.y + p2.y) / 2, (p1.z + p2.z) / 2);
                    vertici.Add(p1);
                    vertici.Add(p3);
                }
                else vertici.Add(elem.coords[i - 1]);
            }
            elem.saveCoords(zenlelixDrawMode.cad, vertici.ToArray());
        }

        /// <summary>
        /// Rebuilds the line as the start point, a point at chainage Lo, and then points every dl.
        /// count comes from the length rounded to 2 decimals. Math.Round rounds half to even, so
        /// 4.5 gives 4.
        /// </summary>
        public static void makeConstantSegments(zenlelixProduct elem, double Lo, double dl)
        {
            point3D pt1;
            List<point3D> pts = new List<point3D>();

            double Lm = Math.Round(getLunghezza(elem), 2);
            // Example: length 230, Lo 50, dl 50 gives round(180/50 + 1) = round(4.6) = 5. The loop
            // adds chainages 100, 150 and 200. The block after the loop then finds 250 beyond the
            // end and appends the last vertex, giving 6 points in all.
            int count = (int)Math.Round((Lm - Lo) / dl + 1);
            pts.Add(getPointByProg(elem, 0, false));
            pts.Add(getPointByProg(elem, Lo, false));
            double prog = Lo;
            for (int i = 3; i <= count; i++)
            {
                prog += dl;
                if (prog <= Lm)
                {
                    // Each new point is placed dl from the previously placed point, in the
                    // direction of the segment containing prog, with z taken from getZByProg. On
                    // straight runs this matches the point on the line at prog. getTangenteByProg
                    // reads the cache that the earlier getPointByProg calls filled.
                    retta tg = getTangenteByProg(elem, prog, false);
                    if (tg != null)
                    {
                        point3D pRif = pts[pts.Count - 1];
                        double dH = getZByProg(elem, prog, false);
                        pt1 = new point3D(pRif.x + dl * Math.Cos(tg.incl * Math.PI / 180), pRif.y + dl * Math.Sin(tg.incl * Math.PI / 180), dH);
                    }
                    else pt1 = getPointByProg(elem, prog, false);
                }
                else pt1 = getLastVertex(elem);
                pts.Add(pt1);
                if (prog >= Lm) break;
            }
            if (prog < Lm)
            {
                prog += dl;
                if (prog <= Lm)
                {
                    retta tg = getTangenteByProg(elem, prog, false);
                    if (tg != null)
                    {
                        point3D pRif = pts[pts.Count - 1];
                        double dH = getZByProg(elem, prog, false);
                        pt1 = new point3D(pRif.x + dl * Math.Cos(tg.incl * Math.PI / 180), pRif.y + dl * Math.Sin(tg.incl * Math.PI / 180), dH);
                    }
                    else pt1 = getPointByProg(elem, prog, false);
                }
                else pt1 = getLastVertex(elem);
                pts.Add(pt1);
            }
            elem.saveCoords(zenlelixDrawMode.cad, pts.ToArray());
        }

        /// <summary>
        /// Chainage of vertex v. Segment lengths are summed up to v, and the running total is
        /// rounded to 2 decimals after each addition. !b3D is passed as the distance flag of
        /// getDist. For (0,0),(3,4),(6,8) with v=3 the result is 10. v of 1 or less gives 0, and v
        /// past the end gives the full length.
        /// </summary>
        public static double getProg(zenlelixProduct elem, int v, bool b3D)
        {
            double dist = 0;
            if (elem.coords == null) elem.coords = elem.loadCoords(zenlelixDrawMode.cad);

            for (int ind = 1; ind <= elem.coords.Length; ind++)
            {
                if (ind > 1)
                {
                    dist += geometry.getDist(elem.coords[ind - 1], elem.coords[ind - 2], !b3D);
                    dist = Math.Round(dist, 2);
                }
                if (ind == v) break;
            }
            return Math.Round(dist, 2);
        }

        /// <summary>
        /// Base-object overload: it always reloads the CAD coordinates and rounds only the final
        /// sum.
        /// </summary>
        public static double getProg(zenlelixObject elem, int v, bool b3D)
        {
            double dist = 0;
            point3D[] pts = elem.loadCoords(zenlelixDrawMode.cad);
            for (int ind = 1; ind <= pts.Length; ind++)
            {
                if (ind > 1) dist += geometry.getDist(pts[ind - 1], pts[ind - 2], !b3D);
                if (ind == v) break;
            }
            return Math.Round(dist, 2);
        }
        // Non deve successivamente aggiustare la progressiva
        public static int getVertexByProg(zenlelixProduct elem, double prog, bool b3D, double PREC)
        {
            // Returns the first vertex whose chainage is within PREC of prog. For chainages
            // 0,10,20, prog 19.5 and PREC 1, the result is 3; with no match the result is 0.
            double tmp = 0;
            for (int ind = 1; ind <= elem.coords.Length; ind++)
            {
                if (ind > 1) tmp += geometry.getDist(elem.coords[ind - 1], elem.coords[ind - 2], !b3D);
                if (Math.Abs(prog - tmp) <= PREC) return ind;
            }
            return 0;
        }

        /// <summary>
        /// Returns the start vertex of the segment containing prog, which is the first vertex
        /// reaching prog minus one, comparing values rounded to 2 decimals. For chainages 0,10,20
        /// with prog 15 the result is 2. prog 0 gives 0, and prog past the end also gives 0.
        /// </summary>
        public static int getPreviousVertexByProg(zenlelixProduct elem, double prog, bool b3D)
        {
            int v = 0;
            double tmp = 0;
            for (int ind = 1; ind <= elem.coords.Length; ind++)
            {
                if (ind > 1) tmp += geometry.getDist(elem.coords[ind - 1], elem.coords[ind - 2], b3D);
                if (Math.Round(prog, 2) <= Math.Round(tmp, 2)) return ind - 1;
            }
            return v;
        }

        /// <summary>
        /// Passando la progressiva su una polilinea resituisce la tangente
        /// </summary>
        public static retta getTangenteByProg(zenlelixProduct elem, double prog, bool b3D)
        {
            // Scans segments as ranges from tmp to dist and returns a line through the segment
            // that contains prog. A chainage on a shared vertex belongs to the earlier segment.
            // Past the end the result is null. Needs at least two cached vertices.
            double tmp = 0;
            double dist = Math.Round(geometry.getDist(elem.coords[0], elem.coords[1], !b3D), 2);
            for (int ind = 2; ind <= elem.coords.Length; ind++)
            {
                if (prog >= tmp && prog <= Math.Round(dist, 2))
                    return (new retta(elem.coords[ind - 2], elem.coords[ind - 1], !b3D));
                
                else if (ind == elem.coords.Length) break;

                tmp = dist;
                dist += geometry.getDist(elem.coords[ind - 1], elem.coords[ind], !b3D);
            }
            return null;
        }

        /// <summary>
        /// Finds the first vertex whose cumulative chainage reaches prog, then steps back dist
        /// units along the XY direction of the segment ending there. For (0,0),(10,0),(20,0) with
        /// prog 15, vertex 3 reaches 20, so dist = 5 from (10,0) gives (15,0). prog of 0 or less
        /// returns the first vertex object itself. Past the end, the result is the last vertex's x
        /// and y with z set to 0.
        /// </summary>
        public static point3D getPointByProg(zenlelixProduct elem, double prog, bool b3D)
        {
            double tmp = 0;
            if (elem.coords == null) elem.coords = elem.loadCoords(zenlelixDrawMode.cad);
            for (int ind = 1; ind <= elem.coords.Length; ind++)
            {
                if (ind > 1) tmp += Math.Round(geometry.getDist(elem.coords[ind - 1], elem.coords[ind - 2], !b3D), 2);
                if (tmp - prog >= 0)
                {
                    if (ind > 1)
                    {
                        double dist = prog - getProg(elem, ind - 1, !b3D);
                        point3D pt1 = new point3D(0, 0);
                        double twoPD = Math.Atan2(elem.coords[ind - 1].y - elem.coords[ind - 2].y, elem.coords[ind - 1].x - elem.coords[ind - 2].x);
                        pt1.x = elem.coords[ind - 2].x + dist * Math.Cos(twoPD);
                        pt1.y = elem.coords[ind - 2].y + dist * Math.Sin(twoPD);
                        double dz = elem.coords[ind - 1].z - elem.coords[ind - 2].z;
                        pt1.z = elem.coords[ind - 2].z + dz * dist;
                        return pt1;
                    }
                    else return elem.coords[0];
                }
            }
            return new point3D(elem.coords[elem.coords.Length - 1].x, elem.coords[elem.coords.Length - 1].y, 0);
        }

        /// <summary>
        /// Interpolates z linearly between the two ends of the segment containing prog. For
        /// (0,0,0),(10,0,2),(20,0,6) with prog 15, the segment is vertices 2 to 3. The length is
        /// 10, the rise is 4 and dp is 5, so z = 2 + 0.4 × 5 = 4. prog rounding to 0 gives the
        /// first z, and a chainage past the end gives 0.
        /// </summary>
        public static double getZByProg(zenlelixProduct elem, double prog, bool b3D)
        {
            double z = 0;

            // recupera l'intero oggetto
            elem.coords = elem.loadCoords(zenlelixDrawMode.cad);

            if (Math.Round(prog, 2) == 0)
            {
                z = elem.coords[0].z;
                return z;
            }

            // recupera l'elemento di polilinea su cui viene la progressiva indicata
            int v1 = getNumVertex(elem);
            int v2 = getPreviousVertexByProg(elem, prog, b3D);

            int v = 0;
            if (v2 != 0)
            {
                // recupera l'intero oggetto
                elem.coords = elem.loadCoords(zenlelixDrawMode.cad);

                // When the found vertex is the last one, the segment ending at it is used;
                // otherwise the segment starting at it is used.
                if (v2 == v1) { v = v2; v2 = v - 1; }
                else v = v2 + 1;

                double dist = geometry.calcDist(elem.coords[v2 - 1], elem.coords[v - 1]);
                double dh = elem.coords[v - 1].z - elem.coords[v2 - 1].z;

                double progSul = getProg(elem, v2, b3D);
                double dp = prog - progSul;
                if (dp >= 0)
                    z = elem.coords[v2 - 1].z + (dh / dist) * dp;
            }
            return z;
        }
        /// <summary>
        /// Replaces all coordinates of the mode with copies of the two points, giving a single
        /// segment.
        /// </summary>
        public void setLine(zenlelixDrawMode mode, zenlelixObject obj, point3D pt1, point3D pt2)
        {
            coords = new point3D[2];
            coords[0] = new point3D(pt1);
            coords[1] = new point3D(pt2);
            saveCoords(mode, coords);
        }

        /// <summary>
        /// Changing the base point has no effect on this representation.
        /// </summary>
        public override void changePuntoBase(point3D pto)
        {
        }

        /// <summary>
        /// An empty string lets every polyline operation through.
        /// </summary>
        public virtual string checkOperation(zenlelixDrawMode mode, zenlelixPolylineOperation op)
        {
            return "";
        }
        /// <summary>
        /// Returns the number of a vertex lying within 5 units on each axis of (x,y), after the
        /// draw object's reference point is subtracted. Returns an empty string when there is none.
        /// </summary>
        public static string getLabelCoordsExtra(zenlelixProduct elem, zenlelixDrawMode mode, double x, double y)
        {
            zenlelixObject draw = elem.component.getDrawObject(mode.view);
            zenlelixRifInfo rif = elem.getRif(draw);
            int v = getIndexVertex(elem, x - rif.x, y - rif.y, 5.0);
            if (v > 0) return v.ToString();
            else return "";
        }
        /// <summary>
        /// Only x and y go to calcGeometriaPolilinea; z is dropped. A null input gives null.
        /// </summary>
        public static double[] calcGeometry(point3D[] points)
        {
            if (object.Equals(points, null)) return null;

            double[] x = new double[points.Length];
            double[] y = new double[points.Length];
            for (int i = 1; i <= points.Length; i++)
            {
                x[i - 1] = points[i - 1].x;
                y[i - 1] = points[i - 1].y;
            }
            return geometry.calcGeometriaPolilinea(x, y);
        }
        /// <summary>
        /// Names of elements that start ("I.") or end ("E.") within prec of pt, in plan. The start
        /// match wins for closed or zero-length lines. Every element must be a zenlelixProduct with
        /// coordinates.
        /// </summary>
        public static string[] getConvergentElements(zenlelixObject[] elements, point3D pt, double prec, string excludeName)
        {
            List<string> res = new List<string>();
            if (!object.Equals(elements, null))
            {
                for (int i = 1; i <= elements.Length; i++)
                {
                    // The cast fails for elements that are not products. Nome is compared with
                    // excludeName, while the result uses getName(). Loading overwrites each
                    // product's coords cache. For example, product A ending at pt yields "E.A".
                    zenlelixProduct prod = (zenlelixProduct)((object)elements[i - 1]);
                    if (prod.Nome.Equals(excludeName)) continue;
                    prod.coords = prod.loadCoords(zenlelixDrawMode.cad);
                    if (prod.coords[0].Equal2D(pt, prec)) res.Add("I." + prod.getName());
                    else if (prod.coords[prod.coords.Length - 1].Equal2D(pt, prec)) res.Add("E." + prod.getName());
                }
            }
            return res.ToArray();
        }
        /// <summary>
        /// Returns [minX, minY, maxX, maxY]. For (2,5),(7,1) the result is [2,1,7,5]. The ±1e10
        /// starting values come back unchanged for an empty array, and null coordinates throw in
        /// the foreach.
        /// </summary>
        public virtual double [] getBounds(zenlelixDrawMode mode)
        {
            double[] bounds = { 1e10, 1e10, -1e10, -1e10 };
            coords = loadCoords(mode);
            foreach(point3D pt in coords)
            {
                if (pt.x < bounds[0]) bounds[0] = pt.x;
                if (pt.x > bounds[2]) bounds[2] = pt.x;
                if (pt.y < bounds[1]) bounds[1] = pt.y;
                if (pt.y > bounds[3]) bounds[3] = pt.y;
            }
            return bounds;
        }

        /// <summary>
        /// Hook with an empty body here.
        /// </summary>
        public virtual void OnChangeBasePoint(zenlelixDrawMode mode, point3D fromPt, point3D toPt)
        {
        }
        public virtual void OnChangeBasePoint()
        {

        }
    }
}
