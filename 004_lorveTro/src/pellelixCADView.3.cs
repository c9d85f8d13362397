/*
 * Carries out drawing operations for edsCADView on a VectorDraw document. It places project
 * objects, sections and views interactively, creates topographic points from selected figures, and
 * builds 3D entities: faces, boxes, cylinders, swept and extruded solids, polyfaces and block
 * inserts. Most creation methods convert input coordinates with convX/convY/convZ, let VectorDraw
 * create the entity, then stamp it with the pending tooltip and the current link label. The
 * tooltip is cleared after use, so it applies to one entity only. The multiline3D and polyline3D
 * builders share the Points buffer and the nPoints counter: a Start call sizes the buffer, Add
 * calls fill it row by row, and the single-argument End overloads forward to their two-argument
 * versions with 0.
 */
using System;
using System.Collections.Generic;
using selbeZa;
using System.Windows.Forms;
using System.Diagnostics;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.Control;
using VectorDraw.Geometry;
using VectorDraw.Render;
using VectorDraw.Actions;
using VectorDraw.Professional.vdCommandLine;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Serialize;
using System.Drawing.Text;
using VectorDraw.Professional.Constants;
using melnoMex;
using System.Runtime.InteropServices;
using System.IO;
using System.Linq;

namespace lorveTro
{
    // il problema è che vettori e matrici sono gestiti in modo diverso tra C e .NET
    // in C# un vettore è un oggetto per cui essendo un reference (*) è passato come REF
    // quindi non posso definire un vettore double x[] come OUT o RESULT
    // devo per forza tornare il vettore con un return x;
    // mentre con i vettori è garantita la dimensionalità delle matrici 
    // questa può eccedere anche le dimensioni effettive utilizzate
    // quindi bisogna garantarsi solo di avere il numero esatto di elementi
    public partial class edsCADView : IEdsCADView
    {
        /// <summary>
        /// Starts interactive placement of csiObj as a block. It stores csiObj and bComplete in
        /// fields, sends a simulated click to the drawing control, prompts for a base point and
        /// inserts the object's block reference there. bDrawing is set only after an insert, so a
        /// cancelled pick leaves it unchanged.
        /// </summary>
        public void insertNewObjectByBlock(csiObject csiObj, bool bComplete)
        {
            this.csiObj = csiObj;
            this.bComplete = bComplete;

            // simula un clic del tasto sinistro del mouse
            mouse_event(6, CsiDraw.Left + CsiDraw.Width / 2, CsiDraw.Top + CsiDraw.Height / 2, 0, 0);

            // messaggio sulla riga di comando
            prompt(csiObj.objectName() + ": Selezionare punto base");

            // attende la scelta di un punto
            point1 = this.getPoint();
            // getPoint returns null when no point is chosen. Nothing is inserted, but csiObj and
            // bComplete keep their new values.
            if (point1 == null) return;

            // The block reference is chosen by the current drawmode, and the insert is reordered
            // with changeOrder(eBlkIns, 1), the same call addBlock3d makes when bSfondo is set.
            eBlkIns = insertBlock(point1, csiObj.getBlockRef(drawmode), 1, csiObj.getBlockInsert(0)[1], 0);
            changeOrder(eBlkIns, 1);
            bDrawing = true;
        }

        /// <summary>
        /// Inserts a section interactively. It picks a start point and a line end, stores them as
        /// the section location, validates the insertion with getCheck and registers the object. It
        /// then collects the labelled project entities inside a window between the two points and
        /// saves them, ordered, via saveElements. The mouse pointer is restored on both exits, but
        /// activeJobType is cleared only after getLine returns.
        /// </summary>
        public void insertNewSection(csiObject csiObj)
        {
            this.csiObj = csiObj;
            this.setFocus();
            setMousePointer(0);
            // Object snap follows what the object asks for in the current draw mode.
            setOSSnap(csiObj.osnapmode(this.getCsiDrawMode()));
            activeJobType = "CmdLine"; //16/05/2002 aggiunto CmdLine

            point1 = getPoint();
            if (point1 == null)
            {
                setMousePointer(1);
                return;
            }

            point2 = getLine(point1);
            activeJobType = ""; //16/05/2002 aggiunto NULL
            setMousePointer(1);

            // z is fixed at 0 for both ends, so the stored section location is planar.
            csiObj.setLocation(this.getCsiDrawMode(), point1[0], point1[1], 0, point2[0], point2[1], 0);

            // inserisce la sezione
            csiCheck ck = csiObj.getCheck(csiObject.checkMode.insert);

            // A null check result is a programming error in the object class; the assertion
            // surfaces it before ck is dereferenced.
            Trace.Assert(ck != null, "l'oggetto " + csiObj.objectName() + " non ha implementato la getCheck()!");

            // When the check fails, ck.status is shown to the user and the method returns after a
            // redraw without registering the object.
            if (!ck.bResult)
            {
                MessageBox.Show("Impossibile inserire l'elemento: " + ck.status);
                redraw();
                return;
            }

            // Past this point the object must be a csiSection; any other type throws on the
            // cast.
            csiSection csiSec = (csiSection)csiObj;
            // Registration happens before element collection, so the section is in the component
            // even if the selection finds nothing.
            component.addNewObject(csiObj);

            // aggiorna il vettore delle selezioni
            double[] oBox = new double[6];

            // solitamente le sezioni variano in orizzontale (angolo zero)
            if (point2[1] == point1[1]) point2[1] += 10;

            // se angolo maggiore a 90
            if (point2[0] == point1[0]) point2[0] += 10;

            // The adjustments above run after setLocation, so they only widen the selection window
            // and never change the stored location. For example, point1 (0,5) and point2 (100,5)
            // give a window up to (100,15), which has a non-zero height.
            object oSel = addSelection("Sezione");
            selectSelection(oSel, "C", point1, point2);

            List<int> filter = csiSec.getFilter();

            List<selbeZa.csiObjectInSelection> oSelez = new List<csiObjectInSelection>();

            // Selection items are indexed from 1 to getSelectionCount inclusive, and the count is
            // read again on each iteration.
            for (int nCount = 1; nCount <= getSelectionCount(oSel); nCount++)
            {
                object objSel = getSelection(oSel, nCount);
                // Only labels of the form "type.index" are considered; labels with no dot or with
                // more than one dot are skipped. Both parts go through Convert.ToInt16, so they
                // must be integers within Int16 range.
                string[] csiName = edsCADView.Entity.getLabel(objSel).Split('.');
                if (csiName.Length == 2)
                {
                    int indOT = Convert.ToInt16(csiName[0]);

                    // The section's filter decides which object types count; entities of other
                    // types are ignored.
                    if (filter.Contains(indOT))
                    {
                        bool bInserisce = true;

                        int indObj = Convert.ToInt16(csiName[1]);
                        double distance = 0;

                        // Distance runs from the centre of the entity's bounding box to the
                        // section's X,Y. Indexes 0 and 2 are taken as the x extremes and 1 and 3
                        // as the y extremes. For example, box (0,0,4,2) has centre (2,1), and a
                        // section at (2,4) gives distance 3.
                        oBox = edsCADView.Entity.getBoundingBox(objSel);
                        double xm = (oBox[2] + oBox[0]) / 2;
                        double ym = (oBox[3] + oBox[1]) / 2;
                        distance = Math.Sqrt(Math.Pow(xm - csiSec.X, 2) + Math.Pow(ym - csiSec.Y, 2));
                        selbeZa.csiObjectInSelection os = new csiObjectInSelection(component.getObject(indOT).objectName(), indOT, indObj, distance);

                        // One object can be drawn by several entities. Duplicates by ot_type and
                        // objID are dropped, so the first entity found sets the object's distance.
                        foreach (csiObjectInSelection o in oSelez)
                        {
                            if (os.ot_type == o.ot_type && os.objID == o.objID)
                            {
                                bInserisce = false;
                                break;
                            }
                        }
                        if (bInserisce) oSelez.Add(os);
                    }
                }
            }
            // Sorting uses csiObjectInSelection's own comparison before the array goes to
            // saveElements.
            oSelez.Sort();
            csiSec.saveElements(oSelez.ToArray());
            // The temporary selection set is removed before the section is drawn.
            removeSelection(oSel);
            csiObj.draw(new selbeZa.csiDrawMode(this, drawmode, true, true));
            redraw();
        }

        /// <summary>
        /// Opens the insert-view dialog and, on OK, creates a csiVista for the chosen object and
        /// draws it. The view is placed at a picked point or at the dialog's X,Y, with the dialog's
        /// draw mode, view mode, scales and rotation.
        /// </summary>
        public void insertView()
        {
            frmInsertView frmIns = new frmInsertView();
            frmIns.component = component;
            if (frmIns.ShowDialog() == DialogResult.OK)
            {
                double[] point = new double[2];
                double x = 0;
                double y = 0;
                // With bInsertion the location comes from a user pick, and the prompt is cleared
                // afterwards. Otherwise the dialog coordinates are copied into point.
                if (frmIns.bInsertion)
                {
                    point = getPoint("Seleziona punto di inserimento:");
                    if (point != null)
                    {
                        x = point[0];
                        y = point[1];
                    }
                    prompt("");
                }
                else
                {
                    x = frmIns.X;
                    y = frmIns.Y;
                    point[0] = x;
                    point[1] = y;
                }

                csiObject csiObj = frmIns.csiObj;
                if (csiObj != null)
                {
                    // Draw mode and view mode are passed on as their string forms.
                    string dm = frmIns.drawmode.ToString();
                    string vm = frmIns.viewmode.ToString();
                    // creo l'oggetto vista
                    csiVista csiVis = csiVista.add(component, csiObjDraw.getLink(), csiObj.objectName(), csiObj.ID, csiObj.getVarS("Nome"), dm, vm, point[0],
                        point[1], frmIns.scalaX, frmIns.scalaY, frmIns.rotation);

                    // csiVista.add may return null, in which case nothing is drawn.
                    if (csiVis != null) csiVis.draw(this.getCsiDrawMode());
                }
            }
        }

        /// <summary>
        /// Creates topographic points whose elevation is read from the terrain. For each selected
        /// figure, a linked product contributes its stored coordinates and an unlinked figure
        /// contributes its grip points. An empty title skips the prompt, and nothing happens
        /// without a selection or a terrain object.
        /// </summary>
        public void quotaObjects(string title)
        {
            if (!title.Equals("")) prompt(title);

            vdSelection selection = CsiDraw.ActiveDocument.ActionUtility.getUserSelection();

            prompt("");

            if (selection == null) return;
            // restituisce il terreno
            csiTerritorio csiTer = (csiTerritorio)component.getTerritorio();
            // se non c'è il terreno
            if (csiTer == null) return;

            // oCount counts attempted points, so the full document redraw runs once at the end and
            // only when at least one point was attempted.
            int oCount = 0;
            foreach (VectorDraw.Professional.vdPrimaries.vdFigure fig in selection)
            {
                double x;
                double y;

                csiObjectLink csiObj = getObjectLink(fig);

                // se sono oggetti di progetto (e sono sicuro che l'hanno caricato)
                if (csiObj != null)
                {
                    csiObject csiOT = csiObj.getCsiObject(component);
                    csiProduct csiPro = null;
                    try
                    {
                        csiPro = csiOT as csiProduct;
                    }
                    catch
                    {
                    }

                    if (csiPro != null)
                    {
                        // Coordinates are reloaded from the product before use; a null or empty
                        // result skips the figure.
                        csiPro.coords = csiPro.loadCoords(0);
                        if (csiPro.coords == null || csiPro.coords.Length == 0) continue;
                        foreach (point3D pt in csiPro.coords)
                        {
                            x = pt.x;
                            y = pt.y;

                            // Only the plan position is kept. z is replaced by csiTer.getZ at that
                            // position with unit uSdM.m, and each created point is redrawn
                            // individually.
                            object oPunto = csiPuntoTopografico.add(component, "", new point3D(pt.x, pt.y, csiTer.getZ(x, y, uSdM.m, true)));
                            if (oPunto != null) (oPunto as csiObject).redraw();
                            oCount++;
                        }
                    }
                }
                else
                {
                    // Every grip point of an unlinked figure becomes one topographic point, its z
                    // again taken from the terrain.
                    VectorDraw.Geometry.gPoint[] gPts = fig.GetGripPoints();
                    foreach (VectorDraw.Geometry.gPoint gPt in gPts)
                    {
                        x = gPt.x;
                        y = gPt.y;

                        object oPunto = csiPuntoTopografico.add(component, "", new point3D(x, y, csiTer.getZ(x, y, uSdM.m, true)));
                        if (oPunto != null) (oPunto as csiObject).redraw();
                        oCount++;
                    }
                }
            }
            if (oCount > 0) CsiDraw.ActiveDocument.Redraw(true);
        }

        /// <summary>
        /// Starts a multiline: resets nPoints, allocates Points with max rows of x, y, z and sets
        /// the fill. Points is never grown, so at most max calls to multiline3DAdd may follow.
        /// </summary>
        public void multiline3DStart(csiColor brushColor, string brushHatch, int max)
        {
            nPoints = 0;
            Points = new double[max, 3];
            this.setFill(brushColor, brushHatch, 255);
        }

        /// <summary>
        /// Stores the converted point in the next row. convX and convY take both x and y, and convZ
        /// also takes z.
        /// </summary>
        public void multiline3DAdd(double x, double y, double z)
        {
            Points[nPoints, 0] = this.convX(x, y); Points[nPoints, 1] = this.convY(x, y); Points[nPoints, 2] = this.convZ(x, y, z);
            nPoints++;
        }

        /// <summary>
        /// Forwards to the two-argument overload with 0.
        /// </summary>
        public string multiline3DEnd(bool bClose)
        {
            return this.multiline3DEnd(bClose, 0);
        }

        /// <summary>
        /// Same buffer setup as multiline3DStart. The two builders share Points and nPoints, so one
        /// must finish before the other starts.
        /// </summary>
        public void polyline3DStart(csiColor brushColor, string brushHatch, int max)
        {
            nPoints = 0;
            Points = new double[max, 3];
            this.setFill(brushColor, brushHatch, 255);
        }

        /// <summary>
        /// Appends a converted vertex; more than max calls between Start and End run past the end
        /// of the array and throw.
        /// </summary>
        public void polyline3DAdd(double x, double y, double z)
        {
            Points[nPoints, 0] = this.convX(x, y); Points[nPoints, 1] = this.convY(x, y); Points[nPoints, 2] = this.convZ(x, y, z);
            nPoints++;
        }

        /// <summary>
        /// Forwards to the two-argument overload with 0.
        /// </summary>
        public string polyline3DEnd(bool bClose)
        {
            return polyline3DEnd(bClose, 0);
        }

        /// <summary>
        /// Builds a six-faced solid from 3D faces. In plan it is an l by w rectangle, rotated by a
        /// degrees about (x,y), with its base at z. The top sits at z+h1 along the edge through the
        /// origin corner and at z+h2 along the far edge, so it slopes when h1 and h2 differ. Input
        /// coordinates are used as given, without convX/convY.
        /// </summary>
        public void addTrapezio3D(double x, double y, double z, double l, double w, double h1, double h2, double a)
        {
            point3D o1 = new point3D();
            point3D o2 = new point3D();
            point3D o3 = new point3D();
            point3D o4 = new point3D();
            point3D t1 = new point3D();
            point3D t2 = new point3D();
            point3D t3 = new point3D();
            point3D t4 = new point3D();
            face3D w1 = new face3D();
            // Plan corners are (0,0), (l,0), (l,w) and (0,w), rotated by ar and shifted to (x,y).
            // For example, a=90 and l=2 put o2 at (x, y+2). The terms multiplied by 0 keep the
            // same formula shape for every corner.
            double ar = a * Math.PI / 180;
            double p_xd;
            double p_yd;
            o1.set(x, y, z);
            p_xd = x + l * Math.Cos(ar) - 0 * Math.Sin(ar);
            p_yd = y + l * Math.Sin(ar) + 0 * Math.Cos(ar);
            o2.set(p_xd, p_yd, z);
            p_xd = x + l * Math.Cos(ar) - w * Math.Sin(ar);
            p_yd = y + l * Math.Sin(ar) + w * Math.Cos(ar);
            o3.set(p_xd, p_yd, z);
            p_xd = x + 0 * Math.Cos(ar) - w * Math.Sin(ar);
            p_yd = y + 0 * Math.Sin(ar) + w * Math.Cos(ar);
            o4.set(p_xd, p_yd, z);

            // t1..t4 lie above o1..o4; t1 and t4 take h1, while t2 and t3 take h2.
            p_xd = x + 0 * Math.Cos(ar) - 0 * Math.Sin(ar);
            p_yd = y + 0 * Math.Sin(ar) + 0 * Math.Cos(ar);
            t1.set(p_xd, p_yd, z + h1);
            p_xd = x + l * Math.Cos(ar) - 0 * Math.Sin(ar);
            p_yd = y + l * Math.Sin(ar) + 0 * Math.Cos(ar);
            t2.set(p_xd, p_yd, z + h2);
            p_xd = x + l * Math.Cos(ar) - w * Math.Sin(ar);
            p_yd = y + l * Math.Sin(ar) + w * Math.Cos(ar);
            t3.set(p_xd, p_yd, z + h2);
            p_xd = x + 0 * Math.Cos(ar) - w * Math.Sin(ar);
            p_yd = y + 0 * Math.Sin(ar) + w * Math.Cos(ar);
            t4.set(p_xd, p_yd, z + h1);

            //Bottom
            w1.set(o1, o2, o3, o4);
            this.CsiDraw.ActiveDocument.CommandAction.Cmd3dFace(w1.get());

            //Back
            w1.set(o1, o2, t2, t1);
            this.CsiDraw.ActiveDocument.CommandAction.Cmd3dFace(w1.get());

            //Right
            w1.set(o2, o3, t3, t2);
            this.CsiDraw.ActiveDocument.CommandAction.Cmd3dFace(w1.get());

            //Front
            w1.set(o4, o3, t3, t4);
            this.CsiDraw.ActiveDocument.CommandAction.Cmd3dFace(w1.get());

            //Left
            w1.set(o1, o4, t4, t1);
            this.CsiDraw.ActiveDocument.CommandAction.Cmd3dFace(w1.get());

            //Up
            w1.set(t1, t4, t3, t2);
            this.CsiDraw.ActiveDocument.CommandAction.Cmd3dFace(w1.get());

            // Only the entity added last to the active layout gets the tooltip and the link label.
            vdFigure fg = CsiDraw.ActiveDocument.ActiveLayOut.Entities[CsiDraw.ActiveDocument.ActiveLayOut.Entities.Count - 1];
            if (!Object.Equals(fg, null))
            {
                fg.ToolTip = tooltip;
                tooltip = "";
                fg.Label = this.getLink();
            }
        }

        /// <summary>
        /// Draws a cylinder as a cone with equal top and bottom radius, approximated by 30 sides.
        /// The base centre is converted with convX/convY, while z is passed as given.
        /// </summary>
        public void addCilindro(double x, double y, double z, double raggio, double h)
        {
            int s = 30;//Lati 
            CsiDraw.ActiveDocument.CommandAction.CmdCone(new gPoint(convX(x, y), convY(x, y), z), raggio, raggio, h, s);

            // getLast returns the entity just created. It receives the pending tooltip, which is
            // then cleared so it applies once, and the current link as its label.
            object csiObj = getLast();
            if (csiObj != null)
            {
                edsCADView.Entity.setTooltip(csiObj, tooltip);
                tooltip = "";
                edsCADView.Entity.setLabel(csiObj, this.getLink());
            }
        }

        /// <summary>
        /// Creates a box at the converted base point with sizes l, w, h and angle a passed to
        /// CmdBox3d; z is not converted.
        /// </summary>
        public void addRectangle3D(double x, double y, double z, double l, double w, double h, double a)
        {
            CsiDraw.ActiveDocument.CommandAction.CmdBox3d(new gPoint(convX(x, y), convY(x, y), z), l, w, h, a);

            object csiObj = getLast();
            if (csiObj != null)
            {
                edsCADView.Entity.setTooltip(csiObj, tooltip);
                tooltip = "";
                edsCADView.Entity.setLabel(csiObj, this.getLink());
            }
        }

        /// <summary>
        /// Sweeps a circle of the given radius along a 3D polyline built from the rows of points.
        /// points.Length / 3 is the row count of an n×3 array.
        /// </summary>
        public void add3DPipe(double[,] points, double radius)
        {
            vdPolyline pl = new vdPolyline(CsiDraw.ActiveDocument);
            for (int s = 1; s <= points.Length / 3; s++)
                pl.AppendVertex(new Vertex(new gPoint(points[s - 1, 0], points[s - 1, 1], points[s - 1, 2])));

            vdCircle sec = new vdCircle(CsiDraw.ActiveDocument);
            sec.Radius = radius;

            vdPolyface pf = new vdPolyface();
            // The polyface is added, and the tooltip consumed, only when generation succeeds;
            // otherwise the tooltip stays pending for the next entity.
            if (pf.Generate3dPathSection(pl, sec, new gPoint(0, 0, 0), 0, 1))
            {
                pf.Layer = CsiDraw.ActiveDocument.ActiveLayer;
                pf.ToolTip = tooltip;
                tooltip = "";
                pf.Label = this.getLink();
                pf.PenColor = CsiDraw.ActiveDocument.ActivePenColor;
                CsiDraw.ActiveDocument.ActiveLayOut.Entities.Add(pf);
            }
        }

        /// <summary>
        /// Same sweep as add3DPipe, but with a width × height rectangle as the section.
        /// </summary>
        public void add3DWall(double[,] points, double width, double height)
        {
            vdPolyline pl = new vdPolyline(CsiDraw.ActiveDocument);
            for (int s = 1; s <= points.Length / 3; s++)
                pl.AppendVertex(new Vertex(new gPoint(points[s - 1, 0], points[s - 1, 1], points[s - 1, 2])));

            vdRect rct = new vdRect(CsiDraw.ActiveDocument);
            rct.Width = width;
            rct.Height = height;
            vdPolyface pf = new vdPolyface();
            if (pf.Generate3dPathSection(pl, rct, new gPoint(0, 0, 0), 0, 1))
            {
                pf.Layer = CsiDraw.ActiveDocument.ActiveLayer;
                pf.ToolTip = tooltip;
                tooltip = "";
                pf.Label = this.getLink();
                pf.PenColor = CsiDraw.ActiveDocument.ActivePenColor;
                CsiDraw.ActiveDocument.ActiveLayOut.Entities.Add(pf);
            }
        }

        /// <summary>
        /// Extrudes the outline in points upward by sweeping it along a vertical line. The line
        /// starts at the first vertex and ends height above it. Compared with add3DPipe, the
        /// argument order to Generate3dPathSection is reversed, with the line first.
        /// </summary>
        public void add3DVolume(double[,] points, double height)
        {
            vdPolyline pl = new vdPolyline(CsiDraw.ActiveDocument);
            for (int s = 1; s <= points.Length / 3; s++)
                pl.AppendVertex(new Vertex(new gPoint(points[s - 1, 0], points[s - 1, 1], points[s - 1, 2])));

            vdLine sec = new vdLine(CsiDraw.ActiveDocument);
            // The line is built from the first row, so points must have at least one row.
            sec.StartPoint = new gPoint(points[0, 0], points[0, 1], points[0, 2]);
            sec.EndPoint = new gPoint(points[0, 0], points[0, 1], points[0, 2] + height);

            vdPolyface pf = new vdPolyface();
            if (pf.Generate3dPathSection(sec, pl, new gPoint(0, 0, 0), 0, 1))
            {
                pf.Layer = CsiDraw.ActiveDocument.ActiveLayer;
                pf.ToolTip = tooltip;
                tooltip = "";
                pf.Label = this.getLink();
                pf.PenColor = CsiDraw.ActiveDocument.ActivePenColor;
                CsiDraw.ActiveDocument.ActiveLayOut.Entities.Add(pf);
            }
        }

        /// <summary>
        /// Forwards with no colour.
        /// </summary>
        public void add3DPolyface(selbeZa.point3D[] points, int[,] faces, string[] ops)
        {
            add3DPolyface(points, faces, ops, null);
        }

        /// <summary>
        /// Builds a polyface from explicit vertices and faces, applies the optional transform list,
        /// moves it by the global origin offset, and stamps it with the tooltip and link.
        /// </summary>
        public void add3DPolyface(selbeZa.point3D[] points, int[,] faces, string[] ops, csiColor trueColor)
        {
            // This is a local nPoints; the builder field of the same name is left untouched.
            int nPoints = points.Length;
            // Each face row holds five integers passed unchanged to AddFaceItem, so faces.Length /
            // 5 is the row count.
            int nFaces = faces.Length / 5;

            vdPolyface pf = new vdPolyface();
            pf.SetUnRegisterDocument(CsiDraw.ActiveDocument);

            // The polyface takes the document defaults before vertices and faces are added, and
            // its pen colour is then set to the document's active one.
            pf.setDocumentDefaults();

            for (int i = 1; i <= nPoints; i++)
                pf.VertexList.Add(new gPoint(points[i - 1].x, points[i - 1].y, points[i - 1].z));

            for (int i = 1; i <= nFaces; i++)
                pf.AddFaceItem(faces[i - 1, 0], faces[i - 1, 1], faces[i - 1, 2], faces[i - 1, 3], faces[i - 1, 4]);

            pf.PenColor = CsiDraw.ActiveDocument.ActivePenColor;
            CsiDraw.ActiveDocument.ActiveLayOut.Entities.Add(pf);
            if (pf != null)
            {
                if (ops != null && ops.Length > 0)
                {
                    VectorDraw.Geometry.Matrix m = new VectorDraw.Geometry.Matrix();
                    foreach (string s in ops)
                    {
                        string[] s2 = s.Split('=');
                        if (s2.Length >= 2)
                        {
                            if (s2[0].Equals("ROTATE_X"))
                            {
                                m.RotateXMatrix((Convert.ToDouble(s2[1]) * Math.PI / 180));
                            }
                            else if (s2[0].Equals("ROTATE_Y"))
                            {
                                m.RotateYMatrix((Convert.ToDouble(s2[1]) * Math.PI / 180));
                            }
                            else if (s2[0].Equals("ROTATE_Z"))
                            {
                                m.RotateZMatrix((Convert.ToDouble(s2[1]) * Math.PI / 180));
                            }
                            else if (s2[0].Equals("TRANSLATE"))
                            {
                                string[] s3 = s2[1].Split(';');
                                if (s3.Length == 3)
                                {
                                    m.TranslateMatrix(Convert.ToDouble(s3[0]), Convert.ToDouble(s3[1]), Convert.ToDouble(s3[2]));
                                }

                            }
                            else if (s2[0].Equals("SCALE"))
                            {
                                string[] s3 = s2[1].Split(';');
                                if (s3.Length == 3)
                                {
                                    m.ScaleMatrix(Convert.ToDouble(s3[0]), Convert.ToDouble(s3[1]), Convert.ToDouble(s3[2]));
                                }

                            }

                        }
                        pf.Transformby(m);
                    }
                }


                // The global origin offset is applied after all ops, and skipped when all three
                // components are zero.
                if (GlobalOx != 0 || GlobalOy != 0 || GlobalOz != 0)
                {
                    VectorDraw.Geometry.Matrix m = new VectorDraw.Geometry.Matrix();
                    m.TranslateMatrix(GlobalOx, GlobalOy, GlobalOz);
                    pf.Transformby(m);
                }
                pf.ToolTip = this.tooltip;
                tooltip = "";
                pf.Label = this.getLink();
            }
        }

        /// <summary>
        /// Converts ePolyline, which is set elsewhere, into a mesh at the given elevation, with
        /// border choosing the last CmdPlineToMesh argument. The last entity of the active layout
        /// gets the pending tooltip, and its handle is returned as a string, or "" if there is
        /// none.
        /// </summary>
        public string polylineMesh(double elev, bool border)
        {
            if (border)
                CsiDraw.ActiveDocument.CommandAction.CmdPlineToMesh(ePolyline, elev, true);
            else
                CsiDraw.ActiveDocument.CommandAction.CmdPlineToMesh(ePolyline, elev, false);

            vdFigure fg = CsiDraw.ActiveDocument.ActiveLayOut.Entities[CsiDraw.ActiveDocument.ActiveLayOut.Entities.Count - 1];
            if (!Object.Equals(fg, null))
            {
                fg.ToolTip = tooltip;
                tooltip = "";
                return fg.Handle.ToString();
            }
            return "";
        }

        /// <summary>
        /// Same conversion as polylineMesh, but the created entity is read through getLast and its
        /// handle through Entity.getHandle. It returns "" when getLast gives null, and no label is
        /// set.
        /// </summary>
        public string cmdPlineToMesh(double spessore, bool bordo)
        {
            if (bordo)
                CsiDraw.ActiveDocument.CommandAction.CmdPlineToMesh(ePolyline, spessore, true);
            else
                CsiDraw.ActiveDocument.CommandAction.CmdPlineToMesh(ePolyline, spessore, false);

            object oCsi = getLast();
            if (oCsi != null)
            {
                edsCADView.Entity.setTooltip(oCsi, tooltip);
                tooltip = "";
                return edsCADView.Entity.getHandle(oCsi);
            }
            return "";
        }

        /// <summary>
        /// Extrudes a plan outline by tickness with PushPull; only x and y of each row are used.
        /// After adding, both the tooltip and the link are reset through their setters, so the next
        /// entity starts with neither.
        /// </summary>
        public void addSolidoEstruso(double[,] points, double tickness)
        {
            vdPolyline pl = new vdPolyline(CsiDraw.ActiveDocument);
            for (int s = 1; s <= points.Length / 3; s++)
                pl.AppendVertex(new Vertex(new gPoint(points[s - 1, 0], points[s - 1, 1])));
            vdPolyface pf = new vdPolyface();
            pf.PenColor = CsiDraw.ActiveDocument.ActivePenColor;
            pf.PushPull(pl, tickness);
            pf.Layer = CsiDraw.ActiveDocument.ActiveLayer;
            pf.Label = this.getLink();
            pf.ToolTip = tooltip;
            CsiDraw.ActiveDocument.ActiveLayOut.Entities.Add(pf);

            this.setTooltip("");
            this.setLink("");
        }

        /// <summary>
        /// Creates a vd3DFace from the rows of points, in order, adds it to the active layout and
        /// returns it so the caller can label it.
        /// </summary>
        object add3DFace(double[,] points)
        {
            vd3DFace f = new vd3DFace();
            gPoints vert = new gPoints();

            for (int s = 1; s <= points.Length / 3; s++)
                vert.Add(new gPoint(points[s - 1, 0], points[s - 1, 1], points[s - 1, 2]));
            f.VertexList = vert;

            CsiDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(f);

            return f;
        }

        /// <summary>
        /// Adds a new vdPolyface to the active layout and returns it.
        /// </summary>
        object addPolyFace(double[,] vertexList, double[,] faceList)
        {
            vdPolyface pf = new vdPolyface();
            CsiDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(pf);

            return pf;
        }

        /// <summary>
        /// Converts four corners to drawing coordinates and adds a single 3D face. It replaces the
        /// shared Points buffer with a new 4×3 array, so any multiline or polyline being built is
        /// lost.
        /// </summary>
        public void add3DFace(double x1, double y1, double z1, double x2, double y2, double z2, double x3, double y3, double z3, double x4, double y4, double z4)
        {
            Points = new double[4, 3];
            // prima faccia
            Points[0, 0] = this.convX(x1, y1); Points[0, 1] = this.convY(x1, y1); Points[0, 2] = this.convZ(x1, y1, z1);
            Points[1, 0] = this.convX(x2, y2); Points[1, 1] = this.convY(x2, y2); Points[1, 2] = this.convZ(x2, y2, z2);
            Points[2, 0] = this.convX(x3, y3); Points[2, 1] = this.convY(x3, y3); Points[2, 2] = this.convZ(x3, y3, z3);
            Points[3, 0] = this.convX(x4, y4); Points[3, 1] = this.convY(x4, y4); Points[3, 2] = this.convZ(x4, y4, z4);

            // The face gets the pending tooltip, which is then cleared, and the link as its label.
            object csiObj = add3DFace(Points);
            if (!Object.Equals(csiObj, null))
            {
                edsCADView.Entity.setTooltip(csiObj, this.tooltip);
                tooltip = "";
                edsCADView.Entity.setLabel(csiObj, this.getLink());
            }
        }

        /// <summary>
        /// Lays out side faces between two outlines of n points. Vertex rows 0..n-1 hold baseface
        /// and rows n..2n-1 hold topface, so topface must have at least n points.
        /// </summary>
        public void add3DPolyface(selbeZa.point3D[] baseface, selbeZa.point3D[] topface)
        {
            int n = baseface.Length;
            double[,] vertex = new double[n * 2, 3];
            double[,] faces = new double[n - 1, 5];

            for (int i = 1; i <= n; i++)
            {
                vertex[i - 1, 0] = baseface[i - 1].x;
                vertex[i - 1, 1] = baseface[i - 1].y;
                vertex[i - 1, 2] = baseface[i - 1].z;

                vertex[n + i - 1, 0] = topface[i - 1].x;
                vertex[n + i - 1, 1] = topface[i - 1].y;
                vertex[n + i - 1, 2] = topface[i - 1].z;
            }

            // Side face i uses 1-based vertex numbers i, i+1, i+n+1 and i+n, with 1 in the last
            // column. For example, n=4 and i=1 give 1, 2, 6, 5, linking base edge 1–2 to top edge
            // 5–6. Only n-1 faces are made, so none joins the last point back to the first.
            for (int i = 1; i <= n - 1; i++)
            {
                faces[i - 1, 0] = i;
                faces[i - 1, 1] = i + 1;
                faces[i - 1, 2] = i + n + 1;
                faces[i - 1, 3] = i + n;
                faces[i - 1, 4] = 1;
            }

            // The object returned by addPolyFace receives the pending tooltip and the link label.
            object csiObj = addPolyFace(vertex, faces);
            if (!Object.Equals(csiObj, null))
            {
                edsCADView.Entity.setTooltip(csiObj, tooltip);
                tooltip = "";
                edsCADView.Entity.setLabel(csiObj, this.getLink());
            }
        }

        /// <summary>
        /// Forwards with no attribute dictionary, so tag values come from the parser.
        /// </summary>
        public string addBlock3d(double x, double y, double z, string blockName, double xscale, double yscale, double angle, string objLink, bool bSetOrigin)
        {
            return addBlock3d(x, y, z, blockName, xscale, yscale, angle, objLink, bSetOrigin, null);
        }

        /// <summary>
        /// Inserts a block, by file or block name, at a converted 3D point and returns the insert's
        /// handle. It returns "" when the name is empty, the block cannot be loaded or the insert
        /// fails. When link_ot_type and link_index are both non-zero, every attribute tag of the
        /// insert is filled from linked project data or from the attributes dictionary.
        /// </summary>
        public string addBlock3d(double x, double y, double z, string blockName, double xscale, double yscale, double angle, string objLink, bool bSetOrigin, Dictionary<string, string> attributes)
        {
            if (blockName == "") return "";

            // The block name is the file name without its extension, with dots turned into
            // underscores, so "door.v2.dwg" becomes "door_v2". Lookup and insert use this name,
            // while loadBlock receives the original string.
            string onlyNameBlock = Path.GetFileNameWithoutExtension(blockName);
            onlyNameBlock = onlyNameBlock.Replace('.', '_');

            // p1_3D is a shared field that holds the converted insertion point.
            p1_3D[0] = convX(x, y); p1_3D[1] = convY(x, y); p1_3D[2] = convZ(x, y, z);

            object blk = findBlock(onlyNameBlock);
            if (blk == null)
            {
                blk = loadBlock(blockName, true);
                if (blk == null) return "";
            }

            // The block is given the normalised name, so a later findBlock finds it without
            // reloading.
            edsCADView.Entity.setBlockName(blk, onlyNameBlock);

            double[] box = edsCADView.Entity.getBlockBoundingBox(blk);

            // setBlockOrigin is called with the box only when bSetOrigin is set and the box's
            // first corner is not at (0,0).
            if (box[0] != 0 || box[1] != 0)
                if (bSetOrigin) edsCADView.Entity.setBlockOrigin(blk, box);

            // Both scales are multiplied by GlobalScala; for example, xscale 2 with GlobalScala
            // 0.5 inserts at 1.
            eBlkIns = insertBlock(p1_3D, onlyNameBlock, xscale * GlobalScala, yscale * GlobalScala, angle);
            if (eBlkIns == null) return "";

            edsCADView.Entity.setTooltip(eBlkIns, tooltip); tooltip = "";
            edsCADView.Entity.setLabel(eBlkIns, this.getLink());
            
            if (bSfondo) changeOrder(eBlkIns, 1);

            // Default attributes are created before values are assigned to their tags below.
            edsCADView.Entity.createInsertDefaultAttribute(eBlkIns);

            if (link_ot_type != 0 && link_index != 0)
            {
                // AGGIORNA IL VALORE DI TUTTI I TAG
                string ot_name = component.getObject(link_ot_type).objectName();

                int IndOT = component.getIndexObject(link_ot_type, link_index);

                // Se non si setta l'index corrente crea il problema dell'eccezione per la quale
                // non vengono trovati gli attributi del blocco di infisso se l'index corrente 
                // viene impostato su un altro edificio
                component.setCurrentObject(link_ot_type, IndOT);

                // Tags have three sources. A non-empty objLink selects the linked object and
                // parses "objectName.tag". Otherwise, if link_ot_type is not 904, the current
                // object of that type is parsed, and the tag "ObjectName" is answered by the
                // type's objectName. Otherwise csiObjDraw is parsed.
                object[] obj = edsCADView.Entity.getInsertAttributes(eBlkIns);
                for (int i = 1; i <= obj.Length; i++)
                {
                    string tag = Entity.getAttribTag(obj[i - 1]);
                    int index = component.getIndexObject(link_ot_type, link_index);
                    string TagValue = "";

                    csiParser parser = new csiParser(component);

                    if (!objLink.Equals(""))
                    {
                        csiObjectLink oLink = new csiObjectLink(objLink);
                        if (oLink != null)
                        {
                            csiObject linkObj = oLink.getCsiObject(component);
                            if (linkObj != null)
                            {
                                if (attributes == null)
                                {
                                    parser.setTypeObj(linkObj.csiType());
                                    parser.setCurrent(linkObj.objectName(), linkObj.index);
                                    try
                                    {
                                        string s1 = linkObj.objectName() + "." + tag;
                                        TagValue = parser.parse_var2(s1);
                                        // When parse_var2 returns its input unchanged, the name
                                        // did not resolve for this object, so the alternate
                                        // properties object gets one more try.
                                        if (TagValue.Equals(s1))
                                        {
                                            csiObject alt = linkObj.getAlternateObjectProperties();
                                            if (alt != null)
                                            {
                                                s1 = alt.objectName() + "." + tag;
                                                TagValue = parser.parse_var2(s1);
                                            }
                                        }

                                    }
                                    catch
                                    {
                                        // A parse exception does not stop the loop. A warning is
                                        // logged, and the tag keeps whatever TagValue held when
                                        // the exception occurred.
                                        component.addWarning("Attributo: " + TagValue + " del blocco: " + blockName + " non trovato");
                                    }
                                }
                                else
                                {
                                    TagValue = "";
                                    // With a dictionary, parsing is skipped. A tag missing from it
                                    // leaves TagValue null, since TryGetValue sets its out
                                    // argument to the default.
                                    attributes.TryGetValue(tag, out TagValue);
                                }
                            }
                        }
                    }
                    else if (link_ot_type != 904)
                    {
                        if (attributes == null)
                        {
                            parser.setTypeObj(link_ot_type);
                            parser.setCurrent(ot_name, index);
                            if (tag == "ObjectName")
                            {
                                TagValue = component.getObject(link_ot_type).objectName();
                            }
                            else
                            {
                                TagValue = parser.parse_var2(ot_name + "." + tag);
                            }
                        }
                        else
                        {
                            TagValue = "";
                            attributes.TryGetValue(tag, out TagValue);
                        }
                    }
                    else
                    {
                        if (attributes == null)
                        {
                            parser.setTypeObj(csiObjDraw.csiType());
                            parser.setCurrent(csiObjDraw.objectName(), csiObjDraw.index);
                            try
                            {
                                TagValue = parser.parse_var2(csiObjDraw.objectName() + "." + tag);
                            }
                            catch
                            {
                                component.addWarning("Attributo: " + TagValue + " del blocco: " + blockName + " non trovato");
                            }
                        }
                        else
                        {
                            TagValue = "";
                            attributes.TryGetValue(tag, out TagValue);
                        }
                    }
                    // Every tag is written, even when no value was found.
                    edsCADView.Entity.setInsertAttribTagValue(eBlkIns, tag, TagValue);
                }
            }

            // The insert is invalidated after all attribute values are written, so its display
            // reflects them.
            edsCADView.Entity.invalidate(eBlkIns);

            return edsCADView.Entity.getHandle(eBlkIns);
        }

    }
}
