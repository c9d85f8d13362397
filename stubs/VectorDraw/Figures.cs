// Stand-in for the VectorDraw figures (vdFigure in VectorDraw.Professional.vdPrimaries, the
// entities of VectorDraw.Professional.vdFigures), written from what 004_lorveTro calls. Each
// figure keeps the geometry and the properties it is given (label, tooltip, layer, pen colour and
// width, line type, highlight, visibility), gives its bounding box and grip points, tells whether it crosses a box, and draws
// itself plainly in plan (x, y) for the control: lines, polylines, circles, arcs, ellipses,
// rectangles, points, texts, leaders, infinite lines, block inserts (a cross where the block is empty), 3D faces and polyfaces as
// edges, ground surfaces as their triangles, raster images from their file. Line types, hatches, dimension text and 3D
// views are not drawn. A ground surface triangulates its points (Delaunay) and traces its contour
// lines; sweeps along a path and mesh conversions are not rebuilt (they report failure).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;

namespace VectorDraw.Professional.vdPrimaries
{
    /// <summary>
    /// What a figure needs to draw itself: the graphics, the plan-to-screen mapping, the
    /// resolved pen.
    /// </summary>
    internal class vdRender
    {
        public Graphics G;
        public Func<gPoint, PointF> Map;
        public double Scale;        // pixels per drawing unit
        public Color Foreground;
        public Pen Pen;

        public PointF P(gPoint p) { return Map(p); }
        public PointF P(double x, double y) { return Map(new gPoint(x, y)); }
    }

    public class vdFigure : vdPrimary
    {
        public enum VisibilityEnum
        {
            Visible,
            Invisible
        }

        public VisibilityEnum visibility { get; set; }
        public string Label { get; set; } = "";
        public string ToolTip { get; set; } = "";
        public vdLayer Layer { get; set; }
        public vdColor PenColor { get; set; } = new vdColor { ByLayer = true };
        public double PenWidth { get; set; }
        public vdLineType LineType { get; set; }
        public double LineTypeScale { get; set; } = 1;
        public bool HighLight { get; set; }

        public string _TypeName
        {
            get { return GetType().Name; }
        }

        /// <summary>
        /// Takes the document's active layer, pen colour and text style.
        /// </summary>
        public void setDocumentDefaults()
        {
            if (Document == null)
                return;
            // Only the layer and the pen colour are taken here, plus a polyline's hatch through
            // OnDocumentDefaults; the line type, pen width and a text's style keep their defaults,
            // whereas VectorDraw also sets these from the document's active settings.
            Layer = Document.ActiveLayer;
            vdColor c = Document.ActivePenColor;
            PenColor = c == null ? new vdColor { ByLayer = true } : Copy(c);
            OnDocumentDefaults();
        }

        internal virtual void OnDocumentDefaults()
        {
        }

        internal static vdColor Copy(vdColor c)
        {
            vdColor r = new vdColor();
            if (c.ByLayer) r.ByLayer = true;
            else if (c.ByBlock) r.ByBlock = true;
            else if (c.IsForGround) r.IsForGround = true;
            else if (c.ColorIndex >= 0) r.ColorIndex = c.ColorIndex;
            else r.FromRGB(c.Red, c.Green, c.Blue);
            r.AlphaBlending = c.AlphaBlending;
            return r;
        }

        /// <summary>
        /// Asks the document's control to draw again.
        /// </summary>
        public void Invalidate()
        {
            if (Document != null)
                Document.Redraw(true);
        }

        /// <summary>
        /// Brings what the figure derives from its data up to date (ground surfaces triangulate
        /// here); the others derive nothing.
        /// </summary>
        public virtual void Update()
        {
        }

        /// <summary>
        /// A copy of the figure tied to the given document, with an id of its own.
        /// </summary>
        public object Clone(vdDocument doc)
        {
            vdFigure f = CloneFigure();
            f.SetUnRegisterDocument(doc);
            return f;
        }

        internal virtual vdFigure CloneFigure()
        {
            return (vdFigure)MemberwiseCloneWithNewId();
        }

        public Box BoundingBox
        {
            get
            {
                Box b = new Box();
                foreach (gPoint p in Outline())
                    b.AddPoint(p);
                return b;
            }
        }

        public gPoint[] GetGripPoints()
        {
            return Outline().ToArray();
        }

        // The points that bound the figure and that a user would grip.
        internal virtual IEnumerable<gPoint> Outline()
        {
            yield break;
        }

        /// <summary>
        /// Whether the figure crosses the box (a crossing selection): its extent overlaps it; the
        /// figures made of segments test their segments.
        /// </summary>
        internal virtual bool Crosses(Box a)
        {
            Box b = BoundingBox;
            return b.Left <= a.Right && b.Right >= a.Left && b.Bottom <= a.Top && b.Top >= a.Bottom;
        }

        // whether a segment of pts (closed: also the last to the first) passes through the box
        internal static bool Crosses(IList<gPoint> pts, bool closed, Box a)
        {
            int n = closed ? pts.Count : pts.Count - 1;
            for (int i = 0; i < n; i++)
            {
                // Liang-Barsky: the part of the segment inside the box is not empty
                gPoint p = pts[i], q = pts[(i + 1) % pts.Count];
                double t0 = 0, t1 = 1;
                double[] dd = { p.x - q.x, q.x - p.x, p.y - q.y, q.y - p.y }, r = { p.x - a.Left, a.Right - p.x, p.y - a.Bottom, a.Top - p.y };
                for (int k = 0; k < 4 && t0 <= t1; k++)
                {
                    if (dd[k] == 0) { if (r[k] < 0) t0 = 2; }
                    else if (dd[k] < 0) t0 = Math.Max(t0, r[k] / dd[k]);
                    else t1 = Math.Min(t1, r[k] / dd[k]);
                }
                if (t0 <= t1)
                    return true;
            }
            return false;
        }

        internal bool IsShown
        {
            get { return visibility == VisibilityEnum.Visible && (Layer == null || (Layer.On && !Layer.Frozen)); }
        }

        internal Color ResolveColor(vdRender r)
        {
            vdColor c = PenColor;
            if (c == null || c.ByLayer)
                c = Layer != null ? Layer.PenColor : null;
            if (c == null || c.ByLayer || c.ByBlock || c.IsForGround)
                return r.Foreground;
            return c.ToColor();
        }

        internal void Paint(vdRender r)
        {
            if (!IsShown)
                return;
            float w = (float)Math.Max(1, PenWidth * r.Scale);
            using (Pen pen = new Pen(HighLight ? Color.OrangeRed : ResolveColor(r), HighLight ? w + 2 : w))
            {
                r.Pen = pen;
                try
                {
                    Draw(r);
                }
                catch (OverflowException)
                {
                }
            }
        }

        internal virtual void Draw(vdRender r)
        {
        }

        internal static void Lines(vdRender r, IList<gPoint> pts, bool closed)
        {
            if (pts.Count < 2)
                return;
            PointF[] p = pts.Select(r.P).ToArray();
            if (closed)
                r.G.DrawPolygon(r.Pen, p);
            else
                r.G.DrawLines(r.Pen, p);
        }
    }

    public class vdBlock : vdPrimary
    {
        public string Name { get; set; }
        public string ExternalReferencePath { get; set; } = "";
        public gPoint Origin { get; set; } = new gPoint();
        public readonly vdEntities Entities = new vdEntities();

        public Box BoundingBox()
        {
            Box b = new Box();
            foreach (vdFigure f in Entities)
                b.AddBox(f.BoundingBox);
            return b;
        }

        /// <summary>
        /// Gives every insert of this block in the document the attributes its definitions name.
        /// </summary>
        public void AttributeSync()
        {
            if (Document == null)
                return;
            foreach (vdInsert i in Document.ActiveLayOut.Entities.OfType<vdInsert>())
                if (i.Block == this)
                    i.CreateDefaultAttributes();
        }
    }

    /// <summary>
    /// The figures of a layout or a block, in drawing order.
    /// </summary>
    public class vdEntities : List<vdFigure>
    {
        /// <summary>
        /// Adds the object when it is a figure.
        /// </summary>
        public void AddItem(vdPrimary f)
        {
            if (f is vdFigure)
                Add((vdFigure)f);
        }

        public void RemoveItem(object f)
        {
            Remove(f as vdFigure);
        }

        public void InsertAt(int index, vdFigure f)
        {
            Insert(index, f);
        }

        public vdFigure FindFromId(int id)
        {
            return this.FirstOrDefault(f => f.Id == id);
        }

        public vdFigure Last
        {
            get { return Count > 0 ? this[Count - 1] : null; }
        }

        /// <summary>
        /// Moves the figure to the end of the drawing order (drawn last, on top), or to the start
        /// when toBack is true.
        /// </summary>
        public void ChangeOrder(vdFigure f, bool toBack)
        {
            if (!Remove(f))
                return;
            if (toBack)
                Insert(0, f);
            else
                Add(f);
        }
    }
}

namespace VectorDraw.Professional.vdFigures
{
    using VectorDraw.Professional.vdPrimaries;

    public class Vertex : gPoint
    {
        public Vertex(gPoint p) : base(p.x, p.y, p.z)
        {
        }

        public Vertex(double x, double y, double z) : base(x, y, z)
        {
        }
    }

    public class Vertexes : List<Vertex>
    {
        public void InsertAt(int index, Vertex v)
        {
            Insert(index, v);
        }
    }

    public class vdXProperty
    {
        public object PropValue;
    }

    public class vdLine : vdFigure
    {
        public gPoint StartPoint { get; set; } = new gPoint();
        public gPoint EndPoint { get; set; } = new gPoint();

        public vdLine(vdDocument doc)
        {
            SetUnRegisterDocument(doc);
            setDocumentDefaults();
        }

        internal override IEnumerable<gPoint> Outline()
        {
            yield return StartPoint;
            yield return EndPoint;
        }

        internal override bool Crosses(Box a)
        {
            return Crosses(new[] { StartPoint, EndPoint }, false, a);
        }

        internal override void Draw(vdRender r)
        {
            r.G.DrawLine(r.Pen, r.P(StartPoint), r.P(EndPoint));
        }
    }

    public class vdPolyline : vdFigure
    {
        public Vertexes VertexList { get; set; } = new Vertexes();
        public VdConstPlineFlag Flag { get; set; }
        public VdConstSplineFlag SPlineFlag { get; set; }
        public vdHatchProperties HatchProperties { get; set; }

        public vdPolyline(vdDocument doc)
        {
            SetUnRegisterDocument(doc);
            setDocumentDefaults();
        }

        public void AppendVertex(Vertex v)
        {
            VertexList.Add(v);
        }

        /// <summary>
        /// The plan area of the outline, taken as closed (signed: positive counter-clockwise).
        /// </summary>
        public double Area()
        {
            double a = 0;
            for (int i = 0, j = VertexList.Count - 1; i < VertexList.Count; j = i++)
                a += (VertexList[j].x * VertexList[i].y) - (VertexList[i].x * VertexList[j].y);
            return a / 2;
        }

        internal override void OnDocumentDefaults()
        {
            vdHatchProperties h = Document.ActiveHatchProperties;
            HatchProperties = h != null && h.FillMode != VdConstFill.VdFillModeNone ? h.Copy() : null;
        }

        internal override IEnumerable<gPoint> Outline()
        {
            return VertexList;
        }

        internal override bool Crosses(Box a)
        {
            return Crosses(VertexList.Cast<gPoint>().ToList(), (Flag & VdConstPlineFlag.PlFlagCLOSE) != 0, a);
        }

        internal override void Draw(vdRender r)
        {
            bool closed = (Flag & VdConstPlineFlag.PlFlagCLOSE) != 0;
            if (HatchProperties != null && HatchProperties.FillMode != VdConstFill.VdFillModeNone && VertexList.Count > 2)
            {
                vdColor fc = HatchProperties.FillColor;
                Color c = fc == null || fc.ByLayer || fc.ByBlock || fc.IsForGround ? r.Pen.Color : fc.ToColor();
                int alpha = HatchProperties.Solid2dTransparency > 0 ? HatchProperties.Solid2dTransparency : 255;
                using (Brush b = new SolidBrush(Color.FromArgb(alpha, c)))
                    r.G.FillPolygon(b, VertexList.Select(v => r.P(v)).ToArray());
            }
            Lines(r, VertexList.Cast<gPoint>().ToList(), closed);
        }
    }

    public class vdMultiline : vdFigure
    {
        public Vertexes VertexList { get; set; } = new Vertexes();
        public vdMultilineStyle MultilineStyle { get; set; }
        public double ScaleFactor { get; set; } = 1;

        public vdMultiline()
        {
        }

        public vdMultiline(vdDocument doc)
        {
            SetUnRegisterDocument(doc);
            setDocumentDefaults();
        }

        internal override IEnumerable<gPoint> Outline()
        {
            return VertexList;
        }

        internal override bool Crosses(Box a)
        {
            return Crosses(VertexList.Cast<gPoint>().ToList(), false, a);
        }

        internal override void Draw(vdRender r)
        {
            Lines(r, VertexList.Cast<gPoint>().ToList(), false);
        }
    }

    public class vdCircle : vdFigure
    {
        public gPoint Center { get; set; } = new gPoint();
        public double Radius { get; set; }

        public vdCircle(vdDocument doc)
        {
            SetUnRegisterDocument(doc);
            setDocumentDefaults();
        }

        internal override IEnumerable<gPoint> Outline()
        {
            yield return new gPoint(Center.x - Radius, Center.y - Radius, Center.z);
            yield return new gPoint(Center.x + Radius, Center.y + Radius, Center.z);
        }

        internal override void Draw(vdRender r)
        {
            PointF a = r.P(Center.x - Radius, Center.y + Radius), b = r.P(Center.x + Radius, Center.y - Radius);
            r.G.DrawEllipse(r.Pen, a.X, a.Y, b.X - a.X, b.Y - a.Y);
        }
    }

    public class vdArc : vdFigure
    {
        public gPoint Center { get; set; } = new gPoint();
        public double Radius { get; set; }
        public double StartAngle { get; set; }
        public double EndAngle { get; set; }

        public vdArc()
        {
        }

        public vdArc(vdDocument doc)
        {
            SetUnRegisterDocument(doc);
            setDocumentDefaults();
        }

        List<gPoint> Arc()
        {
            double end = EndAngle < StartAngle ? EndAngle + 2 * Math.PI : EndAngle;
            List<gPoint> pts = new List<gPoint>();
            for (int i = 0; i <= 32; i++)
            {
                double t = StartAngle + (end - StartAngle) * i / 32;
                pts.Add(new gPoint(Center.x + Radius * Math.Cos(t), Center.y + Radius * Math.Sin(t), Center.z));
            }
            return pts;
        }

        internal override IEnumerable<gPoint> Outline()
        {
            return Arc();
        }

        internal override void Draw(vdRender r)
        {
            Lines(r, Arc(), false);
        }
    }

    public class vdEllipse : vdFigure
    {
        public gPoint Center { get; set; } = new gPoint();
        public double MajorLength { get; set; }
        public double MinorLength { get; set; }

        internal override IEnumerable<gPoint> Outline()
        {
            yield return new gPoint(Center.x - MajorLength / 2, Center.y - MinorLength / 2, Center.z);
            yield return new gPoint(Center.x + MajorLength / 2, Center.y + MinorLength / 2, Center.z);
        }

        internal override void Draw(vdRender r)
        {
            PointF a = r.P(Center.x - MajorLength / 2, Center.y + MinorLength / 2), b = r.P(Center.x + MajorLength / 2, Center.y - MinorLength / 2);
            r.G.DrawEllipse(r.Pen, a.X, a.Y, b.X - a.X, b.Y - a.Y);
        }
    }

    public class vdRect : vdFigure
    {
        public gPoint InsertionPoint { get; set; } = new gPoint();
        public double Width { get; set; }
        public double Height { get; set; }

        public vdRect(vdDocument doc)
        {
            SetUnRegisterDocument(doc);
            setDocumentDefaults();
        }

        List<gPoint> Corners()
        {
            gPoint p = InsertionPoint;
            return new List<gPoint> { p, new gPoint(p.x + Width, p.y, p.z), new gPoint(p.x + Width, p.y + Height, p.z), new gPoint(p.x, p.y + Height, p.z) };
        }

        internal override IEnumerable<gPoint> Outline()
        {
            return Corners();
        }

        internal override void Draw(vdRender r)
        {
            Lines(r, Corners(), true);
        }
    }

    public class vdPoint : vdFigure
    {
        public gPoint InsertionPoint { get; set; } = new gPoint();

        internal override IEnumerable<gPoint> Outline()
        {
            yield return InsertionPoint;
        }

        /// <summary>
        /// Draws a fixed six-pixel cross whatever the document's point style, whereas VectorDraw
        /// draws points by the document's point style.
        /// </summary>
        internal override void Draw(vdRender r)
        {
            PointF p = r.P(InsertionPoint);
            r.G.DrawLine(r.Pen, p.X - 3, p.Y, p.X + 3, p.Y);
            r.G.DrawLine(r.Pen, p.X, p.Y - 3, p.X, p.Y + 3);
        }
    }

    public class vdText : vdFigure
    {
        public gPoint InsertionPoint { get; set; } = new gPoint();
        public gPoint AlignmentPoint { get; set; } = new gPoint();
        public string TextString { get; set; } = "";
        public double Height { get; set; } = 1;
        public double Rotation { get; set; }
        public VdConstHorJust HorJustify { get; set; }
        public VdConstVerJust VerJustify { get; set; }

        public vdText(vdDocument doc)
        {
            SetUnRegisterDocument(doc);
            setDocumentDefaults();
        }

        internal vdText()
        {
        }

        internal virtual string Shown
        {
            get { return TextString; }
        }

        // The text's plan extent, as its height and an average character width of 0.7 height.
        internal override IEnumerable<gPoint> Outline()
        {
            double w = Height * 0.7 * (Shown ?? "").Length;
            double x = InsertionPoint.x - (HorJustify == VdConstHorJust.VdTextHorCenter ? w / 2 : HorJustify == VdConstHorJust.VdTextHorRight ? w : 0);
            double y = InsertionPoint.y - ((int)VerJustify == 24 ? Height / 2 : (int)VerJustify == 0 ? Height : 0);
            yield return new gPoint(x, y, InsertionPoint.z);
            yield return new gPoint(x + w, y + Height, InsertionPoint.z);
        }

        internal override void Draw(vdRender r)
        {
            string s = Shown;
            float h = (float)(Height * r.Scale);
            if (string.IsNullOrEmpty(s) || h < 2 || h > 2000)
                return;
            PointF p = r.P(InsertionPoint);
            GraphicsState st = r.G.Save();
            r.G.TranslateTransform(p.X, p.Y);
            r.G.RotateTransform((float)(-Rotation * 180 / Math.PI));
            using (Font f = new Font(FontFamily.GenericSansSerif, h, GraphicsUnit.Pixel))
            using (Brush b = new SolidBrush(r.Pen.Color))
            {
                SizeF size = r.G.MeasureString(s, f);
                float dx = HorJustify == VdConstHorJust.VdTextHorCenter ? -size.Width / 2 : HorJustify == VdConstHorJust.VdTextHorRight ? -size.Width : 0;
                float dy = (int)VerJustify == 24 ? -size.Height / 2 : (int)VerJustify == 0 ? 0 : -size.Height;
                r.G.DrawString(s, f, b, dx, dy);
            }
            r.G.Restore(st);
        }
    }

    public class vdMText : vdText
    {
        public vdMText(vdDocument doc) : base(doc)
        {
        }
    }

    public class vdAttribDef : vdText
    {
        public string TagString { get; set; } = "";
        public string ValueString { get; set; } = "";

        internal vdAttribDef()
        {
        }

        /// <summary>
        /// The value, or the tag when there is no value.
        /// </summary>
        public string GetDisplayString()
        {
            return string.IsNullOrEmpty(ValueString) ? TagString : ValueString;
        }

        internal override string Shown
        {
            get { return GetDisplayString(); }
        }
    }

    public class vdAttrib : vdAttribDef
    {
        public vdAttrib(vdDocument doc)
        {
            SetUnRegisterDocument(doc);
            setDocumentDefaults();
        }

        public new string TextString
        {
            get { return ValueString; }
            set { ValueString = value; }
        }
    }

    public class vdAttributes : List<vdAttrib>
    {
    }

    /// <summary>
    /// A block placed at a point, scaled on x and y and turned by Rotation (radians).
    /// </summary>
    public class vdInsert : vdFigure
    {
        public gPoint InsertionPoint { get; set; } = new gPoint();
        public vdBlock Block { get; set; }
        public double Xscale { get; set; } = 1;
        public double Yscale { get; set; } = 1;
        public double Rotation { get; set; }
        public readonly vdAttributes Attributes = new vdAttributes();
        public readonly List<vdXProperty> XProperties = new List<vdXProperty>();

        public vdInsert(vdDocument doc)
        {
            SetUnRegisterDocument(doc);
            setDocumentDefaults();
        }

        /// <summary>
        /// Adds an attribute for each definition of the block that has none yet, with the
        /// definition's value.
        /// </summary>
        public void CreateDefaultAttributes()
        {
            if (Block == null)
                return;
            foreach (vdAttribDef d in Block.Entities.OfType<vdAttribDef>().Where(d => !(d is vdAttrib)))
                if (!Attributes.Exists(a => a.TagString == d.TagString))
                {
                    vdAttrib a = new vdAttrib(Document) { TagString = d.TagString, ValueString = d.ValueString, Height = d.Height };
                    a.InsertionPoint = ToWorld(d.InsertionPoint);
                    Attributes.Add(a);
                }
        }

        /// <summary>
        /// Sets the value of the attribute with that tag; false when there is none.
        /// </summary>
        public bool SetAttribValue(string tag, string value)
        {
            vdAttrib a = Attributes.Find(x => string.Equals(x.TagString, tag, StringComparison.OrdinalIgnoreCase));
            if (a == null)
                return false;
            a.ValueString = value;
            return true;
        }

        internal gPoint ToWorld(gPoint p)
        {
            gPoint o = Block != null ? Block.Origin : new gPoint();
            double x = (p.x - o.x) * Xscale, y = (p.y - o.y) * Yscale;
            double c = Math.Cos(Rotation), s = Math.Sin(Rotation);
            return new gPoint(InsertionPoint.x + x * c - y * s, InsertionPoint.y + x * s + y * c, InsertionPoint.z + p.z - o.z);
        }

        internal override IEnumerable<gPoint> Outline()
        {
            if (Block == null || Block.Entities.Count == 0)
            {
                yield return InsertionPoint;
                yield break;
            }
            foreach (vdFigure f in Block.Entities)
                foreach (gPoint p in f.Outline())
                    yield return ToWorld(p);
            foreach (vdAttrib a in Attributes)
                foreach (gPoint p in a.Outline())
                    yield return p;
        }

        internal override void Draw(vdRender r)
        {
            if (Block != null)
            {
                Func<gPoint, PointF> map = r.Map;
                vdRender inner = new vdRender { G = r.G, Map = p => map(ToWorld(p)), Scale = r.Scale * Math.Abs(Xscale), Foreground = r.Foreground, Pen = r.Pen };
                foreach (vdFigure f in Block.Entities)
                    if (!(f is vdAttribDef))
                        f.Draw(inner);
            }
            if (Block == null || Block.Entities.Count == 0)
                new vdPoint { InsertionPoint = InsertionPoint }.Draw(r);
            foreach (vdAttrib a in Attributes)
                a.Draw(r);
        }
    }

    public class vd3DFace : vdFigure
    {
        public gPoints VertexList { get; set; } = new gPoints();

        internal override IEnumerable<gPoint> Outline()
        {
            return VertexList;
        }

        internal override void Draw(vdRender r)
        {
            Lines(r, VertexList, true);
        }
    }

    /// <summary>
    /// A mesh: its vertices, and faces of five numbers each (four 1-based vertex numbers, the
    /// fourth repeating the third for a triangle, then a colour index).
    /// </summary>
    public class vdPolyface : vdFigure
    {
        public gPoints VertexList { get; set; } = new gPoints();
        public List<int> FaceList { get; set; } = new List<int>();

        public void AddFaceItem(int v1, int v2, int v3, int v4, int color)
        {
            FaceList.AddRange(new[] { v1, v2, v3, v4, color });
        }

        // Faces of a prism whose first n vertices are the bottom ring and the next n the top.
        internal void AddPrism(int n)
        {
            for (int i = 0; i < n; i++)
            {
                int j = (i + 1) % n;
                AddFaceItem(i + 1, j + 1, n + j + 1, n + i + 1, -1);
            }
            for (int i = 1; i + 1 < n; i++)
            {
                AddFaceItem(1, i + 1, i + 2, i + 2, -1);
                AddFaceItem(n + 1, n + i + 1, n + i + 2, n + i + 2, -1);
            }
        }

        public void Transformby(VectorDraw.Geometry.Matrix m)
        {
            for (int i = 0; i < VertexList.Count; i++)
                VertexList[i] = m.Transform(VertexList[i]);
        }

        /// <summary>
        /// Makes a solid from the closed outline of the polyline raised by the thickness along z.
        /// </summary>
        public void PushPull(vdPolyline outline, double thickness)
        {
            VertexList.Clear();
            FaceList.Clear();
            int n = outline.VertexList.Count;
            if (n < 3)
                return;
            foreach (Vertex v in outline.VertexList)
                VertexList.Add(new gPoint(v.x, v.y, v.z));
            foreach (Vertex v in outline.VertexList)
                VertexList.Add(new gPoint(v.x, v.y, v.z + thickness));
            AddPrism(n);
        }

        /// <summary>
        /// Sweeping a section along a path is not rebuilt here: false, and the mesh stays empty.
        /// </summary>
        public bool Generate3dPathSection(vdFigure path, vdFigure section, gPoint basePoint, double rotation, double scale)
        {
            return false;
        }

        internal override IEnumerable<gPoint> Outline()
        {
            return VertexList;
        }

        internal override void Draw(vdRender r)
        {
            for (int i = 0; i + 4 < FaceList.Count + 1 && i + 3 < FaceList.Count; i += 5)
            {
                List<gPoint> face = new List<gPoint>();
                for (int k = 0; k < 4; k++)
                {
                    int v = Math.Abs(FaceList[i + k]);
                    if (v >= 1 && v <= VertexList.Count && (face.Count == 0 || face[face.Count - 1] != VertexList[v - 1]))
                        face.Add(VertexList[v - 1]);
                }
                Lines(r, face, true);
            }
        }
    }

    /// <summary>
    /// A raster image placed at its insertion point, ImageScale drawing units wide.
    /// </summary>
    public class vdImage : vdFigure
    {
        public gPoint InsertionPoint { get; set; } = new gPoint();
        public string URL { get; set; } = "";
        public double ImageScale { get; set; } = 1;
        public double Rotation { get; set; }

        public vdImage()
        {
        }

        public vdImage(vdDocument doc)
        {
            SetUnRegisterDocument(doc);
            setDocumentDefaults();
        }

        Image image;
        string loaded;

        Image Picture
        {
            get
            {
                if (loaded != URL)
                {
                    loaded = URL;
                    image = File.Exists(URL) ? Image.FromFile(URL) : null;
                }
                return image;
            }
        }

        internal override IEnumerable<gPoint> Outline()
        {
            Image i = Picture;
            double h = i != null && i.Width > 0 ? ImageScale * i.Height / i.Width : ImageScale;
            yield return InsertionPoint;
            yield return new gPoint(InsertionPoint.x + ImageScale, InsertionPoint.y + h, InsertionPoint.z);
        }

        internal override void Draw(vdRender r)
        {
            Image i = Picture;
            if (i == null)
                return;
            gPoint[] b = Outline().ToArray();
            PointF a = r.P(b[0].x, b[1].y), c = r.P(b[1].x, b[0].y);
            r.G.DrawImage(i, a.X, a.Y, c.X - a.X, c.Y - a.Y);
        }
    }

    public class vdDimension : vdFigure
    {
        public vdTextstyle TextStyle { get; set; }

        /// <summary>
        /// Has no outline and no drawing in this stub, so a dimension shows nothing, has an empty
        /// bounding box and adds nothing to a zoom to fit; VectorDraw draws its lines, arrows and
        /// text.
        /// </summary>
        public vdDimension(vdDocument doc)
        {
            SetUnRegisterDocument(doc);
            setDocumentDefaults();
        }
    }

    /// <summary>
    /// A leader: the line through its vertices, with an arrow of ArrowSize at the first one.
    /// </summary>
    public class vdLeader : vdFigure
    {
        public Vertexes VertexList { get; set; } = new Vertexes();
        public double ArrowSize { get; set; }

        public vdLeader()
        {
        }

        public vdLeader(vdDocument doc)
        {
            SetUnRegisterDocument(doc);
            setDocumentDefaults();
        }

        internal override IEnumerable<gPoint> Outline()
        {
            return VertexList;
        }

        internal override void Draw(vdRender r)
        {
            Lines(r, VertexList.Cast<gPoint>().ToList(), false);
            if (VertexList.Count < 2 || ArrowSize <= 0)
                return;
            gPoint a = VertexList[0], b = VertexList[1];
            double len = Math.Sqrt((b.x - a.x) * (b.x - a.x) + (b.y - a.y) * (b.y - a.y));
            if (len == 0)
                return;
            double ux = (b.x - a.x) / len, uy = (b.y - a.y) / len, w = ArrowSize / 3;
            gPoint c = new gPoint(a.x + ux * ArrowSize, a.y + uy * ArrowSize);
            Lines(r, new List<gPoint> { a, new gPoint(c.x - uy * w, c.y + ux * w), new gPoint(c.x + uy * w, c.y - ux * w) }, true);
        }
    }

    /// <summary>
    /// A line through BasePoint along Direction, without ends: drawn across the whole view.
    /// </summary>
    public class vdInfinityLine : vdFigure
    {
        public gPoint BasePoint { get; set; } = new gPoint();
        public Vector Direction { get; set; } = new Vector(1, 0, 0);

        public vdInfinityLine()
        {
        }

        public vdInfinityLine(vdDocument doc)
        {
            SetUnRegisterDocument(doc);
            setDocumentDefaults();
        }

        internal override IEnumerable<gPoint> Outline()
        {
            yield return BasePoint;
        }

        internal override void Draw(vdRender r)
        {
            // Long enough to cross the view from wherever the base point lies.
            RectangleF v = r.G.VisibleClipBounds;
            PointF p = r.P(BasePoint);
            double cx = v.X + v.Width / 2 - p.X, cy = v.Y + v.Height / 2 - p.Y;
            double len = (Math.Sqrt(v.Width * v.Width + v.Height * v.Height) + Math.Sqrt(cx * cx + cy * cy)) / r.Scale;
            double d = Math.Sqrt(Direction.x * Direction.x + Direction.y * Direction.y);
            if (d == 0)
                return;
            double k = len / d;
            r.G.DrawLine(r.Pen, r.P(BasePoint.x - Direction.x * k, BasePoint.y - Direction.y * k), r.P(BasePoint.x + Direction.x * k, BasePoint.y + Direction.y * k));
        }
    }

    /// <summary>
    /// A curve through its points (a contour line of a ground surface).
    /// </summary>
    public class vdCurve : vdFigure
    {
        internal gPoints Vertices = new gPoints();

        internal override vdFigure CloneFigure()
        {
            vdCurve c = (vdCurve)base.CloneFigure();
            c.PenColor = Copy(PenColor);
            c.Vertices = new gPoints(Vertices);
            return c;
        }

        internal override IEnumerable<gPoint> Outline()
        {
            return Vertices;
        }

        internal override void Draw(vdRender r)
        {
            Lines(r, Vertices, false);
        }
    }

    public class vdCurves : List<vdCurve>
    {
    }

    /// <summary>
    /// A terrain surface from its points: Update triangulates them (Delaunay) unless triangles
    /// were chosen with SelectUserTriangles, and traces a contour (vdCurves, one segment per
    /// triangle crossed) at each of the ContourLevels.
    /// </summary>
    public class vdGroundSurface : vdFigure
    {
        public enum DisplayMode
        {
            Triangles,
            Contours,
            Both
        }

        public gPoints Points { get; set; } = new gPoints();
        public gTriangles Triangles { get; private set; } = new gTriangles();
        public DisplayMode DispMode { get; set; }
        public double MeshSize { get; set; }
        public bool GradientFill { get; set; }
        public vdColor GradientMinimunColor { get; set; }
        public vdColor GradientMaximunColor { get; set; }
        public readonly List<double> ContourLevels = new List<double>();
        public List<vdCurves> Contours { get; private set; }

        bool userTriangles;

        public vdGroundSurface()
        {
        }

        public vdGroundSurface(vdDocument doc)
        {
            SetUnRegisterDocument(doc);
        }

        public void SelectUserTriangles(gTriangles triangles)
        {
            Triangles = triangles;
            userTriangles = true;
        }

        public double MaxLevel()
        {
            return Points.Count > 0 ? Points.Max(p => p.z) : 0;
        }

        public double MinLevel()
        {
            return Points.Count > 0 ? Points.Min(p => p.z) : 0;
        }

        public override void Update()
        {
            if (!userTriangles)
                Triangles = Delaunay.Triangulate(Points);
            Contours = null;
            if (ContourLevels.Count == 0)
                return;
            Contours = new List<vdCurves>();
            foreach (double level in ContourLevels)
            {
                vdCurves curves = new vdCurves();
                foreach (gTriangle t in Triangles)
                {
                    List<gPoint> cut = new List<gPoint>();
                    gPoint[] v = { t.P1, t.P2, t.P3 };
                    for (int i = 0; i < 3; i++)
                    {
                        gPoint a = v[i], b = v[(i + 1) % 3];
                        if (a.z == level)
                            cut.Add(new gPoint(a.x, a.y, level));
                        else if ((a.z - level) * (b.z - level) < 0)
                        {
                            double k = (level - a.z) / (b.z - a.z);
                            cut.Add(new gPoint(a.x + k * (b.x - a.x), a.y + k * (b.y - a.y), level));
                        }
                    }
                    if (cut.Count == 2)
                    {
                        vdCurve c = new vdCurve();
                        c.SetUnRegisterDocument(Document);
                        c.Vertices.AddRange(cut);
                        curves.Add(c);
                    }
                }
                Contours.Add(curves);
            }
        }

        internal override IEnumerable<gPoint> Outline()
        {
            return Points;
        }

        internal override void Draw(vdRender r)
        {
            double min = MinLevel(), max = MaxLevel();
            foreach (gTriangle t in Triangles)
            {
                PointF[] p = { r.P(t.P1), r.P(t.P2), r.P(t.P3) };
                if (GradientFill && GradientMinimunColor != null && GradientMaximunColor != null)
                {
                    double k = max > min ? (t.CenterPoint().z - min) / (max - min) : 0;
                    Color c0 = GradientMinimunColor.ToColor(), c1 = GradientMaximunColor.ToColor();
                    Color c = Color.FromArgb((int)(c0.R + k * (c1.R - c0.R)), (int)(c0.G + k * (c1.G - c0.G)), (int)(c0.B + k * (c1.B - c0.B)));
                    using (Brush b = new SolidBrush(c))
                        r.G.FillPolygon(b, p);
                }
                if (DispMode != DisplayMode.Contours)
                    r.G.DrawPolygon(r.Pen, p);
            }
        }
    }
}
