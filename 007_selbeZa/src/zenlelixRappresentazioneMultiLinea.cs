/*
 * Treats a product's geometry as an open polyline of point3D vertices stored per draw mode. Each
 * operation loads the vertices with loadCoords, edits or measures the array (move, insert, remove,
 * reverse, densify, resample, split) and writes it back with saveCoords. Distances along the line
 * ("progressiva") are running sums of segment lengths from the first vertex, often rounded to two
 * decimals. Many helpers cache the array in elem.coords, and later helpers reuse that cache
 * without reloading. Drawing builds 2D or 3D shapes from the product's style and tipologia, and
 * the command helpers register menu actions whose titles ExecuteAction dispatches on.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace selbeZa
{
    /// <summary>
    /// Classe per dare la rappresentazione ad un oggetto preso da un products(ad esempio fognature, parcheggi,..)
    /// </summary>
    public class csiRappresentazioneMultiLinea : csiRappresentazione
    {

        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="elem">oggetto da inserire</param>
        public csiRappresentazioneMultiLinea(csiObject elem) : base(elem)
        {
        }

        #region implementazione classi DataRow
        /// <summary>
        /// Sposta le coordinate di dx, dy
        /// </summary>
        public static void moveLocation(csiProduct elem, csiDrawMode mode, double dx, double dy)
        {
            // Reloads the vertices for this draw mode into the shared elem.coords cache, so the
            // shift is applied to the stored geometry and the cache is left holding the moved
            // points.
            elem.coords = elem.loadCoords(mode.drawmode);
            // A product with no stored geometry is left untouched, and no synchronisation call
            // runs.
            if (!object.Equals(elem.coords, null))
            {
                // Every vertex gets the same offset, so the shape translates rigidly. Example:
                // with dx=2 and dy=-1 the vertex (10,5) becomes (12,4). The 1-based loop with i-1
                // indexing is the convention used throughout this class.
                for (int i = 1; i <= elem.coords.Length; i++)
                {
                    elem.coords[i - 1].x += dx;
                    elem.coords[i - 1].y += dy;
                }
                // The save happens before the synchronisation calls below, so they run only once
                // the moved vertices are stored.
                elem.saveCoords(mode.drawmode, elem.coords);

                // A GIS-mode edit is followed by updateObjByGIS. A CAD-mode edit triggers
                // updateObjByCAD only when isGis() reports true. Other draw modes trigger no
                // update.
                if (mode.drawmode == csiDefine.DRAWMODE_GIS)
                {
                    elem.updateObjByGIS();
                }
                else if (mode.drawmode == csiDefine.DRAWMODE_CAD && elem.isGis())
                {
                    elem.updateObjByCAD();
                }
            }
        }

        /// <summary>
        /// imposta le coordinate della posizione
        /// </summary>
        /// <param name="elem">elemento da creare</param>
        /// <param name="mode">modo di disegno</param>
        /// <param name="X">vettore delle coordinate X</param>
        /// <param name="Y">vettore delle coordinate Y</param>
        /// <param name="Z">vettore delle Z oppure null</param>
        /// <param name="bRif">coordinate riferite all'origine della vista</param>
        public static bool setLocation(csiProduct elem, csiDrawMode mode, double[] X, double[] Y, double[] Z, bool bRif)
        {
            point3D[] coords;
            // k is a divisor fixed at 1, so X, Y and the reference offsets pass through unchanged.
            // Dividing rif by the same k keeps input and offset in matching units.
            double k = 1;
            // The reference info comes from the view's draw object. It is used only when bRif asks
            // for view-relative input.
            csiObject o = elem.component.getDrawObject(mode.view);
            csiRifInfo rif = elem.getRif(o);
            // The output length is taken from X alone, so Y must hold at least as many entries or
            // the loop throws IndexOutOfRangeException.
            coords = new point3D[(int)X.Length];
            for (int i = 1; i <= X.Length; i++)
            {
                double x = X[i - 1] / k;
                double y = Y[i - 1] / k;
                // With bRif the inputs are view coordinates, and subtracting rif makes them
                // product-local. Example: X=105 with rif.x=100 gives local x=5.
                if (bRif)
                {
                    // Only Z[0] is read, so every vertex gets the same elevation. When Z is null,
                    // the two-argument point3D constructor is used instead.
                    if (Z != null)
                        coords[i - 1] = new point3D(x - rif.x / k, y - rif.y / k, Z[0]);
                    else
                        coords[i - 1] = new point3D(x - rif.x / k, y - rif.y / k);
                }
                else
                {
                    if (Z != null)
                        coords[i - 1] = new point3D(x, y, Z[0]);
                    else
                        coords[i - 1] = new point3D(x, y);
                }
            }
            // The new array replaces the previous geometry entirely. The same GIS/CAD
            // synchronisation rules as moveLocation follow.
            elem.saveCoords(mode.drawmode, coords);
            if (mode.drawmode == csiDefine.DRAWMODE_GIS)
                elem.updateObjByGIS();
            else if (mode.drawmode == csiDefine.DRAWMODE_CAD && elem.isGis())
                elem.updateObjByCAD();
            // Every path through this method that returns yields true.
            return true;
        }

        /// <summary>
        /// Creazione di un nuovo oggetto grafico
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public static bool newGraphObject(csiProduct elem, csiObject.csiNewObjectRequest req)
        {
            // A request whose query is "Crea da polilinee" builds a command with numeric code 120
            // and does not prepare a csiObj. Any other non-null request takes the else branch.
            if ((req != null) && (req.query.Equals("Crea da polilinee")))
            {
                csiActionCommand ac = new csiActionCommand();

                ac.cmd = 120;
                ac.target = req.view;
                ac.ot_type = elem.csiType();
                ac.component = elem.component;
                ac.ot_type = elem.csiType();
                ac.req = req;

                // The before-hook runs here only if csiObj happens to be set on the command; this
                // branch never assigns it.
                if (ac != null && ac.csiObj != null)
                {
                    ac.csiObj.onBeforeGraphCreate(req);
                }

                // A non-null result from switchCommand makes the method return false. A null
                // result falls through to the final return true.
                object ret = elem.component.switchCommand(req.view, ac);
                if (!object.Equals(ret, null))
                    return false;
            }
            else
            {
                // Default path: a template object of the product's type (index 0) gets a fresh
                // data row and default values, and the command is attached to req.ac so the
                // request carries it.
                csiActionCommand ac = new csiActionCommand();

                // The command starts as CMD_ADD; the style checks below may switch it to
                // CMD_TRACCIA_ADD.
                ac.cmd = csiDefine.CMD_ADD;
                ac.target = req.view;
                ac.csiObj = elem.component.getObject(elem.csiType(), 0);
                ac.csiObj.createDataRow();
                ac.csiObj.setDefault();
                ac.ot_type = elem.csiType();
                ac.component = elem.component;
                ac.req = req;
                req.ac = ac;


                //Compatibilità, in caso di classi derivate del prodotto (valvola derivata da acqua)
                if (ac != null && ac.csiObj != null)
                {
                    // The before-hook runs before the layer change and the dispatch, so anything
                    // it alters on the object is in place when switchCommand runs.
                    ac.csiObj.onBeforeGraphCreate(req);
                }

                // In a CAD view a "Traccia" plan style switches to the trace command only when the
                // view's draw mode is CAD. In a GIS view the style alone decides. In both cases
                // the active layer becomes the product's layer for the view's draw mode.
                if (req.view is IEdsCADView)
                {
                    IEdsCADView cad = req.view as IEdsCADView;

                    csiStile st = elem.component.getStile(elem.Stile);
                    if (st != null)
                    {
                        if (cad.getDrawMode() == csiDefine.DRAWMODE_CAD)
                            if (st.VistaPianta.Equals("Traccia"))
                                ac.cmd = csiDefine.CMD_TRACCIA_ADD;
                    }
                    cad.changeLayer(elem.getLayerName(cad.getCsiDrawMode()));
                }
                else if (req.view is IEdsGISView)
                {
                    IEdsGISView gis = req.view as IEdsGISView;

                    csiStile st = elem.component.getStile(elem.Stile);
                    if (st != null)
                    {
                        if (st.VistaPianta.Equals("Traccia"))
                            ac.cmd = csiDefine.CMD_TRACCIA_ADD;
                    }
                    gis.changeLayer(elem.getLayerName(gis.getCsiDrawMode()));
                }

                // Whatever switchCommand returns, the after-hook runs. The result only decides the
                // return value: false for non-null, true for null.
                object ret = elem.component.switchCommand(req.view, ac);
                if (!object.Equals(ret, null))
                {
                    if (ac != null && ac.csiObj != null)
                    {
                        ac.csiObj.onAfterGraphCreate(req);
                    }
                    return false;
                }


                //Compatibilità, in caso di classi derivate del prodotto (valvola derivata da acqua)
                if (ac != null && ac.csiObj != null)
                {
                    ac.csiObj.onAfterGraphCreate(req);
                }
            }
            return true;
        }

        /// <summary>
        /// Comandi di un nuovo oggetto grafico
        /// </summary>
        /// <param name="commands">elenco dei comandi</param>
        public static void getCommands(csiProduct elem, Dictionary<string, csiActionCommand> commands)
        {
            // Geometry commands are registered only when the "View2D.Disable" setting is false,
            // which is also its default when the setting is missing.
            if (!csiConfig.getValue("View2D.Disable", false))
            {
                // Each command is a fresh csiActionCommand bound to the same component and
                // element, carrying the element's type and ID.
                csiActionCommand ac = new csiActionCommand(elem.component, elem);

                ac.cmd = csiDefine.CMD_SEL_LAYOUT;
                ac.cmd_cad = csiDefine.CMD_EDIT;
                ac.ot_type = elem.csiType();
                ac.objID = elem.ID;
                ac.icon = csiIcon.ICO_PROPERTIES;
                ac.title = "Edita";
                ac.menu_group = "Geometria";
                // The dictionary is keyed by title, so Dictionary.Add throws ArgumentException if
                // any of these titles is already present.
                commands.Add(ac.title, ac);

                ac = new csiActionCommand(elem.component, elem);
                ac.bSend2obj = true;
                // The code comes from the dictionary size at insertion time. With an empty
                // dictionary on entry, the three bSend2obj commands get 2, 3 and 4. ExecuteAction
                // matches these three by title.
                ac.cmd = commands.Count + 1;
                ac.ot_type = elem.csiType();
                ac.objID = elem.ID;
                ac.title = "Infittisci i vertici";
                ac.bRefreshView = false;
                ac.menu_group = "Geometria";
                commands.Add(ac.title, ac);

                ac = new csiActionCommand(elem.component, elem);
                ac.bSend2obj = true;
                ac.cmd = commands.Count + 1;
                ac.ot_type = elem.csiType();
                ac.objID = elem.ID;
                ac.title = "Modifica in tratti costanti";
                ac.bRefreshView = false;
                ac.menu_group = "Geometria";
                commands.Add(ac.title, ac);

                ac = new csiActionCommand(elem.component, elem);
                ac.bSend2obj = true;
                ac.cmd = commands.Count + 1;
                ac.bRefreshView = false;
                ac.ot_type = elem.csiType();
                ac.objID = elem.ID;
                ac.title = "Inverti verso";
                ac.bRefreshView = false;
                ac.menu_group = "Geometria";
                commands.Add(ac.title, ac);

                ac = new csiActionCommand(elem.component, elem);
                ac.cmd = csiDefine.CMD_SEL_LAYOUT;
                ac.cmd_cad = csiDefine.CMD_SPLIT_AT_POINT;
                // "Dividi" keeps cmd = CMD_SEL_LAYOUT with the split-at-point CAD command and
                // stores the counter in action instead of cmd; from an empty dictionary that value
                // is 5.
                ac.action = commands.Count + 1;
                ac.ot_type = elem.csiType();
                ac.objID = elem.ID;
                ac.title = "Dividi";
                ac.icon = csiIcon.ICO_SPLIT_LINE;
                ac.menu_group = "Geometria";
                commands.Add(ac.title, ac);

                ac = new csiActionCommand(elem.component, elem);
                ac.cmd = csiDefine.CMD_MOD_FORM_LAYOUT;
                ac.ot_type = elem.csiType();
                ac.objID = elem.ID;
                ac.icon = csiIcon.ICO_PROPERTIES;
                ac.title = "Modifica forma da coordinate";
                ac.menu_group = "Geometria";
                // The coordinate-editing command carries the unit text "metri" and is marked as
                // not applicable to several objects at once.
                ac.text = "metri";
                ac.bMultipleAction = false;
                commands.Add(ac.title, ac);
            }
        }

        /// <summary>
        /// Esecuzione di un comando aggiuntivo per l'oggetto grafico e le proprieta'
        /// </summary>
        /// <param name="key">nome del comando</param>
        /// <param name="param1">parametro1</param>
        /// <param name="param2">parametro2</param>
        /// <param name="param3">altro</param>
        /// <returns>true se il comando e' riconosciuto dal programma</returns>
        public static bool ExecuteAction(csiProduct elem, string key, object sender, int param1, int param2, string param3)
        {
            // The sender is cast to IEdsCADView without a check. The split point arrives in param3
            // as "x;y".
            if (key.Equals("Dividi"))
            {
                csiObject tmpProd = ((sender as IEdsCADView).getObjectDraw() as csiObject);
                // A profile whose name starts with '_' counts as temporary. Splitting is refused
                // with a message, yet true is returned because the key was recognised.
                if (tmpProd.csiType() == csiDefine.EDS_PROFILO && tmpProd.getName()[0] == '_')
                {
                    csiActionCommand.ShowMessage(elem.component, elem, "Il comando non può essere utilizzato in un profilo temporaneo");
                    return true;
                }

                if (!param3.Equals(""))
                {
                    string[] coords = param3.Split(';');
                    if (coords.Length == 2)
                    {
                        csiDrawMode mode = ((IEdsCADView)sender).getCsiDrawMode();
                        double progr = -1;
                        point2D pt = new point2D(Convert.ToDouble(coords[0]), Convert.ToDouble(coords[1]));
                        // In a profile view the x value is a profile abscissa. invPrfX turns it
                        // into a progressive along the profile, and subtracting the element's
                        // start progressive gives the distance inside this element. Example: 130
                        // on the profile with the element starting at 100 gives 30.
                        if (tmpProd.csiType() == csiDefine.EDS_PROFILO)
                        {
                            csiProfilo p = tmpProd as csiProfilo;
                            progr = p.invPrfX(pt.x);
                            double X0 = p.getProgElem(elem)[1];
                            progr = progr - X0;
                        }
                        else
                        {
                            // In plan the point is projected onto the polyline; the last argument
                            // marks it as local to the product.
                            progr = getProgByPoint(elem, mode, pt.x, pt.y, true);
                        }
                        // Only strictly interior progressives split the line. This excludes both
                        // ends and the -100 sentinel that getProgByPoint returns when it finds
                        // nothing.
                        if (progr > 0 && progr < getLunghezza(elem))
                        {
                            // Tolerance 1: elem keeps the part up to the split and the returned
                            // product holds the rest.
                            csiProduct NewTmpProd = splitByProg(elem, mode, progr, 1);
                            if (NewTmpProd != null)
                            {
                                // updateDivide receives the new piece before any redraw happens.
                                elem.updateDivide(NewTmpProd);
                                if (tmpProd.csiType() != csiDefine.EDS_PROFILO)
                                {
                                    elem.redraw();
                                    NewTmpProd.redraw();
                                }
                                else
                                {
                                    csiProfilo p = tmpProd as csiProfilo;
                                    // On a profile the new piece is inserted right after elem's
                                    // position. This happens only when getPos returns a positive
                                    // index.
                                    int n = p.getPos(elem);
                                    if (n > 0)
                                    {
                                        csiObjectInSelection csiSel = new csiObjectInSelection(NewTmpProd.Nome, NewTmpProd.getLink(), p.getLunghezza(0));
                                        p.insertElement(n + 1, csiSel);
                                        p.redraw();
                                    }
                                }
                            }
                        }
                        return true;
                    }
                    else
                        return true;
                }
                else
                    return true;
            }
            else if (key.Equals("Infittisci i vertici"))
            {
                expandVertex(elem);
                elem.redraw();
                return true;
            }
            else if (key.Equals("Modifica in tratti costanti"))
            {
                // Both lengths default to 50. An empty answer to either prompt cancels without
                // changing the geometry.
                double Lo = 50;
                double dl = 50;

                string str = csiActionCommand.getInputNumber(elem.component, elem, "Lunghezza primo tratto", "", Lo.ToString(), 350);
                if (str == "")
                    return true;
                else
                    Lo = Convert.ToDouble(str);

                // The second prompt pre-fills the first-segment length just entered, not dl's
                // default.
                str = csiActionCommand.getInputNumber(elem.component, elem, "Lunghezza dei tratti successivi", "", Lo.ToString(), 350);
                if (str == "")
                    return true;
                else
                    dl = Convert.ToDouble(str);

                // The geometry is resampled before the redraw so the view shows the new vertices.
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
                // The progressive is requested in metres. addVertexByProg returns 0 when no vertex
                // was inserted, and only a positive result triggers a redraw.
                string val = "0";
                val = csiActionCommand.getInputNumber(elem.component, elem, "Progressiva[m]", "", val, 200);
                if (!val.Equals(""))
                {
                    double progr = ExtConvert.ToDouble(val);
                    int ret = addVertexByProg(elem, (sender as IEdsCADView).getCsiDrawMode(), progr, false);
                    if (ret > 0)
                    {
                        elem.redraw();
                    }
                }
                return true;
            }
            // Unrecognised keys return false, so the caller knows the command was not handled
            // here.
            return false;
        }


        /// <summary>
        /// Ritorna le informazioni sulla geometria per la visualizzazione in pianta
        /// </summary>
        /// <returns></returns>
        public static csiShape2D getShape2D(csiProduct elem, csiDrawMode mode, csiRifInfo rif)
        {
            // Defaults apply when no matching style is found: colour by layer, no arrow, and a
            // plain polyline.
            csiColor tmpColor = csiColor.byLayer;
            double freccia = 0;
            bool doFreccia = false;
            bool doIngombro = false;
            double widthTratto = 0.1;

            csiShape2D ret = new csiShape2D(elem);
            ret.setTooltip(elem.getTooltip(mode));
            ret.setLink(elem.csiType(), elem.ID);

            // The style is looked up by name and object name, and it is applied only when its
            // Elemento equals this product's object name.
            csiStile stl = elem.component.getStile(elem.Stile, elem.objectName());
            csiTipologia tmpTip = null;

            // The tipologia is fetched only when the product names one.
            if (!elem.Tipologia.Equals("") && !elem.Tipologia.Equals(""))
            {
                //2006.11.8 - tipo false perche' altrimenti se un oggetto di questa tipologia e' memorizzato dentro i bersagli assieme ad un altro nella stessa tip. in 3d non lo disegna
                tmpTip = elem.component.getTipologia(elem.Tipologia, false);
            }

            //--2003.12.18----------------------------------------------------------------
            if (!object.Equals(stl, null) && stl.Elemento.Equals(elem.objectName()))
            {
                // CAD mode takes the plan colour and arrow settings. A "Traccia" plan view draws a
                // multiline with a width and sets Ly to 0.2.
                if (mode.drawmode == csiDefine.DRAWMODE_CAD)
                {
                    tmpColor = stl.ColoreLineaPianta;
                    doFreccia = stl.FrecciaPianta;
                    freccia = stl.ScalaFrecciaPianta;

                    if (stl.VistaPianta.Equals("Traccia"))
                    {
                        doIngombro = true;
                        ret.Ly = 200 * 0.001;

                        if (tmpTip != null && tmpTip.Forma3D != null)
                            widthTratto = tmpTip.Forma3D.getLarghezza(uSdM_L.m);
                        // The width passed to setMultiline is the one returned by getGeometryWidth
                        // for the graph type of the current draw mode.
                        widthTratto = elem.getGeometryWidth(csiObject.getGraphType(mode.drawmode));
                    }
                }
                else if (mode.drawmode == 3)
                {
                    // Draw mode 3 uses the schema colour and arrow settings, the same as
                    // DRAWMODE_SCHEMA.
                    tmpColor = stl.ColoreLineaSchema;
                    doFreccia = stl.FrecciaSchema;
                    freccia = stl.ScalaFrecciaSchema;
                }
                else if (mode.drawmode == csiDefine.DRAWMODE_SCHEMA)
                {
                    tmpColor = stl.ColoreLineaSchema;
                    doFreccia = stl.FrecciaSchema;
                    freccia = stl.ScalaFrecciaSchema;
                }
            }
            //--2003.12.18----------------------------------------------------------------
            ret.color = tmpColor;

            //recupera le coordinate
            point3D[] src = elem.loadCoords(mode.drawmode);

            // In draw mode 3 each vertex becomes (horizontal distance from the origin, elevation).
            // x takes sqrt(x²+y²) and y takes z, so (3,4,10) becomes (5,10).
            if (mode.drawmode == 3)
            {
                foreach (point3D pts in src)
                {
                    pts.x = Math.Sqrt(pts.x * pts.x + pts.y * pts.y);
                    pts.y = pts.z;
                }
            }

            //clonales points
            point3D[] coords = new point3D[src.Length];
            // The vertices are copied, so the shift below leaves src untouched; src[0] is still
            // needed for the final translation.
            for (int i = 1; i <= coords.Length; i++)
            {
                coords[i - 1] = new point3D(src[i - 1].x, src[i - 1].y, src[i - 1].z);
            }

            //trasla tutti i vertici con quelli jniziali, cosi' da avere come origine il primo vertice
            foreach (point3D pt in coords.Reverse())
            {
                // The iteration runs in reverse, so coords[0] is shifted last and every other
                // vertex is offset by its original value. Example: (10,20),(13,24) becomes
                // (0,0),(3,4). Iterating forward would zero coords[0] first and leave the rest
                // unshifted.
                pt.x -= coords[0].x;
                pt.y -= coords[0].y;
            }

            // Without a trace style the product is a plain polyline. With one it becomes a
            // multiline of widthTratto.
            if (!doIngombro)
            {
                ret.setPolyline("VUOTO", csiColor.black, coords, false, 0, "");
            }
            else
            {
                ret.setMultiline("Standard", coords, false, widthTratto, "");
            }

            // The local shape is moved back onto the first vertex, plus the reference origin when
            // given. Example: first vertex (10,20) with rif (1000,500) translates by (1010,520).
            if (!object.Equals(rif, null))
            {
                ret.translate(rif.x + src[0].x, rif.y + src[0].y);
            }
            else
            {
                ret.translate(src[0].x, src[0].y);
            }

            // An arrow is added only when the style asks for it with a positive scale. Its
            // position and orientation come from calcGeometry on the local vertices: entries 1 and
            // 2 are the start x/y and entry 3 the azimuth, and freccia scales both axes.
            if (doFreccia && freccia > 0)
            {
                double[] val = calcGeometry(coords);
                double x = val[1];
                double y = val[2];
                double ori = val[3];

                csiShape2D dim = ret.addAuxiliaryBlock(x, y, "VDDIM_DEFAULT", freccia, freccia, ori, elem.getLayerName(mode));
                if (!object.Equals(dim, null))
                    dim.color = tmpColor;
            }

            return ret;
        }

        /// <summary>
        /// Ritorna le informazioni sulla geometria per la visualizzazione in 3d
        /// ritorna null se non vuole rappresentata la geometria in 3d
        /// </summary>
        /// <returns></returns>
        public static csiShape3D getShape3D(csiProduct elem, csiDrawMode mode, csiRifInfo rif)
        {

            csiColor tmpColor = csiColor.byLayer;

            // No 3D shape is produced (null) in four cases: no geometry, fewer than two vertices,
            // no tipologia, or the "(non assegnato)" tipologia.
            elem.coords = elem.loadCoords(mode.drawmode);

            if (object.Equals(elem.coords, null))
                return null;
            if (elem.coords.Length < 2)
                return null;

            csiTipologia tip = elem.getTipologia();
            if (tip == null)
                return null;

            if (tip.Nome.Equals("(non assegnato)"))
                return null;

            //--2003.12.18----------------------------------------------------------------
            csiStile stl = elem.component.getStile(elem.Stile);
            // As in plan, the style counts only when its Elemento matches the object name. The
            // colour is then chosen per draw mode: plan, 3D or schema.
            if (!object.Equals(stl, null) && stl.Elemento.Equals(elem.objectName()))
            {

                if (mode.drawmode == csiDefine.DRAWMODE_CAD)
                {
                    tmpColor = stl.ColoreLineaPianta;
                }
                else if (mode.drawmode == csiDefine.DRAWMODE_3D)
                {
                    tmpColor = stl.Colore3D;
                }
                else if (mode.drawmode == csiDefine.DRAWMODE_SCHEMA)
                {
                    tmpColor = stl.ColoreLineaSchema;
                }

            }
            //--2003.12.18----------------------------------------------------------------


            csiShape3D s = new csiShape3D(elem);
            s.color = tmpColor;
            s.setTooltip(elem.getTooltip(mode));
            s.setLink(elem.csiType(), elem.ID);

            // The section type prefix picks the solid. "Rettangolare" makes a box from the
            // section's length and height in metres. "Circolare" sweeps a pipe of the section
            // radius along the vertices. Any other type returns a shape carrying only colour,
            // tooltip and link.
            if (tip.Forma2D.Tipo.StartsWith("Rettangolare"))
            {
                s.makeBoxXY(tip.Forma2D.getLunghezza(uSdM_L.m), tip.Forma2D.getAltezza(uSdM_L.m), 0);
            }
            else if (tip.Forma2D.Tipo.StartsWith("Circolare"))
            {
                elem.coords = elem.loadCoords(mode.drawmode);
                if (!object.Equals(elem.coords, null))
                {
                    s.makePipeXY(elem.coords, tip.Forma2D.getRaggio(uSdM_L.m), elem.getLayerName(mode));
                }
            }
            return s;
        }

        /// <summary>
        /// Disegna sulla vista bersaglio
        /// </summary>
        /// <param name="mode">vista di disegno</param>
        /// <param name="bRif">coordinate riferite all'origine della vista</param>
        public static void draw(csiProduct elem, csiDrawMode mode, bool bRif)
        {
            // Without geometry nothing is drawn and the active layer is not touched.
            point3D[] src = elem.loadCoords(mode.drawmode);

            if (object.Equals(src, null))
                return;

            csiObject o = elem.component.getDrawObject(mode.view);
            string oldLayer, layerName;

            layerName = elem.getLayerName(mode);
            // The layer is created if needed and made current. The previous layer is kept so it
            // can be restored after drawing in either mode.
            mode.view.addLayer(layerName, csiColor.foreground, 0, true);
            oldLayer = mode.view.changeLayer(layerName);

            // CAD mode delegates to getShape2D, passing the reference origin only when bRif is
            // set. GIS mode draws a polyline with the style's map colour and width, or grey and 1
            // without a style.
            if (mode.drawmode == csiDefine.DRAWMODE_CAD)
            {
                csiRifInfo rif = null;

                if (bRif)
                {
                    rif = elem.getRif(o);
                }

                //2015.07.01 spostato getShape2D su csiProduct per riutilizzo altre classi
                csiShape2D sd = elem.getShape2D(mode, rif);
                if (!object.Equals(sd, null))
                {
                    sd.draw(mode.cadView());
                }
            }
            else if (mode.drawmode == csiDefine.DRAWMODE_GIS)
            {
                csiColor clr = csiColor.grey;
                double width = 1;
                csiStile stl = elem.component.getStile(elem.Stile);
                if (!object.Equals(stl, null))
                {
                    clr = stl.ColoreMappa;
                    width = stl.DimMappa;
                }

                mode.view.setTooltip(elem.getTooltip(mode));
                mode.view.setLink(elem.getLink());
                // Convert.ToInt16 rounds the width to the nearest integer (halves to even) and
                // throws OverflowException outside the short range.
                mode.gisView().addPolyline(clr, Convert.ToInt16(width), point2D.getList2D(src, 1, 1));

            }
            //al termine ripristina tutto com'era in precedenza

            mode.view.changeLayer(oldLayer);
        }

        /// <summary>
        /// Muove le coordinate del vertice
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="index">indice del vertice 1,2,3..</param>
        /// <param name="dx"></param>
        /// <param name="dy"></param>
        public static void moveVertex(csiProduct elem, csiDrawMode mode, int index, double dx, double dy)
        {
            // index is 1-based; 0 or a value past the last vertex throws IndexOutOfRangeException.
            // Unlike moveLocation, no GIS/CAD synchronisation follows the save.
            point3D[] src = elem.loadCoords(mode.drawmode);

            if (object.Equals(src, null))
                return;

            src[index - 1].x += dx;
            src[index - 1].y += dy;

            elem.saveCoords(mode.drawmode, src);
        }

        /// <summary>
        /// Rimuove un vertice
        /// </summary>
        /// <param name="index">indice del vertice 1,2,3..</param>
        public static void removeVertex(csiProduct elem, int index)
        {
            point3D[] coords;

            // This method always works on the CAD vertices, whatever view triggered it.
            coords = elem.loadCoords(csiDefine.DRAWMODE_CAD);

            if (object.Equals(coords, null))
                return;

            coords = Polygon.removeVertex(coords, index);
            // After the removal the array goes through Polygon.trasform2Standard before being
            // saved.
            coords = Polygon.trasform2Standard(coords);

            elem.saveCoords(csiDefine.DRAWMODE_CAD, coords);
        }

        /// <summary>
        /// Instance variant working on the inherited coords cache. The incoming x,y are in the same
        /// frame as the reference origin, and subtracting rif turns them into local coordinates
        /// before insertion.
        /// </summary>
        public virtual void insertVertex(csiDrawMode mode, int index, double x, double y)
        {
            coords = loadCoords(mode);

            if (object.Equals(coords, null))
                return;

            csiRifInfo rif = elem.getRif();
            coords = Polygon.insertVertex(coords, index, x - rif.x, y - rif.y);
            coords = Polygon.trasform2Standard(coords);

            saveCoords(mode, coords);
        }

        public virtual void insertVertexRelative(csiDrawMode mode, int index, double dx, double dy)
        {
            coords = loadCoords(mode);

            if (object.Equals(coords, null))
                return;

            // Indices outside 1..Length are ignored. The new point is offset from the existing
            // vertex at index. Example: vertex 2 at (10,0) with dx=1, dy=0 inserts (11,0).
            if (index < 1 || index > coords.Length)
                return;

            double x = coords[index - 1].x + dx;
            double y = coords[index - 1].y + dy;

            coords = Polygon.insertVertex(coords, index, x, y);

            saveCoords(mode, coords);
        }

        public static void invertVertex(csiProduct elem)
        {
            elem.coords = elem.loadCoords(csiDefine.DRAWMODE_CAD);
            // Reversing the CAD order swaps start and end, so every progressive p becomes length −
            // p.
            Array.Reverse(elem.coords);
            elem.saveCoords(csiDefine.DRAWMODE_CAD, elem.coords);
        }

        /// <summary>
        /// Rotates the vertex order so that vertex index comes first. Example: four vertices with
        /// index 3 give v3,v4,v1,v2; index 1 keeps the order. Each point is copied rather than
        /// moved.
        /// </summary>
        public static void setFirstPointVertex(csiProduct elem, csiDrawMode mode, int index)
        {
            point3D[] coords = elem.loadCoords(mode.drawmode);

            if (object.Equals(coords, null))
                return;

            List<point3D> new_coords = new List<point3D>();

            for (int i = index; i <= coords.Length; i++)
            {
                new_coords.Add(new point3D(coords[i - 1]));
            }

            for (int i = 1; i < index; i++)
            {
                new_coords.Add(new point3D(coords[i - 1]));
            }

            elem.saveCoords(mode.drawmode, new_coords.ToArray());
        }

        /// <summary>
        /// Ritorna la lunghezza del prodotto
        /// </summary>
        /// <returns></returns>
        public static double getLunghezza(csiProduct elem)
        {
            // The plan length, measured on the CAD vertices without elevation.
            return getLunghezza(elem, false);
        }

        public static double getLunghezza(csiProduct elem, bool b3D)
        {
            double sum = 0;
            point3D[] pts = elem.loadCoords(csiDefine.DRAWMODE_CAD);

            if (object.Equals(pts, null))
                return sum;

            // Sums the segment lengths. Example: (0,0,0)→(3,4,12) is 5 in plan and 13 with b3D. No
            // geometry or a single vertex gives 0.
            for (int i = 1; i < pts.Length; i++)
            {
                if (b3D)
                {
                    sum += Math.Sqrt(Math.Pow((pts[i].y - pts[i - 1].y), 2.0) + Math.Pow((pts[i].x - pts[i - 1].x), 2.0) + Math.Pow((pts[i].z - pts[i - 1].z), 2.0));
                }
                else
                {
                    sum += Math.Sqrt(Math.Pow((pts[i].y - pts[i - 1].y), 2.0) + Math.Pow((pts[i].x - pts[i - 1].x), 2.0));
                }
            }
            return sum;
        }

        /// <summary>
        /// Ritorna l'indice del vertice che si trova alle coordinate date, 0 se non trovato
        /// </summary>
        /// <returns></returns>
        public static int getIndexVertex(csiProduct elem, double x, double y, double eps)
        {
            csiRifInfo rif = elem.getRif();
            point3D[] coords = elem.loadCoords(csiDefine.DRAWMODE_CAD);

            if (object.Equals(coords, null) || coords.Length == 0)
                return 0;

            // Each local vertex is shifted by the product's reference origin before comparing, so
            // x,y are expected in that absolute frame.
            for (int i = 1; i <= coords.Length; i++)
            {
                double x1 = rif.x + coords[i - 1].x;
                double y1 = rif.y + coords[i - 1].y;

                double difx = Math.Abs(x1 - x);
                double dify = Math.Abs(y1 - y);

                // The tolerance is applied per axis, so the match area is a square of side 2·eps.
                // The first matching vertex wins, and 0 means none, since indices are 1-based.
                if (difx <= eps && dify <= eps)
                {
                    return i;
                }
            }

            return 0;
        }

        /// <summary>
        /// Ritorna il vertice piu' prossimo dalle coordinate assolute
        /// </summary>
        /// <param name="xlocal">coordinata x locale</param>
        /// <param name="ylocal">coordinata y locale</param>
        /// <returns></returns>
        public static int getNearestVertex(csiProduct elem, double xlocal, double ylocal)
        {
            // The point is compared directly with the local CAD vertices, in plan only.
            point3D[] pts = elem.loadCoords(csiDefine.DRAWMODE_CAD);

            point3D p1 = new point3D(xlocal, ylocal, 0);
            point3D p2 = new point3D(pts[0].x, pts[0].y, 0);

            int ret = 1;
            double dist = geometry.getDist(p1, p2);

            for (int i = 2; i <= pts.Length; i++)
            {
                p2 = new point3D(pts[i - 1].x, pts[i - 1].y, 0);
                double tmp = geometry.getDist(p1, p2);
                // The strict comparison keeps the lower index on ties. With at least one vertex
                // the result is never 0.
                if (tmp < dist)
                {
                    dist = tmp;
                    ret = i;
                }
            }

            return ret;
        }


        public static int getNearestVertex(csiProduct elem, csiDrawMode mode, double x, double y, bool bLocal)
        {
            // mode and bLocal are not used; the point is always treated as local.
            return getNearestVertex(elem, x, y);
        }

        /// <summary>
        /// Inserisce un vertice dalla progressiva
        /// </summary>
        /// <param name="prog">progressiva</param>
        /// <returns>l'indice inserito altrimenti 0</returns>
        public static int addVertexByProg(csiProduct elem, csiDrawMode mode, double prog, bool b3D)
        {
            List<point3D> ret = new List<point3D>();
            int index = 0;

            bool added = false;
            double cp = 0;
            // An already cached elem.coords is used as is; vertices for mode are loaded only when
            // the cache is null.
            if (elem.coords == null)
                elem.coords = elem.loadCoords(mode.drawmode);

            point3D p0 = elem.coords[0];
            ret.Add(p0);
            for (int i = 2; i <= elem.coords.Length; i++)
            {
                point3D p1 = elem.coords[i - 1];
                double dist = geometry.getDist(p0, p1, !b3D);
                // Walks the segments accumulating cp. The first segment whose end lies beyond prog
                // receives a new point at distance prog−cp along its direction. Example:
                // (0,0),(10,0),(10,10) with prog 15 inserts (10,5) as vertex 3.
                if (!added && (cp + dist > prog))
                {
                    double sp = prog - cp;
                    double angle = geometry.calcAngle(p0.x, p0.y, p1.x, p1.y);
                    point3D cpt = new point3D(p0.x + (sp * Math.Cos(angle)), p0.y + (sp * Math.Sin(angle)));
                    ret.Add(cpt);
                    added = true;
                    index = i;
                }
                cp += dist;
                ret.Add(p1);
                p0 = p1;
            }

            // The geometry is saved only when exactly one point was added. A prog at or beyond the
            // total length adds none, and the method returns 0 without saving.
            if (ret.Count == elem.coords.Length + 1)
            {
                elem.saveCoords(mode.drawmode, ret.ToArray());
                return index;
            }
            else
                return 0;
        }

        /// <summary>
        /// Ritorna la progressiva data le coordinate del punto
        /// </summary>
        /// <param name="x">Coordinata X</param>
        /// <param name="y">Coordinata Y</param>
        /// <param name="bLocal">Se true, le coordinate sono locali del prodotto</param>
        /// <returns></returns>
        public static double getProgByPoint(csiProduct elem, csiDrawMode mode, double x, double y, bool bLocal)
        {
            // −100 is the "not found" value, returned for a null product and whenever no
            // projection succeeds.
            double ret = -100;

            if (elem == null)
                return -100;

            elem.coords = elem.loadCoords(mode.drawmode);

            // The nearest vertex decides which adjacent segment the point is projected onto.
            int index = getNearestVertex(elem, mode, x, y, bLocal);
            if (index == 0)
                return ret;

            double hipo = geometry.getDist(x, y, elem.coords[index - 1].x, elem.coords[index - 1].y);
            // For the first vertex the point is projected onto the first segment, and the distance
            // from vertex 1 to the foot is added. Example: segment (0,0)→(10,0) with point (3,2)
            // projects to (3,0), giving 3.
            if (index == 1)
            {
                retta r1 = new retta(elem.coords[index - 1].x, elem.coords[index - 1].y, elem.coords[index].x, elem.coords[index].y, true);

                retta r = new retta(false);
                r.rettaPerp(x, y, r1);
                point3D pprj = r.interseca2(r1);
                // When the projection returns no point, ret keeps the −100 sentinel.
                if (!object.Equals(pprj, null))
                {
                    hipo = geometry.getDist(pprj.x, pprj.y, elem.coords[index - 1].x, elem.coords[index - 1].y);
                    ret = getProg(elem, index, false) + hipo;
                }

            }
            else if (index == elem.coords.Length)
            {
                // For the last vertex the last segment is used, and the distance is subtracted
                // from that vertex's progressive. Example: total 20 with the foot 2 before the end
                // gives 18.
                retta r1 = new retta(elem.coords[index - 2].x, elem.coords[index - 2].y, elem.coords[index - 1].x, elem.coords[index - 1].y, true);

                retta r = new retta(false);
                r.rettaPerp(x, y, r1);
                point3D pprj = r.interseca2(r1);
                if (!object.Equals(pprj, null))
                {
                    hipo = geometry.getDist(pprj.x, pprj.y, elem.coords[index - 1].x, elem.coords[index - 1].y);
                    ret = getProg(elem, index, false) - hipo;
                }
            }
            else
            {
                // For an inner vertex, r1 runs toward the previous vertex and r2 toward the next
                // one. The line closer to the point decides whether the foot distance is added
                // (next segment) or subtracted (previous segment).
                retta r1 = new retta(elem.coords[index - 1].x, elem.coords[index - 1].y, elem.coords[index - 2].x, elem.coords[index - 2].y, true);

                retta r2 = new retta(elem.coords[index - 1].x, elem.coords[index - 1].y, elem.coords[index].x, elem.coords[index].y, true);

                double d1 = r1.getDistPunto(x, y);
                double d2 = r2.getDistPunto(x, y);

                if (Math.Abs(d2) < Math.Abs(d1))
                {
                    // Punto di intersezione tra i due segmenti
                    retta r = new retta(false);
                    r.rettaPerp(x, y, r2);
                    point3D pprj = r.interseca2(r2);
                    if (!object.Equals(pprj, null))
                    {
                        hipo = geometry.getDist(pprj.x, pprj.y, elem.coords[index - 1].x, elem.coords[index - 1].y);
                        ret = getProg(elem, index, false) + hipo;
                    }
                }
                else
                {
                    retta r = new retta(false);
                    r.rettaPerp(x, y, r1);
                    point3D pprj = r.interseca2(r1);
                    if (!object.Equals(pprj, null))
                    {
                        hipo = geometry.getDist(pprj.x, pprj.y, elem.coords[index - 1].x, elem.coords[index - 1].y);
                        ret = getProg(elem, index, false) - hipo;
                    }
                }
            }

            return ret;
        }
        /// <summary>
        /// Divide l'oggetto creando due nuovi separati
        /// </summary>
        /// <param name="i">posizione da spezzare</param>
        /// <returns></returns>
        public static csiProduct splitByVertex(csiProduct elem, csiDrawMode mode, int i)
        {
            // The clone is reset with setDefault and then takes elem's attributes through copyFrom
            // before receiving its own vertices.
            csiProduct b = (csiProduct)elem.clone();
            if (!object.Equals(b, null))
            {
                b.setDefault();
                b.copyFrom(elem);
                elem.coords = elem.loadCoords(mode.drawmode);

                List<point3D> vn = new List<point3D>();
                // The new product gets vertices i..n and elem keeps 1..i, so vertex i appears in
                // both. Example: five vertices split at 3 give b = v3,v4,v5 and elem = v1,v2,v3.
                for (int n = i; n <= elem.coords.Length; n++)
                {
                    vn.Add(new point3D(elem.coords[n - 1]));
                }
                b.saveCoords(mode.drawmode, vn.ToArray());
                // The new product is registered with the component before elem is truncated.
                elem.component.addNewObject(b);

                vn.Clear();
                for (int n = 1; n <= i; n++)
                {
                    vn.Add(new point3D(elem.coords[n - 1]));
                }
                elem.saveCoords(mode.drawmode, vn.ToArray());

                return b;
            }
            return null;
        }

        public static csiProduct splitByProg(csiProduct elem, csiDrawMode mode, double prog, double PREC)
        {
            // Progressives within PREC of either end are rejected, so no zero-length piece is
            // produced.
            if (prog < PREC || prog > elem.getLunghezza(mode.drawmode) - PREC)
                return null;

            // An existing vertex within PREC of prog is used as the split point directly. This
            // search reads the cached elem.coords.
            int i = getVertexByProg(elem, prog, true, PREC);
            if (i == 0)
            {
                //Spezza in posizione dove non ce il vertice
                i = addVertexByProg(elem, mode, prog, true) + 1;
                if (i > 1)
                {
                    // recalcQuote runs after the vertex is added and before the split.
                    elem.recalcQuote();
                    return splitByVertex(elem, mode, i - 1);
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return splitByVertex(elem, mode, i);
            }
        }

        /// <summary>
        /// Ritorna true se il punto dato in coordinate assolute è un vertice iniziale
        /// </summary>
        /// <param name="x">Coordinata X</param>
        /// <param name="y">Coordinata Y</param>
        /// <returns></returns>
        public static bool isStartVertex(csiProduct elem, double x, double y)
        {
            // Tolerance 0.01, applied per axis against the first CAD vertex; as the comment
            // states, a centimetre.
            double PREC = 1 / (double)100;      //La traccia è accurata al centimetro

            elem.coords = elem.loadCoords(csiDefine.DRAWMODE_CAD);
            if (object.Equals(elem.coords, null) || elem.coords.Length == 0) return false;

            if (Math.Abs(elem.coords[0].x - x) > PREC || Math.Abs(elem.coords[0].y - y) > PREC) return false;



            return true;
        }

        /// <summary>
        /// Ritorna true se il punto dato in coordinate assolute è un vertice finale
        /// </summary>
        /// <param name="x">Coordinata X</param>
        /// <param name="y">Coordinata Y</param>
        /// <returns></returns>
        public static bool isEndVertex(csiProduct elem, double x, double y)
        {
            // The same per-axis 0.01 tolerance, checked against the last CAD vertex.
            double PREC = 1 / (double)100;      //La traccia è accurata al centimetro

            elem.coords = elem.loadCoords(csiDefine.DRAWMODE_CAD);
            if (object.Equals(elem.coords, null) || elem.coords.Length == 0) return false;

            if (Math.Abs(elem.coords[elem.coords.Length - 1].x - x) > PREC || Math.Abs(elem.coords[elem.coords.Length - 1].y - y) > PREC)
                return false;

            return true;
        }

        /// <summary>
        /// ritorna un angolo centrale
        /// </summary>
        /// <param name="i">indice del vertice per ottenere langolo</param>
        /// <param name="pos">si per pos=0 (tiene conto di)
        /// pos < 0 >> angolo sx
        /// pos > 0 >> angolo dx
        /// </param>
        public static double getRotZVertex(csiObject elem, int i, int pos)
        {
            double a = 0, b = 0;
            point3D[] tmp = elem.loadCoords(csiDefine.DRAWMODE_CAD);

            // a is the direction in degrees of the incoming segment (i−1→i). It is computed only
            // when a following vertex also exists, so at the last vertex a stays 0.
            if (i > 1 && tmp.Length >= (i + 1))
                a = Math.Atan2(tmp[i - 1].y - tmp[i - 2].y, tmp[i - 1].x - tmp[i - 2].x) * (180.0 / Math.PI);

            // b is the direction of the outgoing segment (i→i+1) and stays 0 at the last vertex.
            if (i < tmp.Length)
                b = Math.Atan2(tmp[i].y - tmp[i - 1].y, tmp[i].x - tmp[i - 1].x) * (180.0 / Math.PI);

            // pos 0 returns a unless it is 0, then b. pos 1 gives a, pos 2 gives b, pos 3 gives
            // b−a, and any other value gives 0. Example: (0,0),(10,0),(10,10) at i=2 has a=0 and
            // b=90, so pos 0 returns 90.
            if (pos == 0)
            {
                if (a != 0)
                    return (a);
                else if (b != 0)
                    return b;
                else
                    return 0;
            }
            else if (pos == 1)
            {
                return (a);
            }
            else if (pos == 2)
            {
                return (b);
            }
            else if (pos == 3)
            {
                // The turn at the vertex: a left turn from 0° to 90° gives +90.
                return (b - a);
            }
            else
                return 0;
        }

        /// <summary>
        /// Ritorna il primo vertice letto dalle informazioni Dataitem
        /// </summary>
        /// <returns></returns>
        public static point3D getFirstVertex(csiProduct elem)
        {
            // The CAD vertices are loaded only when the cache is empty. The returned point is the
            // cached object itself, so changing it changes elem.coords.
            if (object.Equals(elem.coords, null))
            {
                elem.coords = elem.loadCoords(csiDefine.DRAWMODE_CAD);
            }

            if (object.Equals(elem.coords, null))
                return null;

            return elem.coords[0];
        }

        /// <summary>
        /// Ritorna l'ultimo vertice letto dalle informazioni Dataitem
        /// </summary>
        /// <returns></returns>
        public static point3D getLastVertex(csiProduct elem)
        {
            if (object.Equals(elem.coords, null))
            {
                elem.coords = elem.loadCoords(csiDefine.DRAWMODE_CAD);
            }

            if (object.Equals(elem.coords, null))
                return null;

            return elem.coords[elem.coords.Length - 1];
        }

        public static point3D getVertex(csiProduct elem, int i)
        {
            point3D[] pts = elem.loadCoords(csiDefine.DRAWMODE_CAD);

            if (object.Equals(pts, null))
                return null;

            // Reloads on every call. i is 1-based, and out-of-range values throw
            // IndexOutOfRangeException.
            return pts[i - 1];
        }

        /// <summary>
        /// Ritorna il numero dei vertici della geometria
        /// </summary>
        /// <returns></returns>
        public static int getNumVertex(csiProduct elem)
        {
            // Uses the cache when present, loading CAD vertices otherwise; no geometry counts as
            // 0.
            if (object.Equals(elem.coords, null))
            {
                elem.coords = elem.loadCoords(csiDefine.DRAWMODE_CAD);
            }

            if (object.Equals(elem.coords, null))
                return 0;

            return elem.coords.Length;
        }

        /// <summary>
        /// Infittisce i vertici 
        /// </summary>
        public static void expandVertex(csiProduct elem)
        {
            List<point3D> lst = new List<point3D>();
            elem.coords = elem.loadCoords(csiDefine.DRAWMODE_CAD);

            // A midpoint, including elevation, is inserted between each consecutive pair, so n
            // vertices become 2n−1. Example: (0,0),(10,0) becomes (0,0),(5,0),(10,0).
            for (int i = 1; i <= elem.coords.Length; i++)
            {
                if (i < elem.coords.Length)
                {
                    point3D p0 = elem.coords[i - 1];
                    point3D p1 = elem.coords[i];
                    point3D p2 = new point3D((p0.x + p1.x) / 2, (p0.y + p1.y) / 2, (p0.z + p1.z) / 2);

                    lst.Add(p0);
                    lst.Add(p2);
                }
                else
                {
                    lst.Add(elem.coords[i - 1]);
                }
            }
            elem.saveCoords(csiDefine.DRAWMODE_CAD, lst.ToArray());
        }

        /// <summary>
        /// Rende il profilo a tratti costanti
        /// </summary>
        public static void makeConstantSegments(csiProduct elem, double Lo, double dl)
        {

            //                    a=tga
            // tga=(y2-y1)/(x2-x1) b=y1-ax1=y1-(y2-y1)/(x2-x1) x1=x1
            // x_p=x1+sp*cos(a)    p = incontro fra A=(x1(,y1) e la retta a      sp = distanza percorsa
            // y_p=y1+sp*sin(a)

            point3D pt;
            List<point3D> ret = new List<point3D>();

            // The total length is rounded to the centimetre. The planned vertex count is
            // round((L−Lo)/dl + 1). Example: L=200, Lo=50, dl=50 gives 4.
            double que_max = Math.Round(getLunghezza(elem), 2);

            int vertici = (int)Math.Round((que_max - Lo) / dl + 1);

            // The first two points lie on the original line, at progressive 0 and at Lo.
            ret.Add(getPointByProg(elem, 0, false));

            ret.Add(getPointByProg(elem, Lo, false));

            double St = Lo;
            // Continues from the third vertex, advancing St by dl. With the example, points are
            // added at 100 and 150.
            for (int i = 3; i <= vertici; i++)
            {
                St = St + dl;
                if (St <= que_max)
                {
                    // Each later point is stepped dl from the previous new point along the
                    // direction of the original segment containing St. Chords between new points
                    // are therefore exactly dl. r.incl is read as degrees, and the elevation comes
                    // from getZByProg.
                    retta r = getTangenteByProg(elem, St, false);
                    if (r != null)
                    {
                        point3D ptprec = ret[ret.Count - 1];
                        double qa = getZByProg(elem, St, false);
                        pt = new point3D(ptprec.x + dl * Math.Cos(r.incl * Math.PI / 180), ptprec.y + dl * Math.Sin(r.incl * Math.PI / 180), qa);
                    }
                    else
                    {
                        pt = getPointByProg(elem, St, false);
                    }
                }
                else
                {
                    // Once St passes the end, the original last vertex closes the line and the
                    // loop stops.
                    pt = getLastVertex(elem);
                }
                ret.Add(pt);
                if (St >= que_max)

                    break;
            }

            // The rounded count can stop short of the end, so one more point is added. In the
            // example St=150 < 200 adds the point at 200, for five vertices in all.
            if (St < que_max)
            {
                St = St + dl;
                if (St <= que_max)
                {
                    retta r = getTangenteByProg(elem, St, false);
                    if (r != null)
                    {
                        point3D ptprec = ret[ret.Count - 1];
                        double qa = getZByProg(elem, St, false);
                        pt = new point3D(ptprec.x + dl * Math.Cos(r.incl * Math.PI / 180), ptprec.y + dl * Math.Sin(r.incl * Math.PI / 180), qa);
                    }
                    else
                    {
                        pt = getPointByProg(elem, St, false);
                    }
                }
                else
                {
                    pt = getLastVertex(elem);
                }

                ret.Add(pt);
            }

            elem.saveCoords(csiDefine.DRAWMODE_CAD, ret.ToArray());
        }
        /// <summary>
        /// Calcola la progressiva di un vertice localmente nel prodotto
        /// </summary>
        /// <param name="v">vertice</param>
        public static double getProg(csiProduct elem, int v, bool b3D = false)
        {
            // Cumulative distance from vertex 1 to vertex v (1-based), rounded to two decimals
            // after every segment. v=1 gives 0, and a v past the end gives the full length.
            // Example: (0,0),(3,4),(3,10) with v=3 gives 5+6=11.
            double ret = 0;

            // Reuses elem.coords when cached and loads CAD vertices only if it is null.
            if (elem.coords == null)
                elem.coords = elem.loadCoords(csiDefine.DRAWMODE_CAD);

            for (int i = 1; i <= elem.coords.Length; i++)
            {
                if (i > 1)
                {
                    ret += geometry.getDist(elem.coords[i - 1], elem.coords[i - 2], !b3D);
                    ret = Math.Round(ret, 2);
                }

                if (i == v)
                    break;

            }

            return Math.Round(ret, 2);
        }

        /// <summary>
        /// The csiObject overload reloads the vertices on each call and rounds only the final sum.
        /// </summary>
        public static double getProg(csiObject elem, int v, bool b3D = false)
        {
            double ret = 0;

            point3D[] pts = elem.loadCoords(csiDefine.DRAWMODE_CAD);
            for (int i = 1; i <= pts.Length; i++)
            {
                if (i > 1)
                {
                    ret += geometry.getDist(pts[i - 1], pts[i - 2], !b3D);
                }

                if (i == v)
                    break;

            }

            return Math.Round(ret, 2);
        }

        public static int getVertexByProg(csiProduct elem, double prog, bool b3D, double PREC)
        {
            double dist = 0;

            // Reads the cached elem.coords without loading. Returns the first vertex whose
            // cumulative distance is within PREC of prog, or 0. Example: vertices at 0, 5 and 11
            // with prog 5.4 and PREC 1 give 2.
            for (int i = 1; i <= elem.coords.Length; i++)
            {
                if (i > 1)
                {
                    dist += geometry.getDist(elem.coords[i - 1], elem.coords[i - 2], !b3D);
                }

                if (Math.Abs(prog - dist) <= PREC)
                    return i;

            }

            return 0;
        }

        /// <summary>
        /// Calcola l'indice del primo vertice a seguire
        /// partendo dalla progressiva specificata
        /// </summary>
        /// <param name="prog">Progressiva</param>
        /// <returns></returns>
        public static int getPreviousVertexByProg(csiProduct elem, double prog, bool b3D)
        {
            double d = 0;
            for (int i = 1; i <= elem.coords.Length; i++)
            {
                if (i > 1)
                {
                    d += geometry.getDist(elem.coords[i - 1], elem.coords[i - 2], b3D);
                }

                // Both values are compared at centimetre precision. Returns the vertex starting
                // the segment that contains prog. Example: cumulative 0, 5, 11 gives 1 for prog 3
                // or 5 and 2 for prog 7. Prog 0 gives 0, and prog beyond the end gives 0.
                if (Math.Round(prog, 2) <= Math.Round(d, 2))
                    return i - 1;
            }
            return 0;
        }

        public static retta getTangenteByProg(csiProduct elem, double prog, bool b3D = false)
        {
            double d0 = 0;
            // Needs at least two cached vertices. d0..d1 is the progressive range of the current
            // segment.
            double d1 = Math.Round(geometry.getDist(elem.coords[0], elem.coords[1], !b3D), 2);

            for (int i = 2; i <= elem.coords.Length; i++)
            {

                // Bounds are inclusive, so a progressive that lands exactly on a vertex takes the
                // earlier segment. Outside the whole range the result is null.
                if (prog >= d0 && prog <= Math.Round(d1, 2))
                {
                    return new retta(elem.coords[i - 2], elem.coords[i - 1], !b3D);
                }

                if (i == elem.coords.Length)
                    break;


                d0 = d1;
                d1 += geometry.getDist(elem.coords[i - 1], elem.coords[i], !b3D);
            }

            return null;
        }

        public static point3D getPointByProg(csiProduct elem, double prog, bool b3D = false)
        {
            double dist = 0;
            if (elem.coords == null)
                elem.coords = elem.loadCoords(csiDefine.DRAWMODE_CAD);

            for (int i = 1; i <= elem.coords.Length; i++)
            {
                if (i > 1)
                {
                    // Segment lengths are rounded to centimetres before summing, the same rounding
                    // getProg applies.
                    dist += Math.Round(geometry.getDist(elem.coords[i - 1], elem.coords[i - 2], !b3D), 2);
                }

                // Stops at the first vertex reached at or past prog and interpolates from the
                // previous vertex along the segment's direction. Prog at or below 0 returns the
                // first vertex object itself.
                if (dist - prog >= 0)
                {
                    if (i > 1)
                    {
                        double distpt = prog - getProg(elem, i - 1, !b3D);
                        point3D p = new point3D(0, 0);
                        double angolo = Math.Atan2(elem.coords[i - 1].y - elem.coords[i - 2].y, elem.coords[i - 1].x - elem.coords[i - 2].x);
                        p.x = elem.coords[i - 2].x + (distpt * Math.Cos(angolo));
                        p.y = elem.coords[i - 2].y + (distpt * Math.Sin(angolo));

                        double dqz = elem.coords[i - 1].z - elem.coords[i - 2].z;
                        p.z = elem.coords[i - 2].z + (dqz * distpt);

                        return p;
                    }
                    else
                        return elem.coords[i - 1];
                }
            }

            // A prog beyond the total length returns a new point at the last vertex's x,y with z
            // set to 0.
            return new point3D(elem.coords[elem.coords.Length - 1].x, elem.coords[elem.coords.Length - 1].y, 0);
        }

        public static double getZByProg(csiProduct elem, double prog, bool b3D)
        {
            double ret = 0;
            elem.coords = elem.loadCoords(csiDefine.DRAWMODE_CAD);

            // A progressive rounding to 0 returns the first vertex's elevation directly.
            if (Math.Round(prog, 2) == 0)
            {
                ret = elem.coords[0].z;
                return ret;
            }


            int numvertici = getNumVertex(elem);
            int v1 = getPreviousVertexByProg(elem, prog, b3D);
            int v2 = 0;
            if (v1 != 0)
            {
                // When prog maps to the last vertex, the pair steps back one, so the last segment
                // is used for interpolation.
                if (v1 == numvertici)
                {
                    v2 = v1;
                    v1--;
                }
                else v2 = v1 + 1;
                elem.coords = elem.loadCoords(csiDefine.DRAWMODE_CAD);

                // Linear interpolation over the segment. Example: v1 at progressive 10 with z 100
                // and v2 at 20 with z 110 give z 104 for prog 14. No segment found (v1=0) leaves
                // 0.
                double Dl = geometry.calcDist(elem.coords[v1 - 1], elem.coords[v2 - 1]);
                double dz = elem.coords[v2 - 1].z - elem.coords[v1 - 1].z;

                double prog1 = getProg(elem, v1, b3D);
                double Dx = prog - prog1;

                if (Dx >= 0)
                    ret = elem.coords[v1 - 1].z + (dz / Dl) * Dx;
            }

            return ret;
        }
        #endregion

        /// <summary>
        /// imposta linea
        /// </summary>
        /// <param name="mode">modo del disegno</param>
        /// <param name="obj">gestore della vista</param>
        /// <param name="pt1">1° punto linea</param>
        /// <param name="pt2">2° punto linea</param>
        public void setLine(csiDrawMode mode, csiObject obj, point3D pt1, point3D pt2)
        {
            // Replaces the geometry with copies of the two points, so later changes to pt1 or pt2
            // do not affect the stored line.
            coords = new point3D[2];
            coords[0] = new point3D(pt1);
            coords[1] = new point3D(pt2);

            saveCoords(mode, coords);
        }



        /// <summary>
        /// Cambia il punto base di un multilinea, facendo tutti i calcoli per mantenere 
        /// lo stesso punto di inserimento.
        /// </summary>
        public override void changePuntoBase(point3D pto)
        {

            //Multilinee no
        }

        //2015.07.16 nuova funzione per controllare la fattibilita' delle operazioni relative ai poligoni da parte della classe csiPoligono.cs
        /// <summary>
        /// Controlla la fattibilita' delle operazioni relative ai poligoni da parte della classe csiPoligono.cs
        /// </summary>
        /// <param name="mode">modo di disegno</param>
        /// <param name="op">enumeratore con tipo di operazione da effettuare sul poligono</param>
        /// <returns>stringa con vuota (= procedi) o messaggio diverso per ogni modo di disegno</returns>
        public virtual string checkOperation(csiDrawMode mode, csiPolylineOperation op)
        {
            // Every operation is allowed here; an empty string means proceed. Overrides return a
            // message to block an operation.
            return "";
        }

        /// <summary>
        /// Ritorna la stringa da inserire nel campo extra, se il vertice è da inserire 0 altrimenti
        /// il numero del vertice
        /// <param name="mode">modalita' di disegno</param> 
        /// <param name="x">coordinate in X nella vista</param> 
        /// <param name="y">coordinate in Y nella vista</param> 
        /// </summary>
        public static string getLabelCoordsExtra(csiProduct elem, csiDrawMode mode, double x, double y)
        {
            csiObject oView = elem.component.getDrawObject(mode.view);
            csiRifInfo rif = elem.getRif(oView);

            // The view's reference origin is removed from x,y before matching with a tolerance of
            // 5 per axis. A match yields the 1-based vertex number as text, and no match yields
            // the empty string.
            int iRet = getIndexVertex(elem, x - rif.x, y - rif.y, 5);
            if (iRet > 0)
                return iRet.ToString();

            return "";

        }

        /// <summary>
        /// Calcola geometria del prodotto avendo un set di punti 
        /// </summary>
        /// <param name="points">array di punto 3d</param>
        /// <returns>ritorna l=lunghezza, x0=coordinata iniziale x0, y0=coordinata iniziale y0, a=azimuth, opzionale se ci sono almeno 2 punti</returns>
        public static double[] calcGeometry(point3D[] points)
        {
            // A null input returns null. Otherwise only x and y are copied, ignoring elevation,
            // and the polyline geometry calculation receives two parallel arrays.
            if (Equals(points, null))
                return null;

            double[] x = new double[points.Length];
            double[] y = new double[points.Length];

            for (int i = 1; i <= points.Length; i++)
            {
                x[i - 1] = points[i - 1].x;
                y[i - 1] = points[i - 1].y;
            }

            return geometry.calcGeometriaPolilinea(x, y);
        }



        public static string[] getConvergentElements(csiObject[] elements, point3D pt, double prec, string excludeName)
        {
            List<string> lst = new List<string>();

            if (!object.ReferenceEquals(elements, null))
            {
                for (int i = 1; i <= elements.Length; i++)
                {
                    // Every element must be a csiProduct; otherwise the cast throws
                    // InvalidCastException.
                    csiProduct p = (csiProduct)elements[i - 1];
                    // The element named excludeName is skipped, so a product never reports itself
                    // as convergent.
                    if (!p.Nome.Equals(excludeName))
                    {
                        p.coords = p.loadCoords(csiDefine.DRAWMODE_CAD);
                        // A start within prec of pt adds "I." plus the name, otherwise a matching
                        // end adds "E." plus the name. Each element contributes at most one entry,
                        // with the start taking priority.
                        if (p.coords[0].Equal2D(pt, prec))
                        {
                            lst.Add("I." + p.getName());
                        }
                        else if (p.coords[p.coords.Length - 1].Equal2D(pt, prec))
                        {
                            lst.Add("E." + p.getName());
                        }
                    }
                }
            }
            return lst.ToArray();
        }

        public virtual double[] getBounds(csiDrawMode mode)
        {
            // The result is [minX, minY, maxX, maxY], seeded with ±1e10 so the first vertex always
            // replaces them. Example: (1,2),(5,−3) give [1,−3,5,2]. With no vertices the seeds
            // remain and min exceeds max.
            double[] ret = new double[4] { 1e10, 1e10, -1e10, -1e10 };
            coords = loadCoords(mode);
            foreach (point3D pt in coords)
            {
                if (pt.x < ret[0]) ret[0] = pt.x;
                if (pt.x > ret[2]) ret[2] = pt.x;
                if (pt.y < ret[1]) ret[1] = pt.y;
                if (pt.y > ret[3]) ret[3] = pt.y;
            }
            return ret;
        }

        /// <summary>
        /// Does nothing in this class; being virtual, derived classes can react to a base-point
        /// move.
        /// </summary>
        public virtual void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
        {

        }

        /// <summary>
        /// Parameterless variant of the base-point hook, also empty here.
        /// </summary>
        public virtual void OnChangeBasePoint()
        {

        }
    }
}
