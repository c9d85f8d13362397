/*
 * Drives the interactive drawing side of the CAD view on top of a VectorDraw document. It finishes
 * polylines and multilines from collected points, asks the user for points, lines, distances,
 * rectangles and selections, inserts and clips blocks, and reacts to mouse and key events. Many
 * methods pass values through shared instance fields rather than parameters: point1, point2, p,
 * p1, objSel, eBlkIns and tooltip are written by one call and read by a later one, and the
 * bDrawing and bSelectObject flags change how mouse events behave. Coordinates given to addBlock
 * and addBlockClipped go through convX/convY, so the global placement from setGlobal must be set
 * first. While a left click is pending during bDrawing, OnMouseMove stretches a preview insert
 * that the left click then replaces with the real object.
 */
using System;
using selbeZa;
using VectorDraw.Professional.Control;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Actions;
using VectorDraw.Professional.vdFigures;
using System.Drawing;
using VectorDraw.Professional.Interfaces;
using System.IO;
using VectorDraw.Render;
using System.Collections.Generic;
using System.Windows.Forms;
using melnoMex;

namespace lorveTro
{
    public partial class edsCADView : IEdsCADView, IEdsDrawView, IEdsView, IDisposable
    {
        #region public functions

        #region action

        /// <summary>
        /// Builds a polyline from the collected Points at dimension 3 and copies the current pen,
        /// fill, hatch and spline settings onto it. It then attaches the pending tooltip and the
        /// current link as label. Returns the new entity handle, or an empty string when
        /// addPolyLine gives null.
        /// </summary>
        public string polyline3DEnd(bool bClose, int SplineFlag)
        {

            ePolyline = addPolyLine(Points, 3);
            if (ePolyline == null)
            {
                return "";
            }

            Entity.setPenStyle(ePolyline, (int)curPenStyle, curLTScale);
            Entity.setPenWidth(ePolyline, PenWidth);

            // bClose maps to polyline flag 1 for closed and 0 for open.
            if (bClose)
                Entity.setPLFlag(ePolyline, 1);
            else
                Entity.setPLFlag(ePolyline, 0);

            // The background fill colour is forced to 0, while fill mode, hatch block, angle and
            // scale follow the view's current settings.
            Entity.setPLFillBkColor(ePolyline, 0);
            Entity.setPLFillMode(ePolyline, getActiveFillMode());
            Entity.setPLHatchBlock(ePolyline, curHatchBlock);
            Entity.setPLHatchAngle(ePolyline, curHatchAngle);
            Entity.setPLHatchScale(ePolyline, curHatchScale);
            Entity.setPLSplineFlag(ePolyline, SplineFlag);
            Entity.setTooltip(ePolyline, tooltip);
            // The tooltip is one-shot: clearing it here keeps the next created entity from
            // inheriting it.
            tooltip = "";
            Entity.setLabel(ePolyline, getLink());
            Entity.invalidate(ePolyline);

            return Entity.getHandle(ePolyline);
        }

        /// <summary>
        /// Same flow as polyline3DEnd, but for a multiline. The style is looked up by the active
        /// multiline style name, PenWidth is used as the scale factor, and the pen colour is the
        /// document's active pen colour. Returns the handle, or an empty string if addMultiLine
        /// gave null.
        /// </summary>
        public string multiline3DEnd(bool bClose, int SplineFlag)
        {

            eMultiline = addMultiLine(Points, 3);
            if (eMultiline == null) {
                return "";
            }


            ((vdMultiline)eMultiline).MultilineStyle = CsiDraw.ActiveDocument.MultilineStyles.FindName(getActiveMLStyle());
            ((vdMultiline)eMultiline).ScaleFactor = PenWidth;
            ((vdFigure)(vdMultiline)eMultiline).PenColor = CsiDraw.ActiveDocument.ActivePenColor;

            Entity.setTooltip(eMultiline, tooltip);
            tooltip = "";
            Entity.setLabel(eMultiline, getLink());
            Entity.invalidate(eMultiline);

            return Entity.getHandle(eMultiline);
        }

        /// <summary>
        /// Sets the 2D placement used by convX/convY, and this overload leaves GlobalOz unchanged.
        /// alfa goes straight into Math.Cos/Math.Sin, so it is in radians.
        /// </summary>
        public void setGlobal(double x, double y, double sc, double alfa)
        {
            GlobalOx = x;
            GlobalOy = y;
            GlobalScala = sc;
            GlobalAlpha = alfa;
        }

        /// <summary>
        /// Copies all five placement values, including the Z offset used by convZ.
        /// </summary>
        public void setGlobal(csiRifInfo rif)
        {
            GlobalOx = rif.x;
            GlobalOy = rif.y;
            GlobalOz = rif.z;
            GlobalScala = rif.sc;
            GlobalAlpha = rif.alfa;
        }

        /// <summary>
        /// The z argument is the literal 0, so GlobalOz is not carried into the returned value.
        /// </summary>
        public csiRifInfo getGlobal()
        {
            return new csiRifInfo(GlobalOx, GlobalOy, 0, GlobalScala, GlobalAlpha);
        }

        /// <summary>
        /// Rotates (x, y) by GlobalAlpha and adds GlobalOx, then multiplies the whole sum by
        /// GlobalScala, so the origin is scaled as well. Example: Ox 10, alpha 0, scale 2 and x 3
        /// gives (10 + 3) * 2 = 26.
        /// </summary>
        private double convX(double x, double y)
        {
            return (GlobalOx + x * Math.Cos(GlobalAlpha) - y * (Math.Sin(GlobalAlpha))) * GlobalScala;
        }

        /// <summary>
        /// Y counterpart of convX. Example: Oy 5, alpha π/2, scale 1 and (x, y) = (2, 0) gives sin
        /// = 1, so the result is 5 + 2 = 7.
        /// </summary>
        private double convY(double x, double y)
        {
            return (GlobalOy + x * (Math.Sin(GlobalAlpha)) + y * Math.Cos(GlobalAlpha)) * GlobalScala;
        }

        /// <summary>
        /// Height is only shifted by GlobalOz; no rotation or scale applies, and x and y are
        /// ignored.
        /// </summary>
        private double convZ(double x, double y, double z)
        {
            return GlobalOz + z;
        }

        /// <summary>
        /// Asks for a selection and, if its first entity is a vdPolyline, returns that polyline's
        /// vertices as point3D and its Label through link. Other selected entities are ignored.
        /// Returns null when nothing is picked or the first pick is not a polyline. With bDelete
        /// set, the polyline is removed only after its vertices have been copied.
        /// </summary>
        public point3D[] selectObjectPolyline(string title, bool bDelete, out string link)
        {
            // link is an out parameter and must be assigned on every path, so it starts empty and
            // stays empty on failure.
            link = "";
            List<point3D> polypoints = new List<point3D>();
            prompt("Seleziona la polilinea:");
            vdSelection objects = null;
            objects = CsiDraw.ActiveDocument.ActionUtility.getUserSelection();
            prompt("");
            if ((objects != null) && objects.Count > 0)
            {
                vdFigure entity = objects[0];

                vdPolyline polyline = entity as vdPolyline;
                if (polyline == null)
                    return null;
                link = polyline.Label;
                // The index runs from 1 to Count and reads i - 1, which visits every vertex in
                // order.
                for (int i = 1; i <= polyline.VertexList.Count; i++)
                {
                    polypoints.Add(new point3D(polyline.VertexList[i - 1].x,
                                               polyline.VertexList[i - 1].y,
                                               polyline.VertexList[i - 1].z));
                }
                if (bDelete)
                    removeItem(entity);

                return polypoints.ToArray();
            }
            return null;
        }

        /// <summary>
        /// Truncates the first two values to integers and hit-tests the active layout with 10 as
        /// the aperture argument. For example, (120.9, 45.2) becomes (120, 45).
        /// </summary>
        public object getEntityFromPOINT(double[] p)
        {
            Point pt = new Point((int)p[0], (int)p[1]);
            return CsiDraw.ActiveDocument.ActionLayout.GetEntityFromPoint(pt, 10, true);
        }

        /// <summary>
        /// Tries a window-polygon selection in the first selection set using only the clicked
        /// point. When that returns null, it falls back to a crossing-window selection. Selection
        /// display is activated afterwards.
        /// </summary>
        private void SelectObjectOnClick(double[] p)
        {
            gPoints pts = new gPoints();
            pts.Add(new gPoint(p[0], p[1]));
            if (CsiDraw.ActiveDocument.Selections[0].Select(RenderSelect.SelectingMode.WindowPolygon, pts) != null)
            {
                activeSelection(true);
            }
            else
            {
                CsiDraw.ActiveDocument.Selections[0].Select(RenderSelect.SelectingMode.CrossingWindowPolygon, pts);
            }
            activeSelection(true);
        }

        /// <summary>
        /// Waits for one user point. Only StatusCode.Success yields [x, y, z]; any other status
        /// gives null.
        /// </summary>
        public double[] getPoint()
        {
            gPoint p;
            switch (CsiDraw.ActiveDocument.ActionUtility.getUserPoint(out p))
            {
                case StatusCode.Success:
                    return new double[3] { p[0], p[1], p[2] };
            }

            return null;
        }

        /// <summary>
        /// Gets a prompted point and shifts its x and y to be relative to the drawing object's base
        /// point, leaving z absolute. Example: base (100, 50) and click (130, 70) give (30, 20, z).
        /// The shifted array is also left in the point1 field.
        /// </summary>
        public double[] getRelativePoint(string label)
        {
            point1 = getPoint(label);
            if (object.Equals(point1, null))
            {
                return null;
            }
            point3D basePoint = getDrawObject().getBasePoint();
            point1[0] -= basePoint.x;
            point1[1] -= basePoint.y;
            return point1;
        }

        /// <summary>
        /// Asks for a second point with a rubber line anchored at point1's x and y, and copies the
        /// returned gPoint into a new three-element array. Returns null when no point is given.
        /// </summary>
        private double[] getLine(double[] point1)
        {
            gPoint graphiccsiPoint = new gPoint(point1[0], point1[1]);
            object ret = CsiDraw.ActiveDocument.ActionUtility.getUserRefPointLine(graphiccsiPoint);
            if (ret != null)
            {
                double[] newpoint = new double[3];
                gPoint newpoint1 = (gPoint)ret;
                newpoint[0] = newpoint1[0];
                newpoint[1] = newpoint1[1];
                newpoint[2] = newpoint1[2];
                return newpoint;
            }
            return null;
        }

        /// <summary>
        /// Returns the user-picked distance from point1. It returns 0 when point1 is null or the
        /// call throws, so a cancel and a zero distance look the same to the caller.
        /// </summary>
        private double getDist(double[] point1)
        {
            double dist = 0;
            if (point1 != null)
            {
                gPoint graphiccsiPoint = new gPoint(point1[0], point1[1]);
                try
                {
                    dist = (double)CsiDraw.ActiveDocument.ActionUtility.getUserDist(graphiccsiPoint);
                }
                catch { }
            }
            return dist;
        }

        /// <summary>
        /// Two-step pick: first a point prompted with label1, then a rubber-line second point
        /// prompted with label2. Returns [x1, y1, x2, y2] with z dropped, or null after clearing
        /// the prompt if either step is cancelled. Both points remain in the point1 and point2
        /// fields.
        /// </summary>
        public double[] getLine(string label1, string label2)
        {
            double[] point2D;

            setMousePointer(0);
            prompt(label1);
            point1 = getPoint();
            if (object.Equals(point1, null))
            {
                prompt("");
                return null;
            }

            prompt(label2);
            point2 = getLine(point1);
            if (object.Equals(point2, null))
            {
                prompt("");
                return null;
            }

            setMousePointer(1);
            prompt("");

            point2D = new double[4] { point1[0], point1[1], point2[0], point2[1] };

            // Any command loop still open is closed with cancelLoop(1) before returning.
            if (isOpenLoops())
            {
                cancelLoop(1);
            }

            return point2D;
        }

        /// <summary>
        /// Picks a start point and reports the distance divided by cUnitsConvert, formatted with at
        /// most two decimals. Example: a raw 1234.5 with cUnitsConvert 1000 prints 1.23.
        /// </summary>
        public void getDist()
        {
            double dist;
            prompt("Calcolo distanza");
            point1 = getPoint();
            dist = getDist(point1) / cUnitsConvert;
            prompt("Distanza: " + dist.ToString("0.##"));
        }

        /// <summary>
        /// Picks a point and replaces its z with the drawing object's getZ at that x, y. When
        /// bRelCoords is set, x and y become relative to the base point; they are then divided by
        /// cUnitsConvert, but z is not. The prompt shows x;y;z, and only x;y go to the clipboard.
        /// Example: base (100, 0), pick (101.5, 2), relative on and factor 1 copy "1.500;2.000".
        /// </summary>
        public void getPosition()
        {
            object point2D = getPoint();
            if (!object.Equals(point2D, null))
            {
                point3D point3 = new point3D(((double[])point2D)[0], ((double[])point2D)[1], ((double[])point2D)[2]);

                point3.ToString();

                csiObject objproduct = getDrawObject();
                point3D basePoint = objproduct.getBasePoint();
                point3.z = objproduct.getZ(point3.x, point3.y, uSdM.m, false);
                if (bRelCoords)
                {
                    point3.x -= basePoint.x;
                    point3.y -= basePoint.y;
                }

                if (cUnitsConvert != 1)
                {
                    point3.x /= cUnitsConvert;
                    point3.y /= cUnitsConvert;
                }

                prompt("Pos: " + point3.x.ToString("0.000")
                    + ";" + point3.y.ToString("0.000")
                    + ";" + point3.z.ToString("0.00"));

                Clipboard.SetText(point3.x.ToString("0.000") + ";" + point3.y.ToString("0.000"));
            }
        }
        #endregion functions2D


        /// <summary>
        /// Sets the foreground colour, then picks two points, the second with a rubber line from
        /// the first. Returns them as a two-element array with z dropped, or null if either pick
        /// gives null.
        /// </summary>
        public point3D[] getObjectLine()
        {
            setColor(csiColor.foreground);
            List<point3D> polypoints = new List<point3D>();

            setMousePointer(0);

            prompt("Primo punto:");
            point1 = getPoint();

            prompt("Secondo punto:");
            point2 = getLine(point1);

            prompt("");

            setMousePointer(1);
            if (point1 == null || point2 == null)
                return null;

            polypoints.Add(new point3D(point1[0], point1[1]));  // non serve il punto 3D
            polypoints.Add(new point3D(point2[0], point2[1]));

            return polypoints.ToArray();
        }



        /// <summary>
        /// Lets the user draw with the document's own polyline command, then reads back the last
        /// entity of the active layout, copies its vertices and deletes it, so the drawn figure
        /// serves only as input. If that last entity is not a polyline, it is still removed and the
        /// array is empty. If the layout has no last entity, the array is also empty.
        /// </summary>
        public point3D[] getObjectPolyline(string message)
        {
            List<point3D> polypoints = new List<point3D>();

            // Polar tracking is switched on only around the command and then set to false, not
            // back to its earlier value.
            CsiDraw.ActiveDocument.PolarTrack = true;
            prompt (message);
            CsiDraw.ActiveDocument.CommandAction.CmdPolyLine("USER");
            prompt("");
            CsiDraw.ActiveDocument.PolarTrack = false;

            vdFigure last = CsiDraw.ActiveDocument.ActiveLayOut.Entities.Last;
            if (last != null)
            {
                vdPolyline polyline = last as vdPolyline;
                if (polyline != null)
                {
                    for (int i = 1; i <= polyline.VertexList.Count; i++)
                    {
                        polypoints.Add(new point3D(polyline.VertexList[i - 1].x,
                                                   polyline.VertexList[i - 1].y,
                                                   polyline.VertexList[i - 1].z));
                    }
                }
                CsiDraw.ActiveDocument.ActiveLayOut.Entities.RemoveItem(last);
                CsiDraw.ActiveDocument.Redraw(true);
            }
            return polypoints.ToArray();
        }

        /// <summary>
        /// Picks a point and hit-tests an entity there, accepting it only when its type matches
        /// obj_type, where 0 accepts any. On success the entity is highlighted and kept in objSel.
        /// On a type mismatch the method returns false, but objSel still holds the rejected,
        /// unhighlighted entity. Entity types not named in the chain are accepted for any obj_type.
        /// </summary>
        private bool cmdSelect2(int obj_type, string parameters)
        {
            // # obj_type:
            // 0: select all
            // 1: line
            // 2: polyline
            // 3: circle
            // 4: text
            // 5: arc

            if (isOpenLoops())
                cancelLoop(1);

            // The previous pick is unhighlighted and the view regenerated, so only one entity
            // appears highlighted at a time.
            if (objSel != null)
            {
                Entity.setHighLight(objSel, 0);
                Entity.invalidate(objSel);
                regenAll();
            }

            setMousePointer(0);
            p = getPoint();
            setMousePointer(1);
            if (object.Equals(p, null))
                return false;

            // An empty point array is treated like a cancel.
            if (p.Length == 0)
                return false;

            objSel = getEntityFromPOINT(p);

            if (objSel == null)
                return false;

            if ((Entity.getType(objSel).Equals(typeLine)))
            {
                if (obj_type != 0 && obj_type != 1) return false;
            }

            else if ((Entity.getType(objSel).Equals(typePolyline)))
            {
                if (obj_type != 0 && obj_type != 2)
                    return false;

            }
            else if ((Entity.getType(objSel).Equals(typeCircle)))
            {
                if (obj_type != 0 && obj_type != 3) return false;

            }
            else if ((Entity.getType(objSel).Equals(typeText)))
            {
                if (obj_type != 0 && obj_type != 4) return false;

            }
            else if ((Entity.getType(objSel).Equals(typeArc)))
            {
                if (obj_type != 0 && obj_type != 5) return false;

            }
            else if ((Entity.getType(objSel).Equals(typeInsert)))
            {
                // Code 6 selects block inserts. A non-empty parameters string further requires the
                // insert's block name to equal it.
                if (obj_type != 0 && obj_type != 6) return false;
                if (parameters != "" &&
                  Entity.getInsertBlockName(objSel) != parameters)
                {
                    return false;
                }
            }

            Entity.setHighLight(objSel, 1);
            Entity.invalidate(objSel);

            return true;
        }

        /// <summary>
        /// Like cmdSelect2, but matches by label instead of entity type. The label must have
        /// exactly two dot-separated parts, and the first must equal obj_type; the second part is
        /// returned as an ID. Example: label "3.42" with obj_type 3 returns 42 and stores the
        /// click, relative to the base point, in selectPoint. Returns 0 on a missing pick, an empty
        /// label or a mismatch; non-numeric parts make Convert.ToInt16 throw.
        /// </summary>
        private int cmdSelect3(int obj_type)
        {
            if (isOpenLoops())
                cancelLoop(1);

            if (objSel != null)
            {
                Entity.setHighLight(objSel, 0);
                Entity.invalidate(objSel);
                regenAll();
            }

            setMousePointer(0);
            p = getPoint();
            setMousePointer(1);
            if (object.Equals(p, null))     // non selezionato
                return 0;

            if (p.Length == 0)
                return 0;

            objSel = (vdFigure)getEntityFromPOINT(p);   // vdFigure objSel

            if (objSel == null)
                return 0;

            string label = Entity.getLabel(objSel);

            if (object.Equals(label, null) || label.Equals(""))
                return 0;

            string[] linkSplit = label.Split('.');
            if (linkSplit.Length != 2)
                return 0;
            if (Convert.ToInt16(linkSplit[0]) != obj_type)
                return 0;

            Entity.setHighLight(objSel, 1);
            Entity.invalidate(objSel);

            point3D basePoint = getDrawObject().getBasePoint();
            selectPoint = new point3D(p[0] - basePoint.x, p[1] - basePoint.y);

            return Convert.ToInt16(linkSplit[1]);
        }

        /// <summary>
        /// Rubber-line pick from pt. The result is kept in point2 and returned, or null on cancel.
        /// </summary>
        public double[] movePoint(double[] pt)       // Spostamento punto end-point riga (sagoma)
        {
            setMousePointer(0);
            point2 = getLine(pt);
            setMousePointer(1);
            return point2;
        }

        /// <summary>
        /// Prompted wrapper around getPoint(); a null label means no prompt is shown or cleared. On
        /// cancel it shows a cancellation message and returns null before the pointer is switched
        /// back.
        /// </summary>
        public double[] getPoint(string label)
        {
            setMousePointer(0);
            if (!object.Equals(label, null))
            {
                prompt(label);
            }
            point1 = getPoint();
            if (object.Equals(point1, null))
            {
                prompt("operazione annullata");
                return null;
            }
            setMousePointer(1);
            if (!object.Equals(label, null))
            {
                prompt("");
            }
            return point1;
        }

        /// <summary>
        /// Runs the RECT command with fill mode set to 0 and reads the last entity's insertion,
        /// width and height as [x, y, x + width, y + height]. Example: insertion (10, 20), width 5
        /// and height 3 give [10, 20, 15, 23]. The temporary rectangle is erased afterwards, and
        /// the fill mode stays at 0.
        /// </summary>
        public double[] getRectangle(string label)
        {
            double[] values = null;
            if (!object.Equals(label, null))
            {
                prompt(label);
            }
            setActiveFillMode(0); // non riempire rettangolo
            if (commandAction("RECT"))
            {
                objSel = getLast();
                values = new double[4];
                values[0] = Entity.getRectInsertion(objSel)[0];
                values[1] = Entity.getRectInsertion(objSel)[1];
                values[2] = (Entity.getRectInsertion(objSel)[0] + Entity.getRectWidth(objSel));
                values[3] = (Entity.getRectInsertion(objSel)[1] + Entity.getRectHeight(objSel));

                Entity.erase(objSel);
                redraw();
            }
            else
            {
                prompt("operazione annullata");
                return null;
            }
            if (!object.Equals(label, null))
            {
                prompt("");
            }

            return values;
        }

        /// <summary>
        /// Picks any entity through cmdSelect2(0, "") and wraps its label in a csiObjectLink.
        /// Returns null, with a message, when nothing is accepted. title must not be null, since
        /// Equals is called on it.
        /// </summary>
        public csiObjectLink selectLinkObject(string title)
        {
            if(!title.Equals(""))
                prompt(title);
            if (!cmdSelect2(0, ""))
            {
                prompt("Oggetto non selezionato");
                return null;
            }
            if (object.Equals(objSel, null))
            {
                return null;
            }
            return new csiObjectLink(Entity.getLabel(objSel));
        }

        /// <summary>
        /// Sums the area of a user selection. Linked entities contribute their product's
        /// getSuperficie; unlinked polylines contribute the absolute value of their area;
        /// everything else adds nothing. A linked entity whose object is not a csiProduct adds
        /// nothing, even if it is a polyline.
        /// </summary>
        public double areaObjects(string title)
        {
            if (!title.Equals(""))
                prompt(title);

            double area = 0.0;

            vdSelection objects = null;
            objects = CsiDraw.ActiveDocument.ActionUtility.getUserSelection();
            prompt("");
            if (objects != null)
            {
                foreach (vdFigure entity in objects)
                {
                    csiObjectLink link = getObjectLink(entity);
                    if (link != null)
                    {
                        csiObject obj = link.getCsiObject(component);
                        csiProduct product = null;
                        try
                        {
                            // The as operator yields null for non-products instead of throwing.
                            product = obj as csiProduct;
                        }
                        catch { }

                        if (product != null)
                            area += product.getSuperficie();
                    }
                    else if (entity.GetType().Name.Equals(edsCADView.typePolyline))
                        area += Math.Abs(((vdPolyline)entity).Area());
                }
            }
            return area;
        }

        /// <summary>
        /// bSelectObject is raised only while the SELECT command runs, which makes
        /// OnRightMouseButtonDown ignore right clicks during it.
        /// </summary>
        public bool selectObjects()
        {
            bSelectObject = true;
            bool bret = commandAction("SELECT");
            bSelectObject = false;
            return bret;
        }

        /// <summary>
        /// Returns the links of the selected entities that have one and skips unlinked entities. A
        /// cancelled selection gives an empty array, not null.
        /// </summary>
        public csiObjectLink[] selectLinkObjects(string title)
        {
            if (!title.Equals(""))
                prompt(title);
            List<csiObjectLink> links = new List<csiObjectLink>();

            vdSelection objects = null;
            objects = CsiDraw.ActiveDocument.ActionUtility.getUserSelection();
            prompt("");
            if (objects != null)
            {
                foreach (vdFigure entity in objects)
                {
                    csiObjectLink link = getObjectLink(entity);
                    if (link != null)
                        links.Add(link);
                }
            }
            return links.ToArray();
        }

        /// <summary>
        /// Gets an ID from the picked entity's label through cmdSelect3 and loads that object from
        /// the component by its ID field. Any result of 0 or less gives null.
        /// </summary>
        public csiObject selectObject(string title, int ot_type)
        {
            if (!title.Equals(""))
                prompt(title);
            int id = cmdSelect3(ot_type);
            if (id > 0)
            {
                return component.getObject(ot_type, "ID", id.ToString());
            }
            return null;
        }

        public void exportDTM()
        {
            // Every argument is "USER", so all values come from the user during the write-block
            // command.
            CsiDraw.ActiveDocument.CommandAction.CmdWriteBlock("USER", "USER", "USER");
        }

        public void importDTM()
        {
        }

        private object findBlock(string name)
        {
            return CsiDraw.ActiveDocument.Blocks.FindName(name);
        }

        private object loadBlock(string filename, bool bRedefine)
        {
            return CsiDraw.ActiveDocument.Blocks.AddFromFile(filename, bRedefine);
        }

        /// <summary>
        /// Finds the block by its file name without folder or extension, loading it from the full
        /// name if absent; for example, lib/door.dxf is looked up as door. It then adds an insert
        /// at point's x and y with the given scales and rotation to the active layout.
        /// </summary>
        private object insertBlock(object point, string blockname, double xscale, double yscale, double rotation)
        {
            vdBlock block = (vdBlock)findBlock(Path.GetFileNameWithoutExtension(blockname));
            if (block == null)
            {
                block = (vdBlock)loadBlock(blockname, false);
            }
            vdInsert insert = new vdInsert(CsiDraw.ActiveDocument);
            insert.InsertionPoint = new gPoint(((double[])point)[0], ((double[])point)[1]);
            insert.Block = block;
            insert.Xscale = xscale;
            insert.Yscale = yscale;
            insert.Rotation = rotation;

            CsiDraw.ActiveDocument.ActiveLayOut.Entities.Add(insert);

            return (object)insert;
        }

        /// <summary>
        /// Forwards to the full overload with an empty string and false for the two extra
        /// parameters.
        /// </summary>
        public string addBlock3d(double x, double y, double z, string blockName, double xscale, double yscale, double angle)
        {
            return addBlock3d(x, y, z, blockName, xscale, yscale, angle, "", false);
        }

        /// <summary>
        /// Inserts a block at (x, y) converted through convX/convY, with both scales multiplied by
        /// GlobalScala; angle is passed as is, without adding GlobalAlpha. The insert is kept in
        /// eBlkIns for addAttrib, takes and clears the pending tooltip, and gets the current link
        /// as label. Returns the handle, or an empty string for an empty name or a null insert.
        /// </summary>
        public string addBlock(double x, double y, string blockName, double xscale, double yscale, double angle)
        {
            if (blockName == "")
                return "";
            p1[0] = convX(x, y);
            p1[1] = convY(x, y);

            eBlkIns = insertBlock(p1, blockName, xscale * GlobalScala, yscale * GlobalScala, angle);
            if (object.Equals(eBlkIns, null))
                return "";
            Entity.setTooltip(eBlkIns, tooltip);
            tooltip = "";
            Entity.setLabel(eBlkIns, getLink());
            Entity.invalidate(eBlkIns);
            return Entity.getHandle((vdInsert)eBlkIns);
        }

        /// <summary>
        /// Explodes a block against a clipping polygon instead of inserting it. Lines are clipped
        /// and added as separate lines, while circles and texts are added only when their bounding
        /// box is inside the boundary. The block is found by bare name or loaded with redefinition,
        /// and the method returns false only for an empty name or a block that cannot be obtained.
        /// </summary>
        public bool addBlockClipped(double xo, double yo, string blockName, double xscale, double yscale, double angle, point3D[] boundary)
        {
            if (blockName == "")
                return false;

            string blockname = Path.GetFileNameWithoutExtension(blockName);

            p1_3D[0] = convX(xo, yo);
            p1_3D[1] = convY(xo, yo);
            p1_3D[2] = 0;

            object blkLine;
            double[] bb;

            Polygon clipper = new Polygon(boundary);       //definisce la poligonale di taglio in base al poligono di input

            Polygon objBoundbox = new Polygon();

            object objLoaded = findBlock(blockname);

            if (object.Equals(objLoaded, null))
            {
                objLoaded = loadBlock(blockName, true);
            }
            if (object.Equals(objLoaded, null))
            {
                return false;
            }

            bb = Entity.getBoundingBox(objLoaded);

            // Iteration uses getBlockStart and then repeated getBlockNext on the same block
            // object, so the walk position is held between calls rather than passed in.
            blkLine = Entity.getBlockStart(objLoaded);

            // smembra il BLOCCO e applica ad ogni linea la funzione linecut
            while (!object.Equals(blkLine, null))
            {
                double clipx1, clipy1, clipx2, clipy2;
                if ((Entity.getType(blkLine).Equals(typeLine)))
                {
                    p1 = Entity.getLineStartPoint(blkLine);
                    p2 = Entity.getLineEndPoint(blkLine);

                    // Block-local end points are shifted by (xo, yo) into boundary space. clip
                    // returns null when the line lies wholly outside, otherwise the clipped x1,
                    // y1, x2, y2.
                    double[] cuttedLine = clipper.clip(xo + p1[0], yo + p1[1], xo + p2[0], yo + p2[1]);

                    // Line is outside clipping boundary
                    if (object.Equals(cuttedLine, null))
                    {
                        blkLine = Entity.getBlockNext(objLoaded);
                        continue;
                    }

                    clipx1 = cuttedLine[0];
                    clipy1 = cuttedLine[1];
                    clipx2 = cuttedLine[2];
                    clipy2 = cuttedLine[3];

                    // Clipped points are then mapped through the global placement like any other
                    // drawing coordinate.
                    p1[0] = convX(clipx1, clipy1);
                    p1[1] = convY(clipx1, clipy1);
                    p2[0] = convX(clipx2, clipy2);
                    p2[1] = convY(clipx2, clipy2);

                    objSel = addLine(p1, p2);
                    if (object.Equals(objSel, null))
                    {
                        continue;
                    }
                }
                else if ((Entity.getType(blkLine).Equals(typeCircle)))
                {
                    p1 = Entity.getCircleCenterPoint(blkLine);

                    bb = Entity.getBoundingBox(blkLine);
                    objBoundbox = new Polygon();
                    // The box takes bb as [xmin, ymin, xmax, ymax], shifted by (xo, yo), and is
                    // passed as a corner plus width and height.
                    objBoundbox.setRectangle(xo + bb[0], yo + bb[1], bb[2] - bb[0], bb[3] - bb[1]);

                    if (objBoundbox.isInternal(clipper))
                    {
                        // The centre is the converted insertion p1_3D plus the block-local offset,
                        // with no rotation or scaling applied to the centre or radius.
                        addCircle(p1_3D[0] + p1[0], p1_3D[1] + p1[1], Entity.getCircleRadius(blkLine));
                    }
                }
                else if (Entity.getType(blkLine).Equals(typeText))
                {
                    p1 = Entity.getTextInsertion(blkLine);

                    bb = Entity.getBoundingBox(blkLine);
                    objBoundbox.setRectangle(xo + bb[0], yo + bb[1], bb[2] - bb[0], bb[3] - bb[1]);

                    if (objBoundbox.isInternal(clipper))
                    {
                        addText(p1_3D[0] + p1[0], p1_3D[1] + p1[1], Entity.getTextString(blkLine), Entity.getTextHeight(blkLine));
                    }
                }
                blkLine = Entity.getBlockNext(objLoaded);
            }

            return true;
        }

        /// <summary>
        /// Loads the file as a block with redefinition and reports whether its bounding box starts
        /// at x = 0 and y = 0. For example, (0, 0, 5, 5) passes and (1, 0, 5, 5) fails. The block
        /// is erased in both cases, and a file that does not load counts as passing.
        /// </summary>
        public bool checkInsbase(string filename)
        {
            object obj = loadBlock(filename, true);

            if (!object.Equals(obj, null))
            {
                double[] bb = Entity.getBoundingBox(obj);

                if (bb[0] != 0 || bb[1] != 0)
                {
                    Entity.erase(obj);
                    return false;
                }
                Entity.erase(obj);
            }
            return true;
        }

        /// <summary>
        /// Sets an attribute on the insert last created by addBlock and does nothing when there is
        /// none.
        /// </summary>
        public void addAttrib(string tag, string Value)
        {
            if (!object.Equals(eBlkIns, null))
                Entity.setInsertAttribTagValue(eBlkIns, tag, Value);
        }
        public string getXRefPath(string blockName)
        {
            int i = 1;
            while (i <= CsiDraw.ActiveDocument.Blocks.Count)
            {
                if (CsiDraw.ActiveDocument.Blocks[i - 1].Name.Equals(blockName))
                    throw new Exception("getXRefPath");

                return "?";
            }
            return "";
        }

        #endregion


        #region evento mouse

        public void OnRightMouseButtonDown(double xpos, double ypos)
        { // kill your command but mantain your drawing session.
            // Right clicks are ignored while selectObjects runs.
            if (bSelectObject) return;

            bCmdLoop = false;
            try
            {
                // If cancelLoop throws, the method returns at once, leaving bDrawing and the
                // preview insert untouched.
                cancelLoop(0);
            }
            catch
            {
                return;
            }

            // A placement in progress is abandoned by erasing the preview insert and dropping the
            // reference.
            if (bDrawing)
            {
                bDrawing = false;
                if (!object.Equals(eBlkIns, null))
                {
                    Entity.erase(eBlkIns);
                    eBlkIns = null;
                }
            }

            prompt("");
        }


        /// <summary>
        /// While bDrawing, a left click finishes a placement from point1 to the click: the preview
        /// is erased and csiObj gets that segment. Without bComplete, the object is checked for
        /// insertion and added directly, or the check status is shown. With bComplete, a data
        /// editor opens preset with the object, which is added only on OK. Outside drawing the
        /// click selects at the raw position, unless drawmode is 1, in which case the last point is
        /// used.
        /// </summary>
        public void OnLeftMouseButtonDown(double xpos, double ypos)
        {
            if (bDrawing)
            {
                if (isOpenLoops()) cancelLoop(1);
                bDrawing = false;
                Entity.erase(eBlkIns);
                Entity.invalidate(eBlkIns);

                if (!bComplete)
                {
                    csiObj.setLocation(getCsiDrawMode(), point1[0],point1[1],0, xpos,ypos,0);
                    csiCheck check = csiObj.getCheck(csiObject.checkMode.insert);
                    if (!check.bResult)
                    {
                        MessageBox.Show("Impossibile inserire l'elemento: "+check.status);
                        this.redraw();
                        return;
                    }
                    component.addNewObject(csiObj);
                    csiObj.draw(new csiDrawMode( this, drawmode, true, true));
                    redraw();
                    return;
                }
                else
                {
                frmDataEditor frm = new frmDataEditor();
                frm.config = new frmDataEditor.Config(this.component, csiObj.csiType());
                frm.index = 0;
                frm.IsNew = true;
                frm.defaultCsiObject = csiObj;
                csiObj.setLocation(getCsiDrawMode(), point1[0], point1[1], 0, xpos, ypos, 0);

                if (frm.ShowDialog() == DialogResult.OK)
                {
                    component.addNewObject(csiObj);
                    csiObj.draw(new csiDrawMode(this, drawmode, true, true));
                }
            }
                return;
            }

            p1[0] = xpos;
            p1[1] = ypos;

            if (drawmode != 1)
            {
                SelectObjectOnClick(p1);
                return;
            }

            if (drawmode == 1)
            {
                SelectObjectOnClick(getLastPoint());
            }
        }

        /// <summary>
        /// While placing, the preview insert follows the cursor: its x-scale is the distance from
        /// point1 and its rotation the angle from point1 in radians. Example: point1 (0, 0) and
        /// cursor (3, 4) give scale 5 and rotation atan2(4, 3) ≈ 0.927.
        /// </summary>
        public void OnMouseMove(double x, double y, int button, int shift)
        {
            if (bDrawing)
            {
                Entity.setInsertXScale(eBlkIns, (double)Math.Sqrt(Math.Pow(x - point1[0], 2) + Math.Pow(y - point1[1], 2)));
                Entity.setInsertRotation(eBlkIns, (double)Math.Atan2(y - point1[1], x - point1[0]));
                Entity.invalidate(eBlkIns);
                redraw();
            }
        }


        public void OnMouseDown(short button, double xpos, double ypos)
        {
            // Clicks are ignored while a command loop is open. Button 1 is left, 2 is right, and
            // other codes do nothing.
            if (isOpenLoops()) return;

            if (button == 1) OnLeftMouseButtonDown(xpos, ypos);
            else if (button == 2) OnRightMouseButtonDown(xpos, ypos);
        }

        public void OnKeyPress(short keyAscii)
        {
            // esc key
            if (keyAscii == 27)
            {
                bDrawing = false;
                bExecuteCommand = false;
                cancelLoop(0);
                clearSelection(true);
                prompt("");
            }

            // u or U repeats the last command with its stored description and command.
            if (keyAscii == 117 || keyAscii == 85)       // u key
            {
                if (lastCommand != null)
                {
                    executeCommand(lastCommand.descrizione, lastCommand.command);
                }
            }
            else if (keyAscii == 1)       // ctrl^+A key
            {
                // Ctrl+A changes beam alignment only during the CmdLineBeam job.
                if ("CmdLineBeam".Equals(this.activeJobType))
                {
                    // beamAlign cycles through 0 to 8 and wraps to 0; each step offsets the beam
                    // start by half of beamTick in x, y or both. Example: beamTick 30 at step 5
                    // gives (-15, -15).
                    beamAlign++;
                    if (beamAlign > 8)
                        beamAlign = 0;
                    switch (beamAlign)
                    {
                        case 0: //centro
                            beamAlignX = 0;
                            beamAlignY = 0;
                            break;
                        case 1: //sinistra
                            beamAlignX = -beamTick / 2;
                            beamAlignY = 0;
                            break;
                        case 2: //destra
                            beamAlignX = beamTick / 2;
                            beamAlignY = 0;
                            break;
                        case 3: // sotto
                            beamAlignX = 0;
                            beamAlignY = -beamTick / 2;
                            break;
                        case 4: // sopra
                            beamAlignX = 0;
                            beamAlignY = beamTick / 2;
                            break;
                        case 5://sotto-sinistra
                            beamAlignX = -beamTick / 2;
                            beamAlignY = -beamTick / 2;
                            break;
                        case 6://sopra-destra
                            beamAlignX = beamTick / 2;
                            beamAlignY = beamTick / 2;
                            break;
                        case 7://sotto-destra
                            beamAlignX = beamTick / 2;
                            beamAlignY = -beamTick / 2;
                            break;
                        case 8://sopra-sinistra
                            beamAlignX = -beamTick / 2;
                            beamAlignY = beamTick / 2;
                            break;
                    }
                    // The shifted start goes into beamCurPoint, and beamCancel is set before
                    // cancelLoop(0) stops the current loop.
                    beamCurPoint[0] = beamFirstPoint[0] + beamAlignX;
                    beamCurPoint[1] = beamFirstPoint[1] + beamAlignY;
                    beamCancel = true;
                    cancelLoop(0);
                }
            }
        }

        /// <summary>
        /// Picks a point and, for each polyline in selection set 1, looks for a grip there. When
        /// the linked object implements ICsiPolyline and checkOperation returns an empty string,
        /// vertex index + 1 is removed from both the object and the entity, and an undo entry is
        /// pushed. A non-empty answer is shown as a message. An entity with no linked object ends
        /// the method.
        /// </summary>
        public void removeVertex()
        {
            double[] p = getPoint("Seleziona il vertice da eliminare:");
            if (object.Equals(p, null)) return;
            int index = -1;
            object entity;
            for (int i = 1; i <= getSelectionCount(1); i++)
            {
                entity = (vdFigure)getSelection(1, i);
                if (Entity.getType(entity) != typePolyline)
                    continue;

                if (getGripFromPOINT(p, out entity, out index))
                {
                    csiObject obj = getCsiObject2(entity);
                    if (object.Equals(obj, null))
                    {
                        return; // non cedere vertice
                    }

                    // The object must implement ICsiPolyline, found by interface name through
                    // reflection, for any vertex to be removed.
                    if (!object.Equals(obj.GetType().GetInterface("ICsiPolyline"), null))
                    {
                        csiDrawMode drawMode = getCsiDrawMode();
                        string resp = ((ICsiPolyline)obj).checkOperation(drawMode, csiPolylineOperation.rOpRemoveVertex);
                        if (resp.Equals(""))
                        {
                            point3D pt1, pt2;
                            pt1 = ((ICsiPolyline)obj).getVertex(index);
                            pt2 = ((ICsiPolyline)obj).getVertex(index + 1);
                            ((ICsiPolyline)obj).removeVertex(index + 1);
                            Entity.removePLineVertex(entity, index + 1);
                            csiUndoCommand undoCommand = new csiUndoCommand(component, "Ripristina vertice di " + obj.objectName() + "(" + obj.getName() + ")", "Elimina vertice di " + obj.objectName() + "(" + obj.getName() + ")", typeUndoCommand.PopVertex, obj);
                            undoCommand.index = index;

                            // The undo entry stores the index and the offset from the vertex at
                            // index to the removed one. Example: vertices (0, 0) and (2, 1) store
                            // dx 2 and dy 1.
                            undoCommand.dx = pt2.x - pt1.x;
                            undoCommand.dy = pt2.y - pt1.y;
                            undoCommand.drawmode = drawMode;

                            undoList.push(undoCommand);
                            Entity.invalidate(entity);
                            obj.redraw(drawMode);
                            redraw();
                        }
                        else
                        {
                            csiActionCommand.ShowMessage(component,this,resp);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
