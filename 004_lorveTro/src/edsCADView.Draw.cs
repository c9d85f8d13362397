using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using selbeZa;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Render;
using static selbeZa.GIS;

namespace lorveTro
{
    //
    // Primitive di disegno, selezioni e comandi di vista usati dagli altri pezzi della vista CAD
    //
    public partial class edsCADView : IEdsCADView
    {
        // modo di snap corrente (vedi csiObject.osnapmode)
        private int osnapMode = csiObject.OSnapMode;

        #region vista
        public int getTypeView()
        {
            return 1;
        }

        public int getDrawMode()
        {
            return drawmode;
        }

        public void ActivateView()
        {
            if (form != null) form.Activate();
        }

        public void RefreshView()
        {
            eraseAutomatedlayers();
            regenModel();
            redraw();
        }

        public void RefreshView(csiObject obj)
        {
            if (obj == null) return;
            eraseByLabel(obj.getLink());
            obj.draw(getCsiDrawMode());
            redraw();
        }

        public string getCsiObject()
        {
            if (csiObjDraw != null)
                return csiObjDraw.getLink();
            return "";
        }

        public object getObjectDraw()
        {
            return csiObjDraw;
        }

        public csiObject getDrawObject()
        {
            return component.getDrawObject(this);
        }

        public bool isEnabledActionCommand(string command)
        {
            csiObject obj = getDrawObject();
            if (obj == null) return false;
            return obj.isEnabledCommand(command, getCsiDrawMode());
        }

        public void setFocus()
        {
            CsiDraw.Focus();
        }

        /// <summary>
        /// csiMouseCursor.Dialog mostra il mirino per la scelta dei punti, gli altri il cursore normale
        /// </summary>
        public void setMousePointer(int mode)
        {
            if (mode == (int)csiMouseCursor.Dialog)
                CsiDraw.Cursor = Cursors.Cross;
            else
                CsiDraw.Cursor = Cursors.Default;
        }

        public void setOSSnap(int mode)
        {
            osnapMode = mode;
        }

        public int getOSSnapMode()
        {
            return osnapMode;
        }

        public void zoomExtend()
        {
            CsiDraw.ActiveDocument.CommandAction.Zoom("e", null, null);
            redraw();
        }

        /// <summary>
        /// zoomW chiede il riquadro da inquadrare, zoomE mostra tutto il disegno, zoomIn/zoomOut
        /// ingrandiscono/riducono di due volte, zoomP torna alla vista precedente
        /// </summary>
        public void zoom(ZoomMode mode)
        {
            switch (mode)
            {
                case ZoomMode.zoomW:
                    double[] r = getRectangle("Seleziona il riquadro da inquadrare");
                    if (r != null) CsiDraw.ActiveDocument.CommandAction.Zoom("w", new gPoint(r[0], r[1]), new gPoint(r[2], r[3]));
                    break;
                case ZoomMode.zoomE: zoomExtend(); break;
                case ZoomMode.zoomIn: CsiDraw.ActiveDocument.CommandAction.Zoom("i", null, null); break;
                case ZoomMode.zoomOut: CsiDraw.ActiveDocument.CommandAction.Zoom("o", null, null); break;
                case ZoomMode.zoomP: CsiDraw.ActiveDocument.CommandAction.Zoom("p", null, null); break;
            }
        }

        /// <summary>
        /// sposta la vista trascinandola: il comando Pan della riga di comando del CAD
        /// </summary>
        public void pan()
        {
            onCadCommand("Pan");
        }

        /// <summary>
        /// navigazione tra gli oggetti del tipo disegnato: la vista passa al primo, precedente,
        /// successivo o ultimo oggetto (nell'ordine del modello) e ne carica il disegno
        /// </summary>
        public void goFirst()
        {
            goToIndex(component.getFirstObject(ot_type));
        }

        public void goPrevious()
        {
            goToIndex(component.getPreviousObject(ot_type, component.getIndexObject(ot_type, objID)));
        }

        public void goNext()
        {
            goToIndex(component.getNextObject(ot_type, component.getIndexObject(ot_type, objID)));
        }

        public void goLast()
        {
            goToIndex(component.getLastObject(ot_type));
        }

        private void goToIndex(int index)
        {
            if (ot_type == 0 || index < 1)
                return;
            csiObject obj = component.getObject(ot_type, index);
            if (obj == null || obj.ID == objID)
                return;
            objID = obj.ID;
            bLoaded = false;
            regen();
        }

        /// <summary>
        /// Estensione del disegno { xmin, ymin, xmax, ymax }; con bRel nel riferimento globale
        /// </summary>
        public double[] getBoundingBox(bool bRel)
        {
            Box box = new Box();
            foreach (vdFigure fig in CsiDraw.ActiveDocument.ActiveLayOut.Entities)
                box.AddBox(fig.BoundingBox);
            if (box.IsEmpty) return null;
            double[] bb = new double[] { box.Left, box.Bottom, box.Right, box.Top };
            if (bRel)
            {
                bb[0] = bb[0] / GlobalScala - GlobalOx; bb[2] = bb[2] / GlobalScala - GlobalOx;
                bb[1] = bb[1] / GlobalScala - GlobalOy; bb[3] = bb[3] / GlobalScala - GlobalOy;
            }
            return bb;
        }

        public double[] getLastPoint()
        {
            if (currentPoint != null)
                return new double[] { currentPoint.x, currentPoint.y, currentPoint.z };
            return new double[] { p1[0], p1[1], p1[2] };
        }
        #endregion

        #region penna
        public PenStyle setPenStyle(PenStyle ps)
        {
            PenStyle old = curPenStyle;
            curPenStyle = ps;
            return old;
        }

        public void setLTScale(double scale)
        {
            curLTScale = scale;
        }

        public void removeLink(int ot_type, int objID)
        {
            eraseByLabel(ot_type.ToString() + "." + objID.ToString());
            redraw();
        }
        #endregion

        #region figure
        // aggiunge la figura con la penna corrente, il tooltip e il collegamento all'oggetto
        private void addFigure(vdFigure fig)
        {
            Entity.setPenStyle(fig, (int)curPenStyle, curLTScale);
            Entity.setPenWidth(fig, PenWidth);
            fig.ToolTip = tooltip;
            tooltip = "";
            fig.Label = getLink();
            CsiDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(fig);
        }

        public void addLine(double x1, double y1, double x2, double y2)
        {
            addLine(new double[] { convX(x1, y1), convY(x1, y1) }, new double[] { convX(x2, y2), convY(x2, y2) });
        }

        // linea tra punti gia' nel riferimento del disegno
        public object addLine(double[] p1, double[] p2)
        {
            vdLine line = new vdLine(CsiDraw.ActiveDocument);
            line.StartPoint = new gPoint(p1[0], p1[1], p1.Length > 2 ? p1[2] : 0);
            line.EndPoint = new gPoint(p2[0], p2[1], p2.Length > 2 ? p2[2] : 0);
            addFigure(line);
            return line;
        }

        public void addCircle(double x, double y, double r)
        {
            vdCircle circle = new vdCircle(CsiDraw.ActiveDocument);
            circle.Center = new gPoint(convX(x, y), convY(x, y));
            circle.Radius = r;
            addFigure(circle);
        }

        /// <summary>
        /// angoli in radianti, in senso antiorario dall'asse x
        /// </summary>
        public void addArc(double x, double y, double r, double startAngle, double endAngle)
        {
            vdArc arc = new vdArc(CsiDraw.ActiveDocument);
            arc.Center = new gPoint(convX(x, y), convY(x, y));
            arc.Radius = r;
            arc.StartAngle = startAngle + GlobalAlpha;
            arc.EndAngle = endAngle + GlobalAlpha;
            addFigure(arc);
        }

        public void addInfinityLine(double x, double y, double angle)
        {
            vdInfinityLine xline = new vdInfinityLine(CsiDraw.ActiveDocument);
            xline.BasePoint = new gPoint(convX(x, y), convY(x, y));
            xline.Direction = new Vector(Math.Cos(angle + GlobalAlpha), Math.Sin(angle + GlobalAlpha), 0);
            addFigure(xline);
        }

        /// <summary>
        /// richiamo: polilinea per i punti (x, y a coppie) con la freccia sul primo e il testo sull'ultimo
        /// </summary>
        public void addLeader(double[] points, string text, double dimFreccia, double dimText)
        {
            vdLeader leader = new vdLeader(CsiDraw.ActiveDocument);
            for (int i = 0; i + 1 < points.Length; i += 2)
                leader.VertexList.Add(new Vertex(convX(points[i], points[i + 1]), convY(points[i], points[i + 1]), 0));
            leader.ArrowSize = dimFreccia;
            string link = getLink();
            addFigure(leader);
            if (leader.VertexList.Count > 0 && !string.IsNullOrEmpty(text))
            {
                setLink(link);
                int n = points.Length / 2 - 1;
                addText(points[2 * n], points[2 * n + 1], text, dimText);
            }
        }

        public void polylineStart(csiColor color, string hatch, int count)
        {
            polyline3DStart(color, hatch, count);
        }

        public void polylineAdd(double x, double y)
        {
            polyline3DAdd(x, y, 0);
        }

        public void polylineEnd(bool bClose)
        {
            polyline3DEnd(bClose);
        }

        public void addPolyline(csiColor color, string hatch, point2D[] points, bool bClose)
        {
            polyline3DStart(color, hatch, points.Length);
            foreach (point2D pt in points)
                polyline3DAdd(pt.x, pt.y, 0);
            polyline3DEnd(bClose);
        }

        /// <summary>
        /// rettangolo w x h dal vertice (x, y), ruotato di angle (radianti) attorno al vertice
        /// </summary>
        public void addRectangle(csiColor color, string hatch, double x, double y, double w, double h, double angle)
        {
            double c = Math.Cos(angle), s = Math.Sin(angle);
            point2D[] pts = new point2D[4];
            double[,] v = { { 0, 0 }, { w, 0 }, { w, h }, { 0, h } };
            for (int i = 0; i < 4; i++)
            {
                pts[i] = new point2D();
                pts[i].x = x + v[i, 0] * c - v[i, 1] * s;
                pts[i].y = y + v[i, 0] * s + v[i, 1] * c;
            }
            addPolyline(color, hatch, pts, true);
        }

        // polilinea dei primi nPoints punti di points (dim coordinate per punto), gia' convertiti
        private object addPolyLine(double[,] points, int dim)
        {
            if (points == null || nPoints < 2) return null;
            vdPolyline pl = new vdPolyline(CsiDraw.ActiveDocument);
            for (int i = 0; i < nPoints; i++)
                pl.AppendVertex(new Vertex(points[i, 0], points[i, 1], dim > 2 ? points[i, 2] : 0));
            CsiDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(pl);
            return pl;
        }

        private object addMultiLine(double[,] points, int dim)
        {
            if (points == null || nPoints < 2) return null;
            vdMultiline ml = new vdMultiline(CsiDraw.ActiveDocument);
            for (int i = 0; i < nPoints; i++)
                ml.VertexList.Add(new Vertex(points[i, 0], points[i, 1], dim > 2 ? points[i, 2] : 0));
            CsiDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(ml);
            return ml;
        }

        public void addGroundSurface(double[,] points, int npoints, bool bFillGradient, bool bCdL, double passoCdL)
        {
            addGroundSurface(points, npoints, bFillGradient, bCdL, passoCdL, null, 0);
        }

        public void polyline(csiColor color, string hatch, Polygon pl)
        {
            polyline3DStart(color, hatch, pl.vertici.Count);
            foreach (point3D pt in pl.vertici)
                polyline3DAdd(pt.x, pt.y, pt.z);
            polyline3DEnd(true);
        }

        /// <summary>
        /// quote orizzontali in catena da (x, y): una per misura, con il testo a offset dalla linea
        /// </summary>
        public void misureH(double x, double y, double offset, params double[] misure)
        {
            double x0 = x;
            foreach (double m in misure)
            {
                setDimension(x0, y, x0 + m, y, x0 + m / 2, y + offset);
                x0 += m;
            }
        }

        public void misureV(double x, double y, double offset, params double[] misure)
        {
            double y0 = y;
            foreach (double m in misure)
            {
                setDimension(x, y0, x, y0 + m, x + offset, y0 + m / 2);
                y0 += m;
            }
        }

        /// <summary>
        /// immagine (tassello di mappa) di lato size con il vertice in basso a sinistra in point
        /// </summary>
        public void addImage(string key, string file, double[] point, double size)
        {
            vdImage image = new vdImage(CsiDraw.ActiveDocument);
            image.URL = file;
            image.InsertionPoint = new gPoint(point[0], point[1]);
            image.ImageScale = size;
            CsiDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(image);
        }

        /// <summary>
        /// Inserisce il raster georeferenziato col file mondo accanto all'immagine (.jgw, .tfw, .pgw, .wld):
        /// dimensione del pixel in x e y e centro del pixel in alto a sinistra. Senza file mondo il raster
        /// va nell'origine con un'unita' per pixel.
        /// </summary>
        public void addRasterImage(string file, worldData world)
        {
            int w, h;
            using (Image im = Image.FromFile(file))
            {
                w = im.Width;
                h = im.Height;
            }
            double A = 1, E = -1, C = 0.5, F = h - 0.5;
            string ext = Path.GetExtension(file);
            string[] worldFiles = { ext.Length >= 3 ? Path.ChangeExtension(file, ext.Substring(1, 1) + ext.Substring(ext.Length - 1) + "w") : "", file + "w", Path.ChangeExtension(file, "wld") };
            foreach (string wf in worldFiles)
            {
                if (wf == "" || !File.Exists(wf)) continue;
                string[] lines = File.ReadAllLines(wf).Where(l => l.Trim() != "").ToArray();
                if (lines.Length < 6) continue;
                System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.InvariantCulture;
                A = double.Parse(lines[0].Trim(), ci);
                E = double.Parse(lines[3].Trim(), ci);
                C = double.Parse(lines[4].Trim(), ci);
                F = double.Parse(lines[5].Trim(), ci);
                break;
            }
            vdImage image = new vdImage(CsiDraw.ActiveDocument);
            image.URL = file;
            image.InsertionPoint = new gPoint(C - A / 2, F - E / 2 + E * h);
            image.ImageScale = A * w;
            CsiDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(image);
        }

        public object getLast()
        {
            return CsiDraw.ActiveDocument.ActiveLayOut.Entities.Last;
        }

        /// <summary>
        /// mode 1 porta la figura all'inizio (sotto le altre), 0 alla fine (sopra)
        /// </summary>
        public void changeOrder(object o, int mode)
        {
            if (o == null) return;
            CsiDraw.ActiveDocument.ActiveLayOut.Entities.ChangeOrder((vdFigure)o, mode == 1);
        }

        public void removeItem(object o)
        {
            CsiDraw.ActiveDocument.ActiveLayOut.Entities.RemoveItem(o);
        }

        public void eraseByLabel(string label)
        {
            vdSelection selection = new vdSelection("erase");
            selection.SetUnRegisterDocument(CsiDraw.ActiveDocument);
            vdFilterObject filter = new vdFilterObject();
            filter.Labels.AddItem(label);
            selection.FilterSelect(filter);
            foreach (object o in selection)
                CsiDraw.ActiveDocument.ActiveLayOut.Entities.RemoveItem(o);
        }
        #endregion

        #region selezioni
        // le selezioni si indicano col numero (da 1) o con l'oggetto restituito da addSelection
        private vdSelection toSelection(object sel)
        {
            if (sel is vdSelection) return (vdSelection)sel;
            if (sel is int)
            {
                int i = (int)sel;
                if (i >= 1 && i <= CsiDraw.ActiveDocument.Selections.Count)
                    return CsiDraw.ActiveDocument.Selections[i - 1];
            }
            return null;
        }

        public object addSelection(string name)
        {
            vdSelection selection = new vdSelection(name);
            selection.SetUnRegisterDocument(CsiDraw.ActiveDocument);
            CsiDraw.ActiveDocument.Selections.Add(selection);
            return selection;
        }

        public void addSelection(int index, object o)
        {
            vdSelection selection = toSelection(index);
            if (selection != null && o is vdFigure && !selection.Contains((vdFigure)o))
                selection.Add((vdFigure)o);
        }

        /// <summary>
        /// mode "C": figure che intersecano il riquadro p1-p2, altrimenti quelle interne
        /// </summary>
        public void selectSelection(object sel, string mode, double[] p1, double[] p2)
        {
            vdSelection selection = toSelection(sel);
            if (selection == null) return;
            gPoints pts = new gPoints();
            pts.Add(new gPoint(p1[0], p1[1]));
            pts.Add(new gPoint(p2[0], p1[1]));
            pts.Add(new gPoint(p2[0], p2[1]));
            pts.Add(new gPoint(p1[0], p2[1]));
            selection.Select(mode.Equals("C") ? RenderSelect.SelectingMode.CrossingWindowPolygon : RenderSelect.SelectingMode.WindowPolygon, pts);
        }

        public void removeSelection(object sel)
        {
            vdSelection selection = toSelection(sel);
            if (selection != null) CsiDraw.ActiveDocument.Selections.Remove(selection);
        }

        public int getSelectionCount(object sel)
        {
            vdSelection selection = toSelection(sel);
            if (selection == null) return 0;
            return selection.Count;
        }

        public object getSelection(object sel, int i)
        {
            vdSelection selection = toSelection(sel);
            if (selection == null || i < 1 || i > selection.Count) return null;
            return selection[i - 1];
        }

        /// <summary>
        /// 1 se la selezione dell'utente contiene figure, altrimenti 0
        /// </summary>
        public int getCurrentSelectionIndex()
        {
            return isSelections() ? 1 : 0;
        }

        public bool isSelections()
        {
            return CsiDraw.ActiveDocument.Selections[0].Count > 0;
        }

        public void clearSelection(bool bRedraw)
        {
            clearSelection(1);
            if (bRedraw) redraw();
        }

        public void clearSelection(int index)
        {
            vdSelection selection = toSelection(index);
            if (selection == null) return;
            selection.ShowGrips(false);
            selection.Clear();
            objSel = null;
        }

        /// <summary>
        /// mostra la selezione dell'utente e ne fa corrente la prima figura
        /// </summary>
        public void activeSelection(bool bShow)
        {
            vdSelection selection = CsiDraw.ActiveDocument.Selections[0];
            selection.ShowGrips(bShow);
            if (selection.Count > 0)
            {
                objSel = selection[0];
                getCsiObject2(objSel);
            }
            redraw();
        }

        /// <summary>
        /// collegamenti ("tipo.id") delle figure selezionate; bDistinct li restituisce una volta sola
        /// </summary>
        public string[] getSelectionList(bool bDistinct)
        {
            List<string> list = new List<string>();
            foreach (vdFigure fig in CsiDraw.ActiveDocument.Selections[0])
            {
                if (fig.Label.Equals("")) continue;
                if (bDistinct && list.Contains(fig.Label)) continue;
                list.Add(fig.Label);
            }
            return list.ToArray();
        }

        /// <summary>
        /// porta la selezione del disegno nella selezione "c$" del modello
        /// </summary>
        public void makeSelectionObjects()
        {
            List<string> list = new List<string>();
            foreach (string label in getSelectionList(true))
            {
                if (label.Split('.').Length == 2) list.Add(label);
            }
            component.addSelection("c$", list);
        }

        /// <summary>
        /// vertice (grip) di una figura selezionata entro 10 pixel dal punto p
        /// </summary>
        public bool getGripFromPOINT(double[] p, out object entity, out int index)
        {
            entity = null;
            index = -1;
            double tol = 10 * CsiDraw.ActiveDocument.ActiveLayOut.PixelSize;
            foreach (vdFigure fig in CsiDraw.ActiveDocument.Selections[0])
            {
                gPoint[] grips = fig.GetGripPoints();
                for (int i = 0; i < grips.Length; i++)
                {
                    if (Math.Abs(grips[i].x - p[0]) <= tol && Math.Abs(grips[i].y - p[1]) <= tol)
                    {
                        entity = fig;
                        index = i;
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion

        private partial class Entity
        {
            public static double getPLineVertexX(object o, long index) { return getPLineVertexX(o, (int)index); }
            public static double getPLineVertexY(object o, long index) { return getPLineVertexY(o, (int)index); }
            public static double getMLineVertexX(object o, long index) { return getMLineVertexX(o, (int)index); }
            public static double getMLineVertexY(object o, long index) { return getMLineVertexY(o, (int)index); }
        }
    }
}
