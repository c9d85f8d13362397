// Stand-in for the VectorDraw document model (VectorDraw.Professional.vdObjects, vdPrimaries,
// vdCollections), written from what 004_lorveTro calls. A vdDocument keeps what it is given:
// the entities of its layout, its layers, text/line/dimension/multiline styles, hatch patterns,
// blocks and selections, the active pen, layer and hatch settings. Selections filter the entities
// by label, type, layer and the filter's own test, or take those inside or crossing an area or the
// pick box of a point. It is not the CAD engine: it reads and writes
// no drawing file (DWG/DXF/VDML: Open only starts a new document and reports false, SaveAs writes
// nothing and reports false), a block loaded from a file is empty (the file is not read), and the interactive commands find no
// user input and report cancellation, as when the user presses Esc, but for the user picks of a
// point, a line's second point, a distance and a polyline (ActionUtility.getUserPoint, getUserRefPointLine,
// getUserDist, CommandAction.CmdPolyLine), which take the clicks on the control that shows the document. The few commands that take their geometry as
// arguments (3D face, box, cone) add their figure.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using VectorDraw.Actions;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.Control;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Render;

namespace VectorDraw.Professional.vdObjects
{
    public class BaseObject
    {
        static int lastId;

        /// <summary>
        /// A number unique among the objects of this run, from 1.
        /// </summary>
        public int Id { get; private set; } = ++lastId;

        // A copy of the object with an id of its own.
        protected object MemberwiseCloneWithNewId()
        {
            BaseObject o = (BaseObject)MemberwiseClone();
            o.Id = ++lastId;
            return o;
        }
    }

    public class vdHandle
    {
        public readonly ulong Value;

        internal vdHandle(ulong value)
        {
            Value = value;
        }

        public override string ToString()
        {
            return Value.ToString("X");
        }
    }

    public class vdObject : BaseObject
    {
        vdHandle handle;

        public vdHandle Handle
        {
            get { return handle ?? (handle = new vdHandle((ulong)Id)); }
        }
    }

    /// <summary>
    /// A colour: by layer, by block, the foreground, or RGB with an AutoCAD colour index.
    /// </summary>
    public class vdColor
    {
        bool byLayer, byBlock, foreground;
        byte red, green, blue;
        short colorIndex = -1;

        public byte AlphaBlending { get; set; } = 255;

        public bool ByLayer
        {
            get { return byLayer; }
            set { byLayer = value; if (value) { byBlock = false; foreground = false; } }
        }

        public bool ByBlock
        {
            get { return byBlock; }
            set { byBlock = value; if (value) { byLayer = false; foreground = false; } }
        }

        public bool IsForGround
        {
            get { return foreground; }
            set { foreground = value; if (value) { byLayer = false; byBlock = false; } }
        }

        public byte Red { get { return red; } }
        public byte Green { get { return green; } }
        public byte Blue { get { return blue; } }

        public void FromRGB(byte r, byte g, byte b)
        {
            red = r; green = g; blue = b;
            byLayer = byBlock = foreground = false;
            colorIndex = -1;
        }

        /// <summary>
        /// The AutoCAD colour index; setting it sets the RGB of that index.
        /// </summary>
        public short ColorIndex
        {
            get { return colorIndex; }
            set
            {
                Color c = AciColor(value);
                FromRGB(c.R, c.G, c.B);
                colorIndex = value;
            }
        }

        /// <summary>
        /// The colour as 0x00BBGGRR.
        /// </summary>
        public int ToInt32()
        {
            return red | (green << 8) | (blue << 16);
        }

        internal Color ToColor()
        {
            return Color.FromArgb(AlphaBlending, red, green, blue);
        }

        // The AutoCAD colour index table: 1-9 named colours, 10-249 hues in steps of 15
        // degrees with five shades each in full and pale tones, 250-255 greys.
        internal static Color AciColor(int i)
        {
            switch (i)
            {
                case 1: return Color.FromArgb(255, 0, 0);
                case 2: return Color.FromArgb(255, 255, 0);
                case 3: return Color.FromArgb(0, 255, 0);
                case 4: return Color.FromArgb(0, 255, 255);
                case 5: return Color.FromArgb(0, 0, 255);
                case 6: return Color.FromArgb(255, 0, 255);
                case 8: return Color.FromArgb(128, 128, 128);
                case 9: return Color.FromArgb(192, 192, 192);
            }
            if (i >= 250 && i <= 255)
            {
                int g = 51 + (i - 250) * 41;
                return Color.FromArgb(g, g, g);
            }
            if (i < 10 || i > 249)
                return Color.FromArgb(255, 255, 255);
            double hue = (i / 10 - 1) * 15;
            int shade = (i % 10) / 2;
            double value = new[] { 1.0, 0.65, 0.5, 0.3, 0.15 }[shade];
            double sat = (i % 2 == 0) ? 1.0 : 0.5;
            return FromHsv(hue, sat, value);
        }

        static Color FromHsv(double h, double s, double v)
        {
            double c = v * s, x = c * (1 - Math.Abs(h / 60 % 2 - 1)), m = v - c;
            double r = 0, g = 0, b = 0;
            if (h < 60) { r = c; g = x; }
            else if (h < 120) { r = x; g = c; }
            else if (h < 180) { g = c; b = x; }
            else if (h < 240) { g = x; b = c; }
            else if (h < 300) { r = x; b = c; }
            else { r = c; b = x; }
            return Color.FromArgb((int)((r + m) * 255), (int)((g + m) * 255), (int)((b + m) * 255));
        }
    }

    /// <summary>
    /// Selects figures: by label, type name and layer name when those lists are not empty,
    /// then by the FilterProperty handlers.
    /// </summary>
    public class vdFilterObject
    {
        public delegate void FilterPropertyEventHandler(vdFilterObject sender, vdFigure fig, ref bool AddTo);

        public event FilterPropertyEventHandler FilterProperty;

        public readonly vdNames Labels = new vdNames();
        public readonly vdNames Types = new vdNames();
        public readonly vdNames Layers = new vdNames();

        internal bool Accepts(vdFigure f)
        {
            if (Labels.Count > 0 && !Labels.Contains(f.Label))
                return false;
            if (Types.Count > 0 && !Types.Contains(f._TypeName))
                return false;
            if (Layers.Count > 0 && (f.Layer == null || !Layers.Contains(f.Layer.Name)))
                return false;
            bool add = true;
            if (FilterProperty != null)
                FilterProperty(this, f, ref add);
            return add;
        }
    }

    public class vdNames : List<string>
    {
        public void AddItem(string name)
        {
            Add(name);
        }
    }

    public class vdHatchProperties
    {
        public VdConstFill FillMode { get; set; }
        public vdColor FillColor { get; set; } = new vdColor { ByLayer = true };
        public double HatchScale { get; set; } = 1;
        public double HatchAngle { get; set; }
        public vdHatchPattern HatchPattern { get; set; }
        public byte Solid2dTransparency { get; set; }

        internal vdHatchProperties Copy()
        {
            return (vdHatchProperties)MemberwiseClone();
        }
    }

    public class vdLayout
    {
        public readonly vdEntities Entities = new vdEntities();
        public Box Limits { get; set; }

        /// <summary>
        /// Drawing units per screen pixel in the control that shows the document.
        /// </summary>
        public double PixelSize
        {
            get { return Control != null ? Control.UnitsPerPixel : 1; }
        }

        internal VectorDrawBaseControl Control;
    }

    /// <summary>
    /// The commands of the CAD engine. Interactive ones find no user input here and return
    /// false, but CmdPolyLine, whose vertices are the left clicks on the control up to a right click
    /// or Esc; Zoom (w window, e extents, i in, o out, p previous) and RegenAll act on the control; 3D face, box and cone add their figure.
    /// </summary>
    public class vdCommandAction
    {
        readonly vdDocument doc;

        internal vdCommandAction(vdDocument doc)
        {
            this.doc = doc;
        }

        // a user pick waiting for its click on the control is an open loop
        public int OpenLoops { get { return doc.ActiveLayOut.Control != null && doc.ActiveLayOut.Control.Picking ? 1 : 0; } }

        public void Cancel() { }
        public void Cancel1() { }

        public bool Zoom(string how, gPoint p1, gPoint p2)
        {
            if (doc.ActiveLayOut.Control == null)
                return false;
            if (how == "w" || how == "W")
                doc.ActiveLayOut.Control.ZoomWindow(p1, p2);
            else if (how == "i" || how == "I")
                doc.ActiveLayOut.Control.ZoomScale(2);
            else if (how == "o" || how == "O")
                doc.ActiveLayOut.Control.ZoomScale(0.5);
            else if (how == "p" || how == "P")
                doc.ActiveLayOut.Control.ZoomPrevious();
            else
                doc.ActiveLayOut.Control.ZoomExtents();
            return true;
        }

        public bool RegenAll()
        {
            doc.Redraw(true);
            return true;
        }

        public bool CmdSelect(object how) { return false; }
        public bool CmdLine(object points) { return false; }
        public bool CmdCircle(object center, object radius) { return false; }
        public bool CmdRect(object corner1, object corner2) { return false; }
        public bool CmdRotate(object selection, object basePoint, object angle) { return false; }
        public bool CmdPolyLine(object points)
        {
            vdPolyline pl = new vdPolyline(doc);
            gPoint p;
            while (doc.ActionUtility.getUserPoint(out p) == StatusCode.Success)
                pl.VertexList.Add(new Vertex(p));
            if (pl.VertexList.Count < 2)
                return false;
            doc.AddNew(pl);
            return true;
        }
        public bool CmdMultiLine(object points) { return false; }
        public bool CmdCopy(object selection, object from, object to) { return false; }
        public bool CmdText(object text, object point, object angle) { return false; }
        public bool CmdInsert(object block, object point, object xscale, object yscale, object angle) { return false; }
        public bool CmdWriteBlock(object selection, object basePoint, object file) { return false; }
        public bool CmdPrintDialog(object printer, object owner) { return false; }
        public bool CmdPlineToMesh(object polyline, double elevation, bool border) { return false; }

        /// <summary>
        /// Adds a 3D face from four corners given as 12 coordinates.
        /// </summary>
        public bool Cmd3dFace(double[] p)
        {
            vd3DFace f = new vd3DFace();
            gPoints v = new gPoints();
            for (int i = 0; i + 2 < p.Length; i += 3)
                v.Add(new gPoint(p[i], p[i + 1], p[i + 2]));
            f.VertexList = v;
            doc.AddNew(f);
            return true;
        }

        /// <summary>
        /// Adds a box of length l (x), width w (y) and height h (z) from the corner, turned by
        /// angle a (radians) about it.
        /// </summary>
        public bool CmdBox3d(gPoint corner, double l, double w, double h, double a)
        {
            vdPolyface pf = new vdPolyface();
            double c = Math.Cos(a), s = Math.Sin(a);
            double[,] xy = { { 0, 0 }, { l, 0 }, { l, w }, { 0, w } };
            for (int k = 0; k < 2; k++)
                for (int i = 0; i < 4; i++)
                    pf.VertexList.Add(new gPoint(corner.x + xy[i, 0] * c - xy[i, 1] * s, corner.y + xy[i, 0] * s + xy[i, 1] * c, corner.z + k * h));
            pf.AddPrism(4);
            doc.AddNew(pf);
            return true;
        }

        /// <summary>
        /// Adds a cone (or cylinder) on the base centre: bottom radius r1, top radius r2, height
        /// h, with the given number of sides.
        /// </summary>
        public bool CmdCone(gPoint center, double r1, double r2, double h, int sides)
        {
            if (sides < 3)
                return false;
            vdPolyface pf = new vdPolyface();
            for (int k = 0; k < 2; k++)
                for (int i = 0; i < sides; i++)
                {
                    double t = 2 * Math.PI * i / sides, r = k == 0 ? r1 : r2;
                    pf.VertexList.Add(new gPoint(center.x + r * Math.Cos(t), center.y + r * Math.Sin(t), center.z + k * h));
                }
            pf.AddPrism(sides);
            doc.AddNew(pf);
            return true;
        }
    }

    /// <summary>
    /// The user picks of the CAD engine: a point is the next left click on the control that shows
    /// the document (a right click, Esc or no control cancel: Cancel or null), a distance is the
    /// plan distance from the reference to such a point; no selection is picked.
    /// </summary>
    public class vdActionUtility
    {
        readonly vdDocument doc;

        internal vdActionUtility(vdDocument doc)
        {
            this.doc = doc;
        }

        public vdSelection getUserSelection() { return null; }

        public StatusCode getUserPoint(out gPoint p)
        {
            p = doc.ActiveLayOut.Control != null ? doc.ActiveLayOut.Control.GetUserClick() : null;
            return p != null ? StatusCode.Success : StatusCode.Cancel;
        }

        public object getUserRefPointLine(gPoint reference)
        {
            gPoint p;
            return getUserPoint(out p) == StatusCode.Success ? p : null;
        }
        public object getUserDist(gPoint reference)
        {
            gPoint p;
            if (getUserPoint(out p) != StatusCode.Success)
                return null;
            return Math.Sqrt((p.x - reference.x) * (p.x - reference.x) + (p.y - reference.y) * (p.y - reference.y));
        }
    }

    public class vdActionLayout
    {
        readonly vdDocument doc;

        internal vdActionLayout(vdDocument doc)
        {
            this.doc = doc;
        }

        /// <summary>
        /// The topmost visible figure whose bounding box, widened by the aperture, holds the
        /// control point; null when none does or no control shows the document.
        /// </summary>
        public vdFigure GetEntityFromPoint(Point pt, int aperture, bool topmost)
        {
            VectorDrawBaseControl c = doc.ActiveLayOut.Control;
            if (c == null)
                return null;
            gPoint w = c.ToWorld(pt);
            double tol = aperture * c.UnitsPerPixel;
            IEnumerable<vdFigure> order = topmost ? doc.ActiveLayOut.Entities.AsEnumerable().Reverse() : doc.ActiveLayOut.Entities;
            foreach (vdFigure f in order)
            {
                Box b = f.BoundingBox;
                if (f.IsShown && !b.IsEmpty && w.x >= b.Left - tol && w.x <= b.Right + tol && w.y >= b.Bottom - tol && w.y <= b.Top + tol)
                    return f;
            }
            return null;
        }
    }

    public class vdDocument
    {
        public vdLayout ActiveLayOut { get; private set; }
        public vdLayers Layers { get; private set; }
        public vdTextstyles TextStyles { get; private set; }
        public vdLineTypes LineTypes { get; private set; }
        public vdDimstyles DimStyles { get; private set; }
        public vdMultilineStyles MultilineStyles { get; private set; }
        public vdHatchPatterns HatchPatterns { get; private set; }
        public vdBlocks Blocks { get; private set; }
        public vdSelections Selections { get; private set; }
        public readonly vdCommandAction CommandAction;
        public readonly vdActionUtility ActionUtility;
        public readonly vdActionLayout ActionLayout;

        public vdLayer ActiveLayer { get; set; }
        public vdTextstyle ActiveTextStyle { get; set; }
        public vdMultilineStyle ActiveMultiLineStyle { get; set; }
        public vdColor ActivePenColor { get; set; }
        public vdHatchProperties ActiveHatchProperties { get; set; }
        public bool EnableToolTips { get; set; }
        public bool IsModified { get; set; }
        public bool PolarTrack { get; set; }

        /// <summary>
        /// The last text given to Prompt; the control shows it.
        /// </summary>
        internal string PromptText = "";

        public vdDocument()
        {
            CommandAction = new vdCommandAction(this);
            ActionUtility = new vdActionUtility(this);
            ActionLayout = new vdActionLayout(this);
            New();
        }

        /// <summary>
        /// Empties the document: no entities or blocks, layer "0", the STANDARD text and
        /// dimension styles, the usual line types, by-layer pen, no fill.
        /// </summary>
        public void New()
        {
            VectorDrawBaseControl control = ActiveLayOut != null ? ActiveLayOut.Control : null;
            ActiveLayOut = new vdLayout { Control = control };
            Layers = new vdLayers(this);
            TextStyles = new vdTextstyles(this);
            LineTypes = new vdLineTypes(this);
            DimStyles = new vdDimstyles(this);
            MultilineStyles = new vdMultilineStyles(this);
            HatchPatterns = new vdHatchPatterns(this);
            Blocks = new vdBlocks(this);
            Selections = new vdSelections();
            Selections.Add(new vdSelection("") { Document = this });
            ActiveLayer = Layers.Add("0");
            ActiveLayer.PenColor = new vdColor { IsForGround = true };
            ActiveTextStyle = TextStyles.Add("STANDARD");
            DimStyles.Add("STANDARD");
            ActiveMultiLineStyle = MultilineStyles.Add("STANDARD");
            foreach (string lt in new[] { "SOLID", "DOT", "DASHDOT", "DASHED", "INVISIBLE" })
                LineTypes.Add(lt);
            ActivePenColor = new vdColor { ByLayer = true };
            ActiveHatchProperties = new vdHatchProperties();
            IsModified = false;
        }

        /// <summary>
        /// Drawing files are not read: a new empty document is started and false returned.
        /// </summary>
        public bool Open(string fileName)
        {
            New();
            return false;
        }

        /// <summary>
        /// Drawing files are not written: nothing is saved and false returned.
        /// </summary>
        public bool SaveAs(string fileName)
        {
            return false;
        }

        public void Redraw(bool refresh)
        {
            if (ActiveLayOut.Control != null)
                ActiveLayOut.Control.Invalidate();
        }

        /// <summary>
        /// The drawing point under the mouse's last position on the control that shows the document.
        /// </summary>
        public gPoint CCS_CursorPos()
        {
            VectorDrawBaseControl c = ActiveLayOut.Control;
            return c != null ? c.ToWorld(c.CursorPoint) : new gPoint();
        }

        public void Prompt(string text)
        {
            PromptText = text;
            Redraw(true);
        }

        /// <summary>
        /// Typed commands are not run here; false.
        /// </summary>
        public bool PostCommandActionString(VectorDrawBaseControl control, string command)
        {
            return false;
        }

        // A figure made by a command: the document's defaults, then into the layout.
        internal void AddNew(vdFigure f)
        {
            f.SetUnRegisterDocument(this);
            f.setDocumentDefaults();
            ActiveLayOut.Entities.AddItem(f);
        }
    }
}

namespace VectorDraw.Professional.vdPrimaries
{
    using VectorDraw.Professional.vdObjects;

    public class vdPrimary : vdObject
    {
        public vdDocument Document { get; internal set; }

        /// <summary>
        /// Ties the object to a document without adding it anywhere.
        /// </summary>
        public void SetUnRegisterDocument(vdDocument doc)
        {
            Document = doc;
        }
    }

    public class vdLayer : vdPrimary
    {
        public string Name { get; set; }
        public bool On { get; set; } = true;
        public bool Frozen { get; set; }
        public vdColor PenColor { get; set; } = new vdColor { IsForGround = true };
    }

    public class vdTextstyle : vdPrimary
    {
        public string Name { get; set; }
        public string FontFile { get; set; } = "Arial";
        public double Height { get; set; }
    }

    public class vdLineType : vdPrimary
    {
        public string Name { get; set; }
    }

    public class vdDimstyle : vdPrimary
    {
        public string Name { get; set; }
        public vdTextstyle TextStyle { get; set; }
        public double TextHeight { get; set; } = 0.18;
        public VdConstDimTextVerJust TextVerJust { get; set; }
        public VdConstDimTextHorRot TextHorRotation { get; set; }
        public LUnits.LUnitType DimLunit { get; set; } = LUnits.LUnitType.Decimal;
        public double ArrowSize { get; set; } = 0.18;
        public int DecimalPrecision { get; set; } = 4;
        public double LinearScaleFactor { get; set; } = 1;
    }

    public class vdMultilineStyle : vdPrimary
    {
        public string Name { get; set; }
    }

    public class vdHatchPattern : vdPrimary
    {
        public string Name { get; set; }
    }

    /// <summary>
    /// A named table of a document (layers, styles ...): names match without regard to case.
    /// </summary>
    public class vdNamedTable<T> : List<T> where T : vdPrimary, new()
    {
        readonly vdDocument doc;
        readonly Func<T, string> name;
        readonly Action<T, string> setName;

        internal vdNamedTable(vdDocument doc, Func<T, string> name, Action<T, string> setName)
        {
            this.doc = doc;
            this.name = name;
            this.setName = setName;
        }

        public T FindName(string n)
        {
            return this.FirstOrDefault(x => string.Equals(name(x), n, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Adds a new item with that name, or gives the one that has it.
        /// </summary>
        public T Add(string n)
        {
            T item = FindName(n);
            if (item != null)
                return item;
            item = new T();
            item.SetUnRegisterDocument(doc);
            setName(item, n);
            Add(item);
            return item;
        }
    }

    public class vdLayers : vdNamedTable<vdLayer>
    {
        internal vdLayers(vdDocument doc) : base(doc, x => x.Name, (x, n) => x.Name = n) { }
    }

    public class vdTextstyles : vdNamedTable<vdTextstyle>
    {
        internal vdTextstyles(vdDocument doc) : base(doc, x => x.Name, (x, n) => x.Name = n) { }
    }

    public class vdLineTypes : vdNamedTable<vdLineType>
    {
        internal vdLineTypes(vdDocument doc) : base(doc, x => x.Name, (x, n) => x.Name = n) { }
    }

    public class vdDimstyles : vdNamedTable<vdDimstyle>
    {
        internal vdDimstyles(vdDocument doc) : base(doc, x => x.Name, (x, n) => x.Name = n) { }
    }

    public class vdMultilineStyles : vdNamedTable<vdMultilineStyle>
    {
        internal vdMultilineStyles(vdDocument doc) : base(doc, x => x.Name, (x, n) => x.Name = n) { }
    }

    public class vdHatchPatterns : vdNamedTable<vdHatchPattern>
    {
        internal vdHatchPatterns(vdDocument doc) : base(doc, x => x.Name, (x, n) => x.Name = n) { }
    }

    public class vdBlocks : vdNamedTable<vdBlock>
    {
        internal vdBlocks(vdDocument doc) : base(doc, x => x.Name, (x, n) => x.Name = n) { }

        /// <summary>
        /// Drawing files are not read: a file that exists gives an empty block named after it, a missing one null.
        /// </summary>
        public vdBlock AddFromFile(string fileName, bool redefine)
        {
            return System.IO.File.Exists(fileName) ? Add(System.IO.Path.GetFileNameWithoutExtension(fileName)) : null;
        }
    }
}

namespace VectorDraw.Professional.vdCollections
{
    using VectorDraw.Professional.vdObjects;

    public class vdSelection : List<vdFigure>
    {
        public string Name;
        public vdDocument Document { get; internal set; }

        public vdSelection(string name)
        {
            Name = name;
        }

        public void SetUnRegisterDocument(vdDocument doc)
        {
            Document = doc;
        }

        /// <summary>
        /// Replaces the content with the figures of the document's layout that the filter accepts.
        /// </summary>
        public void FilterSelect(vdFilterObject filter)
        {
            Clear();
            if (Document == null)
                return;
            foreach (vdFigure f in Document.ActiveLayOut.Entities)
                if (filter.Accepts(f))
                    Add(f);
        }

        /// <summary>
        /// Shows or hides the grips of the selected figures (drawn as their highlight).
        /// </summary>
        public void ShowGrips(bool show)
        {
            foreach (vdFigure f in this)
                f.HighLight = show;
        }

        // half the side of the pick box around a picked point, in pixels
        const int PickSize = 5;

        /// <summary>
        /// Adds the figures inside (window) or crossing (crossing window: their lines pass through
        /// it) the polygon of the points, taken in drawing units; null when none is found. A single
        /// point is a pick: the polygon is the pick box around it.
        /// </summary>
        public vdSelection Select(RenderSelect.SelectingMode mode, gPoints points)
        {
            if (Document == null || points == null || points.Count == 0)
                return null;
            Box area = new Box();
            double d = points.Count == 1 ? PickSize * Document.ActiveLayOut.PixelSize : 0;
            foreach (gPoint p in points)
            {
                area.AddPoint(new gPoint(p.x - d, p.y - d));
                area.AddPoint(new gPoint(p.x + d, p.y + d));
            }
            int before = Count;
            foreach (vdFigure f in Document.ActiveLayOut.Entities)
            {
                Box b = f.BoundingBox;
                if (b.IsEmpty || !f.IsShown || Contains(f))
                    continue;
                bool inside = b.Left >= area.Left && b.Right <= area.Right && b.Bottom >= area.Bottom && b.Top <= area.Top;
                if (mode == RenderSelect.SelectingMode.WindowPolygon ? inside : f.Crosses(area))
                    Add(f);
            }
            return Count > before ? this : null;
        }
    }

    public class vdSelections : List<vdSelection>
    {
    }
}
