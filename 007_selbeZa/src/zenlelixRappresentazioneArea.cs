/*
 * Builds, edits, measures and draws a polygonal area whose vertices are stored as a point3D array
 * for each draw mode. Static helpers take the owning product and go through its loadCoords and
 * saveCoords, while instance methods work on the inherited coords cache, which they often load
 * only when it is null. Most vertex index parameters are 1-based, and 0 means "not found".
 * Distance along the vertex chain ("prog") links getProg, getVertexByProg, addVertexByProg,
 * getPointByProg and splitByProg, which cuts the chain into two products at a vertex. Drawing uses
 * getShape2D for CAD views and a filled polygon for GIS views, adding or removing the getRif
 * offset when converting between stored and absolute coordinates.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace selbeZa
{
    /// <summary>
    /// Mixes static helpers that receive the product explicitly with instance methods that use the
    /// inherited elem and coords members, so both styles work on the same stored vertex arrays.
    /// </summary>
    public class csiRappresentazioneArea : csiRappresentazione
    {

        public csiRappresentazioneArea(csiObject elem) : base(elem)
        {
        }
        /// <summary>
        /// Stores a B by H rectangle with its corner at the local origin in draw mode 0. The
        /// vertices run counterclockwise with z = 0; for example, B = 4 and H = 2 give (0,0),
        /// (4,0), (4,2), (0,2).
        /// </summary>
        public static void createRectangle(csiProduct elem, double B, double H)
        {
            elem.coords = new point3D[4];
            elem.coords[0] = new point3D(0, 0, 0);
            elem.coords[1] = new point3D(B, 0, 0);
            elem.coords[2] = new point3D(B, H, 0);
            elem.coords[3] = new point3D(0, H, 0);
            elem.saveCoords(0, elem.coords);
        }
        /// <summary>
        /// Same as the two-size overload, but every corner is shifted by (X, Y). For example, X =
        /// 1, Y = 1, B = 4, H = 2 give (1,1), (5,1), (5,3), (1,3).
        /// </summary>
        public static void createRectangle(csiProduct elem, double X, double Y, double B, double H)
        {
            elem.coords = new point3D[4];
            elem.coords[0] = new point3D(X + 0, Y + 0, 0);
            elem.coords[1] = new point3D(X + B, Y + 0, 0);
            elem.coords[2] = new point3D(X + B, Y + H, 0);
            elem.coords[3] = new point3D(X + 0, Y + H, 0);
            elem.saveCoords(0, elem.coords);
        }
        /// <summary>
        /// Chooses one of three CAD selection commands by the request's query text and hands it to
        /// component.switchCommand. It returns false when switchCommand returns a non-null value
        /// and true when it returns null. The final branch reads req without a null test, so it
        /// needs a non-null req.
        /// </summary>
        public static bool newGraphObject(csiProduct elem, csiObject.csiNewObjectRequest req)
        {
            if (!object.Equals(req, null) && req.query.Equals("Crea da polilinee"))
            {
                csiActionCommand actCad = new csiActionCommand();
                actCad.cmd = CsiActionList.cmd_selectGisPolilinea_CAD_mode;
                actCad.target = req.view;
                actCad.ot_type = elem.csiType();
                actCad.component = elem.component;
                actCad.ot_type = elem.csiType();
                actCad.req = req;
                // The before-create hook runs only when the command already carries an object, and
                // it runs before the command is switched in.
                if (!object.Equals(actCad, null) && !object.Equals(actCad.csiObj, null))
                    actCad.csiObj.onBeforeGraphCreate(req);

                if (!object.Equals(elem.component.switchCommand(req.view, actCad), null))
                    return false;
                return true;
            }
            else if (!object.Equals(req, null) && req.query.Equals("Crea da entità"))
            {
                csiActionCommand actCad = new csiActionCommand();
                actCad.cmd = CsiActionList.cmd_selectGisEntita_CAD_mode;
                actCad.target = req.view;
                actCad.ot_type = elem.csiType();
                actCad.component = elem.component;
                actCad.ot_type = elem.csiType();
                actCad.req = req;
                if (!object.Equals(actCad, null) && !object.Equals(actCad.csiObj, null))
                    actCad.csiObj.onBeforeGraphCreate(req);

                if (!object.Equals(elem.component.switchCommand(req.view, actCad), null))
                    return false;
                return true;
            }
            else
            {
                // Unlike the two branches above, this one creates the target object, gives it a
                // data row and default values, and stores the command on req.ac before switching.
                req.ac = new csiActionCommand();
                req.ac.cmd = CsiActionList.cmd_selectGisAndCreateObj_CAD_mode;
                req.ac.target = req.view;
                req.ac.csiObj = elem.component.getObject(elem.csiType());
                req.ac.csiObj.createDataRow();
                req.ac.csiObj.setDefault();
                req.ac.ot_type = elem.csiType();
                req.ac.req = req;
                req.ac.component = elem.component;

                if (!object.Equals(req.ac, null) && !object.Equals(req.ac.csiObj, null))
                    req.ac.csiObj.onBeforeGraphCreate(req);

                if (!object.Equals(elem.component.switchCommand(req.view, req.ac), null))
                    return false;
                // The after-create hook runs only when switchCommand returned null, that is, on
                // the path that also returns true.
                req.ac.csiObj.onAfterGraphCreate(req);
                return true;
            }
        }
        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
        }
        /// <summary>
        /// Builds one point per entry of X, so Y, and Z when given, must be at least as long as X.
        /// When bRif is true, the getRif offset is subtracted to store coordinates relative to the
        /// reference. For example, X = 150 with rif.x = 100 is stored as 50. A null Z gives z = 0.
        /// </summary>
        public static bool setLocation(csiProduct elem, csiDrawMode mode, double[] X, double[] Y, double[] Z, bool bRif)
        {
            point3D[] points = new point3D[X.Length];
            if (bRif == true)
            {
                csiRifInfo rif = elem.getRif();
                if (!object.Equals(null, Z))
                {
                    for (int i = 1; i <= X.Length; i++)
                    {
                        points[i - 1] = new point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y, Z[i - 1]);
                    }
                }
                else
                {
                    for (int i = 1; i <= X.Length; i++)
                    {
                        points[i - 1] = new point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y, 0);
                    }
                }
            }
            else
            {
                if (!object.Equals(null, Z))
                {
                    for (int i = 1; i <= X.Length; i++)
                    {
                        points[i - 1] = new point3D(X[i - 1], Y[i - 1], Z[i - 1]);
                    }
                }
                else
                {
                    for (int i = 1; i <= X.Length; i++)
                    {
                        points[i - 1] = new point3D(X[i - 1], Y[i - 1], 0);
                    }
                }
            }
            // After saving, the other representation is brought in line with the one just edited.
            // A GIS edit always updates from GIS, and a CAD edit updates from CAD only when the
            // product is a GIS object.
            elem.saveCoords(mode.drawmode, points);
            if (mode.drawmode == CsiConstants.drawmode_gis)
                elem.updateObjByGIS();
            else if (mode.drawmode == CsiConstants.drawmode_cad && elem.isGis() == true)
                elem.updateObjByCAD();
            return true;
        }

        /// <summary>
        /// Returns null when the stored vertices for the mode are missing or fewer than three,
        /// because a closed filled outline needs at least three points.
        /// </summary>
        public static csiShape2D getShape2D(csiObject elem, csiDrawMode mode, csiRifInfo rif)
        {
            csiStile stile = elem.component.getStile(elem.getVarS(csiConst.cs_stile));
            csiShape2D sh = new csiShape2D(elem);
            sh.setTooltip(elem.getTooltip(mode));
            sh.setLink(elem.csiType(), elem.ID);
            csiColor colorBordo = csiColor.foreground;
            csiColor colorRiemp = csiColor.foreground;
            string Riempimento = "VUOTO";
            string RiempUtente = "";
            double RiempScala = 1;
            double RiempOrientamento = 0;

            // The style's colours and hatch are used only when the style's Elemento matches this
            // object's name. Otherwise the foreground colour with fill "VUOTO" is kept.
            if (!object.Equals(null, stile) && stile.Elemento.Equals(elem.objectName()))
            {
                colorBordo = stile.ColoreBordoPianta;
                colorRiemp = stile.ColoreRiempimentoPianta;
                Riempimento = stile.RiempimentoPianta;
                RiempUtente = stile.RiempimentoUtentePianta;
                RiempScala = stile.ScalaRiempimentoPianta;
                RiempOrientamento = stile.OrientamentoRiempimentoPianta;
            }
            point3D[] points = elem.loadCoords(mode.drawmode);
            if (object.Equals(points, null) || points.Length < 3)
                return null;
            sh.color = colorBordo;
            sh.setHatch(RiempUtente, RiempScala, RiempOrientamento);
            // Copies the points so the shifts below do not change the loaded array.
            point3D[] coords = new point3D[points.Length];
            for (int i = 1; i <= coords.Length; i++)
            {
                coords[i - 1] = new point3D(points[i - 1].x, points[i - 1].y, points[i - 1].z);
            }
            // Iterating in reverse shifts coords[0] last, so every other vertex is made relative
            // to the original first vertex before that vertex becomes (0,0). For example, (10,5),
            // (20,5), (20,15) become (0,0), (10,0), (10,10).
            foreach(point3D p in coords.Reverse())
            {
                p.x = p.x - coords[0].x;
                p.y = p.y - coords[0].y;
            }

            sh.setPolyline(Riempimento, colorRiemp, coords, true, 0, "");
            // Moves the shape back to the first vertex's real position, adding the reference
            // offset when one is given. In the example above with rif (100,200), the shape is
            // placed at (110,205).
            if (!object.Equals(null, rif))
                sh.translate(rif.x + points[0].x, rif.y + points[0].y);
            else
                sh.translate(points[0].x, points[0].y);
            return sh;
        }
        /// <summary>
        /// index is 1-based. The shift is saved back into the same mode it was read from.
        /// </summary>
        public static void moveVertex(csiProduct elem, csiDrawMode mode, int index, double dx, double dy)
        {
            point3D[] points = elem.loadCoords(mode.drawmode);
            if (object.Equals(points, null))
                return;
            points[index - 1].x += dx;
            points[index - 1].y += dy;
            elem.saveCoords(mode.drawmode, points);
        }
        /// <summary>
        /// Adds four menu entries to commands, each keyed by its title. Dictionary.Add throws on a
        /// duplicate key, so calling this twice with the same dictionary fails.
        /// </summary>
        public static void getCommands(csiProduct elem, Dictionary<string, csiActionCommand> commands)
        {
            csiActionCommand selCom;

            selCom = new csiActionCommand(elem.component, elem);
            selCom.cmd = CsiActionList.cmd_ExecuteCommand;
            selCom.cmd_cad = CsiActionList.cmd_ExecCmd_EditArea;
            selCom.ot_type = elem.csiType();
            selCom.objID = elem.ID;
            selCom.icon = 264;
            selCom.title = "Edita";
            selCom.menu_group = "Geometria";
            commands.Add(selCom.title, selCom);

            selCom = new csiActionCommand(elem.component, elem);
            selCom.cmd = CsiActionList.cmd_ExecuteCommand;
            selCom.cmd_cad = CsiActionList.cmd_ExecCmd_RicreaArea;
            // action records the entry's position. Here one entry is already present, so action =
            // 2; the next entry gets 3.
            selCom.action = commands.Count + 1;
            selCom.ot_type = elem.csiType();
            selCom.objID = elem.ID;
            selCom.title = "Ricrea";
            selCom.bRefreshView = false;
            selCom.menu_group = "Geometria";
            commands.Add(selCom.title, selCom);

            selCom = new csiActionCommand(elem.component, elem);
            selCom.cmd = CsiActionList.cmd_ExecuteCommand;
            selCom.cmd_cad = CsiActionList.cmd_ExecCmd_ChangecoordFromObj;
            selCom.action = commands.Count + 1;
            selCom.ot_type = elem.csiType();
            selCom.objID = elem.ID;
            selCom.title = "Ridefinisci da entità";
            selCom.bRefreshView = false;
            selCom.menu_group = "Geometria";
            commands.Add(selCom.title, selCom);

            selCom = new csiActionCommand(elem.component, elem);
            selCom.cmd = CsiActionList.cmd_vertex_changeAllCoords;
            selCom.ot_type = elem.csiType();
            selCom.objID = elem.ID;
            selCom.icon = 264;
            selCom.title = "Modifica forma da coordinate";
            selCom.menu_group = "Geometria";
            selCom.text = "metri";
            selCom.bMultipleAction = false;
            commands.Add(selCom.title, selCom);
        }
        /// <summary>
        /// Returns true for each of the three recognised keys, even when nothing changes, and false
        /// for any other key. For the two re-definition keys, param3 must be non-null, because
        /// Equals is called on it.
        /// </summary>
        public static bool ExecuteAction(csiProduct elem, string key, object sender, int param1, int param2, string param3)
        {
            if (key.Equals("Infittisci i vertici"))
            {
                elem.redraw();
                return true;
            }
            else if (key.Equals("Ricrea"))
            {
                // An empty param3 means no new coordinate text, so the stored "Coordinate" value
                // and the drawing are left unchanged.
                if (!param3.Equals(""))
                {
                    elem.setVar("Coordinate", param3);
                    elem.redraw();
                }
                return true;
            }
            else if (key.Equals("Ridefinisci da entità"))
            {
                if (!param3.Equals(""))
                {
                    elem.setVar("Coordinate", param3);
                    elem.redraw();
                }
                return true;
            }
            return false;
        }
        public static void draw(csiProduct elem, csiDrawMode mode, bool bRif)
        {
            point3D[] points = elem.loadCoords(mode.drawmode);
            if (object.Equals(points, null))
                return;
            csiObject layer = elem.component.getDrawObject(mode.view);
            // The layer is registered and switched in before drawing. The name changeLayer returns
            // is restored at the end, so the view's current layer is unchanged afterwards.
            mode.view.addLayer(elem.getLayerName(mode), csiColor.foreground, 0, true);
            string lname = mode.view.changeLayer(elem.getLayerName(mode));
            if (mode.drawmode == CsiConstants.drawmode_cad)
            {

                // The reference offset is applied only when bRif is set. Otherwise getShape2D
                // places the shape at the stored coordinates.
                csiRifInfo rif = null;
                if (bRif == true)
                    rif = elem.getRif(layer);

                csiShape2D sh = elem.getShape2D(mode, rif);
                if (sh != null)
                    sh.draw(mode.cadView());
            }
            else if (mode.drawmode == CsiConstants.drawmode_gis)
            {
                // Grey with thickness 0 is the fallback when the product's style cannot be found.
                // Spessore is computed but not passed to addPolygon.
                csiColor Colore = csiColor.grey;
                csiColor Colore2 = csiColor.grey;
                double Spessore = 0;
                csiStile stile = elem.component.getStile(elem.Stile);
                if (!object.Equals(stile, null))
                {
                    Colore = stile.ColoreMappa;
                    Colore2 = stile.ColoreMappa;
                    Spessore = stile.DimMappa;
                }
                mode.view.setTooltip(elem.getTooltip(mode));
                mode.view.setLink(elem.getLink());
                mode.gisView().addPolygon(Colore, Colore2, "SOLID", point2D.getList2D(points, 1, 1));

            }

            mode.view.changeLayer(lname);
        }

        /// <summary>
        /// Draws the vertex objects of getTypeVertex, looked up by 1-based position in the
        /// component. With bOnlyInternal, the first and last are skipped; for example, cnt = 5
        /// draws vertices 2, 3 and 4. Fewer than two vertex objects draw nothing.
        /// </summary>
        public virtual void drawVertex(csiDrawMode mode, bool bOnlyInternal)
        {
            int cnt = elem.component.getDataCount(getTypeVertex());
            if (cnt <= 1)
                return;
            int i1 = 1;
            int i2 = cnt;
            if (bOnlyInternal == true)
            {
                i1 = 2;
                i2 = cnt - 1;
            }
            for (int i = i1; i <= i2; i++)
            {
                csiVertice v = (csiVertice)elem.component.getObject(getTypeVertex(), i);
                v.draw(mode);
            }
        }
        // calcola la superfice di un perimetro di punti
        public static double getSuperficie(point3D[] points, double eps)
        {
            // A null array gives area 0. Only x and y are passed on, so the area is that of the
            // outline projected on the xy plane, with eps passed through unchanged.
            if (object.Equals(points, null))
                return 0;
            double[] xy = new double[points.Length];
            double[] xz = new double[points.Length];
            for (int i = 1; i <= points.Length; i++)
            {
                xy[i - 1] = points[i - 1].x;
                xz[i - 1] = points[i - 1].y;
            }

            return geometry.calcArea(xy, xz, eps);
        }
        // calcola il perimetro di una polilinea
        public static double getPerimetro(point3D[] points)
        {
            // Like getSuperficie, this works on the xy projection, and null gives 0. The arrays
            // named xy and xz hold x and y respectively.
            if (points == null)
                return 0;
            double[] xy = new double[points.Length];
            double[] xz = new double[points.Length];
            for (int i = 1; i <= points.Length; i++)
            {
                xy[i - 1] = points[i - 1].x;
                xz[i - 1] = points[i - 1].y;
            }
            return geometry.calcPerimetro(xy, xz);
        }

        /// <summary>
        /// Uses a null mode and includes z in the segment lengths.
        /// </summary>
        public virtual double getLunghezza()
        {
            return getLunghezza(null, true);
        }

        /// <summary>
        /// Adds the straight distances between consecutive vertices, without a closing segment back
        /// to the first. For example, (0,0,0), (3,4,0), (3,4,12) give 5 + 12 = 17 with b3D, and 5
        /// without it. The coords cache is loaded only when null, so a cached array from another
        /// mode is reused.
        /// </summary>
        public virtual double getLunghezza(csiDrawMode mode, bool b3D)
        {
            double len = 0.0;
            if (object.Equals(coords, null))
                coords = loadCoords(mode);
            if (object.Equals(coords, null))
                return len;
            for (int i = 1; i < coords.Length; i++)
            {
                if (b3D == true)
                    len += Math.Sqrt(Math.Pow((coords[i].y - coords[i - 1].y), 2) + Math.Pow((coords[i].x - coords[i - 1].x), 2) + Math.Pow((coords[i].z - coords[i - 1].z), 2));
                else
                    len += Math.Sqrt(Math.Pow((coords[i].y - coords[i - 1].y), 2) + Math.Pow((coords[i].x - coords[i - 1].x), 2));
            }
            return len;
        }
        /// <summary>
        /// Passes the points directly, while getGeometria passes separate x and y arrays to a
        /// different overload.
        /// </summary>
        public static double[] calcGeometry(point3D[] points)
        {
            if (object.Equals(null, points))
                return null;

            return geometry.calcGeometriaPoligono(points);
        }
        /// <summary>
        /// Returns the distance along the chain of the foot of the perpendicular from (x, y),
        /// measured from the nearest vertex. It returns -100 when no vertex is found or a
        /// perpendicular does not intersect. mode and bLocal are passed to getNearestVertex, which
        /// uses only the coordinates.
        /// </summary>
        public double getProgByPoint(csiDrawMode mode, point3D[] coords, double x, double y, bool bLocal)
        {
            double res = -100.0;
            if (object.Equals(coords, null))
                coords = loadCoords(mode);
            //trova il vertice (precedente)
            int num = getNearestVertex(mode, coords, x, y, bLocal);
            if (num == 0)
                return res;

            double dist = geometry.getDist(x, y, coords[num - 1].x, coords[num - 1].y);

            // At the first vertex only the outgoing segment exists, so the foot's distance from
            // that vertex is added to the vertex's prog. This needs at least two vertices.
            if (num == 1)
            {
                retta r = new retta(coords[num - 1].x, coords[num - 1].y, coords[num - 0].x, coords[num - 0].y, true);
                retta rp = new retta(false);
                rp.rettaPerp(x, y, r);

                point3D pt = rp.interseca2(r);
                if (object.Equals(pt, null))
                    return res;
                dist = geometry.getDist(pt.x, pt.y, coords[num - 1].x, coords[num - 1].y);
                res = getProg(num, false) + dist;
                return res;
            }
            else if (num == getNumVertex())
            {
                retta r = new retta(coords[num - 2].x, coords[num - 2].y, coords[num - 1].x, coords[num - 1].y, true);
                retta rp = new retta(false);
                rp.rettaPerp(x, y, r);
                point3D pt = rp.interseca2(r);
                if (object.Equals(pt, null))
                    return res;
                dist = geometry.getDist(pt.x, pt.y, coords[num - 1].x, coords[num - 1].y);
                res = getProg(num, false) - dist;
                return res;
            }

            // For an interior vertex, r1 runs back to the previous vertex and r2 forward to the
            // next. The point is projected onto whichever line is closer, and the distance is
            // added when it lies on the next segment and subtracted when it lies on the previous
            // one.
            retta r1 = new retta(coords[num - 1].x, coords[num - 1].y, coords[num - 2].x, coords[num - 2].y, true);
            retta r2 = new retta(coords[num - 1].x, coords[num - 1].y, coords[num - 0].x, coords[num - 0].y, true);
            double d = r1.getDistPunto(x, y);
            if (Math.Abs(r2.getDistPunto(x, y)) < Math.Abs(d))
            {
                retta r11 = new retta(false);
                r11.rettaPerp(x, y, r2);
                point3D pt = r11.interseca2(r2);
                if (object.Equals(pt, null))
                    return res;
                dist = geometry.getDist(pt.x, pt.y, coords[num - 1].x, coords[num - 1].y);
                res = getProg(num, false) + dist;
            }
            else
            {
                retta r12 = new retta(false);
                r12.rettaPerp(x, y, r1);
                point3D pt = r12.interseca2(r1);
                if (object.Equals(pt, null))
                    return res;
                dist = geometry.getDist(pt.x, pt.y, coords[num - 1].x, coords[num - 1].y);
                res = getProg(num, false) - dist;
            }

            return res;
        }
        /// <summary>
        /// Always works on draw mode 0, whatever mode the caller is in. The result is passed
        /// through trasform2Standard before saving.
        /// </summary>
        public static void removeVertex(csiProduct elem, int index)
        {
            point3D[] points = elem.loadCoords(0);
            if (object.Equals(points, null))
                return;

            points = Polygon.removeVertex(points, index);
            points = Polygon.trasform2Standard(points);
            elem.saveCoords(0, points);
        }
        /// <summary>
        /// x and y are absolute. The reference offset is removed so the inserted vertex is stored
        /// in the same relative frame as the others.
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
        /// <summary>
        /// Does nothing when index is outside 1..Length. The new vertex is the vertex at index
        /// moved by (dx, dy), and no trasform2Standard step follows.
        /// </summary>
        public virtual void insertVertexRelative(csiDrawMode mode, int index, double dx, double dy)
        {
            coords = loadCoords(mode);
            if (object.Equals(coords, null))
                return;
            if (index < 1 || index > coords.Length)
                return;
            double x = coords[index - 1].x + dx;
            double y = coords[index - 1].y + dy;
            coords = Polygon.insertVertex(coords, index, x, y);
            saveCoords(mode, coords);
        }
        /// <summary>
        /// Reverses the traversal direction, which also swaps the first and last vertex. The loaded
        /// array must be non-null, because Array.Reverse throws on null.
        /// </summary>
        public virtual void invertVertex(csiDrawMode mode)
        {
            coords = loadCoords(mode);
            Array.Reverse(coords);
            saveCoords(mode, coords);
        }
        /// <summary>
        /// Adds the reference offset to each stored vertex and returns the 1-based index of the
        /// first one within eps of (x, y) on both axes, which is a square window rather than a
        /// circle. It returns 0 when none matches.
        /// </summary>
        public int getIndexVertex(double x, double y, double eps)
        {
            csiRifInfo rif = elem.getRif();
            coords = loadCoords(null);
            if (object.Equals(coords, null) || coords.Length == 0)
                return 0;

            for(int i = 1; i <= coords.Length; i++)
            {
                double xp = rif.x + coords[i - 1].x;
                double yp = rif.y + coords[i - 1].y;
                double dx = Math.Abs(xp - x);
                double dy = Math.Abs(yp - y);
                if (dx <= eps && dy <= eps)
                    return i;
            }
            return 0;
        }
        /// <summary>
        /// Returns the 1-based index of the vertex closest to the point in the xy plane. Because
        /// the comparison is strict, ties keep the lower index. A non-empty array is needed,
        /// because coords[0] is read without a check.
        /// </summary>
        public int getNearestVertex(point3D[] coords,double xlocal, double ylocal)
        {
            if(coords== null)
                coords = loadCoords(null);

            point3D ptest = new point3D(xlocal, ylocal,0);
            point3D pp = new point3D(coords[0].x, coords[0].y, 0);
            int ix = 1;
            double d = geometry.getDist(ptest, pp,true);
            for (int i = 2; i <= coords.Length; i++)
            {
                pp = new point3D(coords[i-1].x, coords[i-1].y, 0);
                double d1 = geometry.getDist(ptest, pp, true);
                if (d1 < d)
                {
                    d = d1;
                    ix = i;
                }
            }
            return ix;
        }
        public int getNearestVertex(csiDrawMode mode, point3D[] coords, double x, double y, bool bLocal)
        {
            return getNearestVertex(coords, x, y);
        }
        /// <summary>
        /// Rotates the vertex order so the vertex at index comes first, copying each point. For
        /// example, four vertices with index 3 become 3, 4, 1, 2, and index 1 leaves the order
        /// unchanged.
        /// </summary>
        public static void setFirstPointVertex(csiProduct elem, csiDrawMode mode, int index)
        {
            point3D[] points = elem.loadCoords(mode.drawmode);
            if (object.Equals(points, null))
                return;
            List<point3D> newp = new List<point3D>();
            for (int i = index; i <= points.Length; i++)
                newp.Add(new point3D(points[i - 1]));
            for (int i = 1; i < index; i++)
                newp.Add(new point3D(points[i - 1]));
            elem.saveCoords(mode.drawmode, newp.ToArray());
        }

        /// <summary>
        /// The clone gets vertices i through the end and is added to the component, while this
        /// object keeps 1 through i, so vertex i belongs to both. For example, five vertices split
        /// at 3 give 3, 4, 5 and 1, 2, 3. Returns null when clone gives null.
        /// </summary>
        public csiProduct splitByVertex(csiDrawMode mode, int i)
        {
            csiProduct elem2 = (csiProduct)elem.clone();
            if (!object.Equals(elem2, null))
            {
                // setDefault runs before copyFrom, so the copied values replace the defaults
                // rather than the other way round.
                elem2.setDefault();
                elem2.copyFrom(elem);
                coords = loadCoords(mode);
                List<point3D> newp = new List<point3D>();
                for (int k = i; k <= coords.Length; k++)
                    newp.Add(new point3D(coords[k - 1]));
                elem2.saveCoords(mode.drawmode, newp.ToArray());
                elem.component.addNewObject(elem2);

                newp.Clear();
                for (int k = 1; k <= i; k++)
                    newp.Add(new point3D(coords[k - 1]));
                saveCoords(mode, newp.ToArray());
                return elem2;
            }
            return null;

        }
        /// <summary>
        /// Compares the raw stored coordinates, without any reference offset, within 0.01 on each
        /// axis. An empty or missing array gives false.
        /// </summary>
        public bool isStartVertex(double x, double y)
        {
            double prec = 0.01;
            coords = loadCoords(null);
            if (object.Equals(coords, null) || coords.Length == 0)
                return false;
            if (Math.Abs(coords[0].x - x) > prec || Math.Abs(coords[0].y - y) > prec)
                return false;
            return true;
        }
        public bool isEndVertex(double x, double y)
        {
            double prec = 0.01;
            coords = loadCoords(null);
            if (object.Equals(coords, null) || coords.Length == 0)
                return false;
            if (Math.Abs(coords[coords.Length - 1].x - x) > prec || Math.Abs(coords[coords.Length - 1].y - y) > prec)
                return false;
            return true;
        }

        //rotazione attorno all'asse z di un vertice
        // angolo della retta congiunta ai vertici (i-1,i), (i,i+1)
        public double getRotZVertex(int i, int pos)
        {
            double res1 = 0;
            double res2 = 0;
            if (object.Equals(coords, null))
                coords = loadCoords(null);
            if (i > 1 && coords.Length >= i + 1)
                res1 = Math.Atan2(coords[i - 1].y - coords[i - 2].y, coords[i - 1].x - coords[i - 2].x) * 180.0 / Math.PI;
            if (i < coords.Length)
                res2 = Math.Atan2(coords[i - 0].y - coords[i - 1].y, coords[i - 0].x - coords[i - 1].x) * 180.0 / Math.PI;
            if (pos == 0)
            {
                if (res1 != 0)
                    return res1;
                else if (res2 != 0)
                    return res2;
                else
                    return 0;
            }
            if (pos == 1)
                return res1;
            if (pos == 2)
                return res2;
            if (pos == 3)
                return (res2 - res1);
            return 0;
        }
        /// <summary>
        /// Returns the cached point object itself, so changing it changes the coords cache. It
        /// returns null when nothing can be loaded.
        /// </summary>
        public point3D getFirstVertex()
        {
            if (object.Equals(coords, null))
                coords = loadCoords(null);
            if (object.Equals(coords, null))
                return null;
            return coords[0];
        }
        public point3D getLastVertex()
        {
            if (object.Equals(coords, null))
                coords = loadCoords(null);
            if (object.Equals(coords, null))
                return null;
            return coords[coords.Length - 1];
        }
        /// <summary>
        /// Reads draw mode 0 and takes a 1-based index, unlike the mode-aware instance methods.
        /// </summary>
        public static point3D getVertex(csiProduct elem, int i)
        {
            point3D[] p = elem.loadCoords(0);
            if (object.Equals(p, null))
                return null;
            return p[i - 1];
        }
        /// <summary>
        /// The count comes from the cached array when there is one, so it can differ from what is
        /// stored until the cache is reloaded.
        /// </summary>
        public int getNumVertex()
        {
            if (object.Equals(coords, null))
                coords = loadCoords(null);
            if (object.Equals(coords, null))
                return 0;
            return coords.Length;
        }
        /// <summary>
        /// Inserts the midpoint of every segment, so n vertices become 2n - 1. For example, (0,0),
        /// (10,0), (20,0) become (0,0), (5,0), (10,0), (15,0), (20,0). The result is saved with a
        /// null mode.
        /// </summary>
        public void expandVertex()
        {
            List<point3D> pts = new List<point3D>();
            coords = loadCoords(null);
            int i1 = coords.Length;
            for (int i = 1; i <= coords.Length; i++)
            {
                if (i < coords.Length)
                {
                    point3D p1 = coords[i - 1];
                    point3D p2 = coords[i - 0];
                    point3D p = new point3D((p1.x + p2.x) / 2, (p1.y + p2.y) / 2, (p1.z + p2.z) / 2);
                    pts.Add(p1);
                    pts.Add(p);
                }
                else
                    pts.Add(coords[i - 1]);
            }
            saveCoords(null, pts.ToArray());
        }
        /// <summary>
        /// Returns the direction from vertex v1 to vertex v2 in radians, not degrees as in
        /// getRotZVertex. Either index being 0 gives 0.
        /// </summary>
        public static double getAlfaR(csiProduct elem, int v1, int v2)
        {
            if (v1 == 0 || v2 == 0)
                return 0.0;
            point3D[] coords = elem.loadCoords(0);
            if (object.Equals(coords, null))
                coords = elem.loadCoords(0);

            double alfa = Math.Atan2(
                 coords[v2 - 1].y - coords[v1 - 1].y,
                 coords[v2 - 1].x - coords[v1 - 1].x);
            return alfa;

        }
        public virtual int getTypeVertex()
        {
            return CsiConstants.cs_ot_vertice;
        }
        /// <summary>
        /// Creates one vertex object per stored coordinate. Each is linked to this product, with
        /// its 1-based position as LinkPos and the name "name.i". X and Y are the absolute position
        /// divided by 100; for example, rif.x = 1000 and x = 250 give X = 12.5.
        /// </summary>
        public virtual void makeVertex()
        {
            csiRifInfo rif = elem.getRif();
            coords = loadCoords(null);
            for (int i = 1; i <= coords.Length; i++)
            {
                csiVertice v = new csiVertice(elem.component);
                v.createDataRow();
                v.setDefault();
                v.Tipologia = elem.component.getDefaultTipologia(v.csiType()).Nome;
                v.Link = elem.getLink();
                v.LinkPos = "" + i;
                v.Nome = elem.getName() + "." + i;
                v.X = (rif.x + coords[i - 1].x) / 100;
                v.Y = (rif.y + coords[i - 1].y) / 100;
                elem.component.addNewObject(v);
            }

        }
        public virtual void showVertex()
        {
            csiActionCommand cmd = new csiActionCommand(elem.component, this);
            cmd.cmd = CsiActionList.cmd_OpenList;
            cmd.ot_type = getTypeVertex();
            cmd.title = "Vertici di " + elem.objectName() + "." + elem.getName();
            elem.component.switchCommand(cmd);
        }
        /// <summary>
        /// Does nothing when prog lies within PREC of either end of the chain. An existing vertex
        /// near prog is used as the cut point. Otherwise a vertex is inserted first and the split
        /// is made there.
        /// </summary>
        public virtual csiProduct splitByProg(csiDrawMode mode, double prog, double PREC)
        {
            if (prog < PREC || prog > getLunghezza() - PREC)
                return null;
            int index = this.getVertexByProg(prog, true, PREC);
            if (index == 0)
            {
                // addVertexByProg returns the new vertex's position or 0. Adding 1 and then
                // testing index > 1 turns a 0 into "no split" and otherwise splits at the new
                // vertex.
                index = this.addVertexByProg(mode, prog, true) + 1;
                if (index > 1)
                {
                    csiProduct prod1 = splitByVertex(mode, index - 1);
                    return prod1;
                }
                else
                    return null;
            }
            else
            {
                return splitByVertex(mode, index);
            }
        }


        /// <summary>
        /// Inserts a vertex at distance prog along the first segment whose end lies beyond prog,
        /// and returns its 1-based position. For example, with (0,0), (10,0), (10,10) and prog 15,
        /// the point is placed 5 along the second segment and 3 is returned.
        /// </summary>
        public int addVertexByProg(csiDrawMode mode, double prog, bool b3D)
        {
            List<point3D> newp = new List<point3D>();
            int index = 0;
            bool bfound = false;
            double pp = 0;
            if (object.Equals(coords, null))
                coords = loadCoords(mode);
            point3D oldp = coords[0];
            newp.Add(oldp);
            for (int i = 2; i <= coords.Length; i++)
            {

                point3D currp = coords[i - 1];
                double len = geometry.getDist(oldp, currp, !b3D);

                if (bfound == false && (pp + len > prog))
                {
                    double prog1 = prog - pp;
                    double ang1 = geometry.calcAngle(oldp.x, oldp.y, currp.x, currp.y);
                    point3D pt1 = new point3D(oldp.x + prog1 * Math.Cos(ang1), oldp.y + prog1 * Math.Sin(ang1));
                    // toScale(100.0) is applied to the new point only, not to the surrounding
                    // vertices.
                    pt1.toScale(100.0);
                    newp.Add(pt1);
                    bfound = true;
                    index = i;
                }
                pp += len;
                newp.Add(currp);
                oldp = currp;
            }
            // Saves only when exactly one point was added. When prog is not below the total
            // length, nothing is added and 0 is returned.
            if (newp.Count == coords.Length + 1)
            {
                saveCoords(mode, newp.ToArray());
                return index;
            }
            else
                return 0;
        }
        /// <summary>
        /// Returns the length along the chain from vertex 1 to vertex v. For (0,0), (10,0),
        /// (10,10), getProg(3) = 20. A v of 1 or less gives 0, and a v beyond the end gives the
        /// total length.
        /// </summary>
        public double getProg(int v, bool b3D)
        {
            double prog = 0;
            if (object.Equals(coords, null))
                coords = loadCoords(null);
            for (int i = 1; i <= coords.Length; i++)
            {
                if (i > 1)
                    prog += geometry.getDist(coords[i - 1], coords[i - 2], b3D);
                if (i == v)
                    break;
            }
            return prog;
        }

        /// <summary>
        /// Reads the coords cache without loading it, so the cache must already be filled. Returns
        /// the first vertex whose prog is within PREC of prog, or 0.
        /// </summary>
        public int getVertexByProg(double prog, bool b3D, double PREC)
        {
            double prog1 = 0;

            for (int i = 1; i <= coords.Length; i++)
            {
                if (i > 1)
                    prog1 += geometry.getDist(coords[i - 1], coords[i - 2], b3D);
                if (Math.Abs(prog - prog1) <= PREC)
                    return i;
            }

            return 0;
        }
        /// <summary>
        /// Returns the line through the segment that contains prog, with segment ends counting for
        /// both neighbours. Returns null when prog is outside the chain. At least two cached
        /// vertices are needed.
        /// </summary>
        public retta getTangenteByProg(double prog, bool b3D)
        {

            double p1 = 0;
            double p2 = geometry.getDist(coords[0], coords[1], b3D);

            for (int i = 2; i <= coords.Length; i++)
            {
                if (prog >= p1 && prog <= p2)
                    return new retta(coords[i - 2], coords[i - 1], b3D);
                if (i == coords.Length)
                    break;
                p1 = p2;
                p2 += geometry.getDist(coords[i - 1], coords[i - 0], b3D);
            }
            return null;
        }
        /// <summary>
        /// Finds the first vertex whose prog exceeds prog and moves along the segment before it by
        /// the remainder. z is taken from the segment start. When no vertex exceeds prog, the first
        /// vertex is returned with z = 0.
        /// </summary>
        public point3D getPointByProg(double prog, bool b3D)
        {
            double prog1 = 0;
            if (object.Equals(coords, null))
                coords = loadCoords(null);
            for (int i = 1; i <= coords.Length; i++)
            {
                if (i > 1)
                    prog1 += geometry.getDist(coords[i - 1], coords[i - 2], b3D);
                if (prog1 - prog > 0)
                {

                    double pp = prog - getProg(i - 1, b3D);
                    //calcola il punto incrementale
                    point3D p = new point3D(0, 0);
                    double alfa = Math.Atan2(
                        coords[i - 1].y - coords[i - 2].y,
                        coords[i - 1].x - coords[i - 2].x);
                    p.x = coords[i - 2].x + pp * Math.Cos(alfa);
                    p.y = coords[i - 2].y + pp * Math.Sin(alfa);
                    p.z = coords[i - 2].z;
                    return p;

                }
            }
            return new point3D(coords[0].x, coords[0].y, 0);
        }
        // calcola la geometria del perimetro di punti
        public static double[] getGeometria(point3D[] points)
        {
            if (object.Equals(points, null))
                return null;
            double[] xy = new double[points.Length];
            double[] xz = new double[points.Length];
            for (int i = 1; i <= points.Length; i++)
            {
                xy[i - 1] = points[i - 1].x;
                xz[i - 1] = points[i - 1].y;
            }
            return geometry.calcGeometriaPoligono(xy, xz);
        }
        /// <summary>
        /// Takes elements 1 and 2 of the getGeometria result as the x and y it returns, with z = 0.
        /// </summary>
        public static point3D getBaricentro(point3D[] points)
        {
            if (object.Equals(points, null))
                return null;
            double[] r = getGeometria(points);
            if (object.Equals(r, null))
                return null;
            return new point3D(r[1], r[2], 0);
        }
        /// <summary>
        /// Returns an empty string for every operation.
        /// </summary>
        public virtual string checkOperation(csiDrawMode mode, csiPolylineOperation op)
        {
            return "";
        }

        public virtual string getLabelCoordsExtra(csiDrawMode mode, double x, double y)
        {
            csiObject dr = elem.component.getDrawObject(mode.view);
            csiRifInfo rif = elem.getRif(dr);
            // Uses a fixed tolerance of 5 and returns the 1-based vertex index as text, or an
            // empty string when no vertex is near.
            int idx = getIndexVertex(x - rif.x, y - rif.y, 5);
            if (idx > 0)
                return "" + idx;
            return "";

        }
        //data una lista di riferimenti ad elementi
        //cerca quali elementi convergono in pt
        public static string[] getConvergentElements(csiObject[] elements, point3D pt, double prec, string excludeName)
        {
            // A null element list gives an empty array rather than null.
            List<string> elems = new List<string>();
            if (!object.Equals(elements, null))
            {
                for (int i = 1; i <= elements.Length; i++)
                {
                    csiElement item = (csiElement)elements[i - 1];
                    if (item.Nome.Equals(excludeName))
                        continue;
                    // Overwrites each item's coords cache with its draw-mode-0 coordinates, so the
                    // caches stay changed after the call.
                    item.coords = item.loadCoords(0);
                    // The start is tested first, so an element whose two ends both meet pt is
                    // listed once, as "I.". Items are matched by Nome against excludeName and must
                    // be csiElement instances.
                    if (item.coords[0].Equal2D(pt, prec))
                        elems.Add("I." + item.getName());
                    else if (item.coords[item.coords.Length - 1].Equal2D(pt, prec))
                        elems.Add("E." + item.getName());

                }
            }

            return elems.ToArray();
        }

        //data una lista di punti2d ritorna lextent lower,upper 
        public static double[] getBounds(point3D[] points)
        {
            double[] real = { 10000000000, 10000000000, -10000000000, -10000000000 };
            foreach (point3D pt in points)
            {
                if (pt.x < real[0])
                    real[0] = pt.x;
                if (pt.x > real[2])
                    real[2] = pt.x;

                if (pt.y < real[1])
                    real[1] = pt.y;
                if (pt.y > real[3])
                    real[3] = pt.y;
            }
            return real;
        }
    }
}
