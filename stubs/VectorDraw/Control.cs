// Stand-in for the VectorDraw controls (VectorDrawBaseControl, the framed control of vdControls,
// the non-visual vdDocumentComponent) and the style dialogs, written from what 004_lorveTro
// calls. The control holds a vdDocument and paints the figures of its layout plainly in plan on
// a white sheet, zoomed to fit them (or to the window a Zoom command sets), with the document's
// last prompt at the bottom; the wheel zooms and a drag pans. A user pick waits for the next click
// on it (left: the point under the mouse; right or Esc: cancel), pumping messages meanwhile, and
// counts as an open command loop. It has no command line, menus,
// property grid, 3D view, printing or object snaps; the dialogs are not rebuilt and show nothing.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using VectorDraw.Geometry;
using VectorDraw.Professional.Control;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

namespace VectorDraw.Professional.Control
{
    public class VectorDrawBaseControl : UserControl
    {
        vdDocument document;
        // The view: drawing point at the control's centre and pixels per drawing unit; a scale
        // of 0 means "fit the figures" at the next paint.
        double cx, cy, scale;
        Point dragStart;
        bool dragging;

        public VectorDrawBaseControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;
            ActiveDocument = new vdDocument();
        }

        public vdDocument ActiveDocument
        {
            get { return document; }
            set
            {
                if (document != null)
                    document.ActiveLayOut.Control = null;
                document = value;
                if (document != null)
                    document.ActiveLayOut.Control = this;
                scale = 0;
                Invalidate();
            }
        }

        internal double UnitsPerPixel
        {
            get { return scale > 0 ? 1 / scale : 1; }
        }

        // the view before the last zoom, for ZoomPrevious
        double pcx, pcy, pscale;

        void KeepView()
        {
            pcx = cx;
            pcy = cy;
            pscale = scale;
        }

        internal void ZoomExtents()
        {
            KeepView();
            scale = 0;
            Invalidate();
        }

        /// <summary>
        /// Scales the view about its centre (2 shows things twice as large).
        /// </summary>
        internal void ZoomScale(double factor)
        {
            if (scale <= 0)
                Fit();
            KeepView();
            scale *= factor;
            Invalidate();
        }

        internal void ZoomPrevious()
        {
            double x = cx, y = cy, s = scale;
            cx = pcx;
            cy = pcy;
            scale = pscale;
            pcx = x;
            pcy = y;
            pscale = s;
            Invalidate();
        }

        internal void ZoomWindow(gPoint p1, gPoint p2)
        {
            KeepView();
            SetWindow(p1, p2);
        }

        void SetWindow(gPoint p1, gPoint p2)
        {
            double w = Math.Abs(p2.x - p1.x), h = Math.Abs(p2.y - p1.y);
            cx = (p1.x + p2.x) / 2;
            cy = (p1.y + p2.y) / 2;
            scale = w > 0 || h > 0 ? 0.9 * Math.Min(w > 0 ? ClientSize.Width / w : double.MaxValue, h > 0 ? ClientSize.Height / h : double.MaxValue) : 1;
            Invalidate();
        }

        void Fit()
        {
            Box b = new Box();
            foreach (vdFigure f in document.ActiveLayOut.Entities)
                if (f.IsShown)
                    b.AddBox(f.BoundingBox);
            if (b.IsEmpty && document.ActiveLayOut.Limits != null)
                b.AddBox(document.ActiveLayOut.Limits);
            if (b.IsEmpty)
            {
                cx = cy = 0;
                scale = 1;
                return;
            }
            SetWindow(new gPoint(b.Left, b.Bottom), new gPoint(b.Right, b.Top));
        }

        PointF ToScreen(gPoint p)
        {
            return new PointF((float)(ClientSize.Width / 2.0 + (p.x - cx) * scale), (float)(ClientSize.Height / 2.0 - (p.y - cy) * scale));
        }

        internal gPoint ToWorld(Point p)
        {
            if (scale <= 0)
                Fit();
            return new gPoint(cx + (p.X - ClientSize.Width / 2.0) / scale, cy - (p.Y - ClientSize.Height / 2.0) / scale);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (document == null)
                return;
            if (scale <= 0)
                Fit();
            vdRender r = new vdRender { G = e.Graphics, Map = ToScreen, Scale = scale, Foreground = Color.Black };
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            foreach (vdFigure f in document.ActiveLayOut.Entities.ToList())
                f.Paint(r);
            if (!string.IsNullOrEmpty(document.PromptText))
                TextRenderer.DrawText(e.Graphics, document.PromptText, Font, new Point(4, ClientSize.Height - Font.Height - 4), Color.DimGray);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (scale > 0 && e.Delta != 0)
            {
                gPoint before = ToWorld(e.Location);
                scale *= e.Delta > 0 ? 1.25 : 0.8;
                gPoint after = ToWorld(e.Location);
                cx += before.x - after.x;
                cy += before.y - after.y;
                Invalidate();
            }
            base.OnMouseWheel(e);
        }

        // where the mouse last was on the control (CCS_CursorPos)
        internal Point CursorPoint;

        protected override void OnMouseDown(MouseEventArgs e)
        {
            CursorPoint = e.Location;
            if (e.Button == MouseButtons.Middle || e.Button == MouseButtons.Left)
            {
                dragging = true;
                dragStart = e.Location;
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            CursorPoint = e.Location;
            if (dragging && scale > 0)
            {
                cx -= (e.X - dragStart.X) / scale;
                cy += (e.Y - dragStart.Y) / scale;
                dragStart = e.Location;
                Invalidate();
            }
            base.OnMouseMove(e);
        }

        // a user pick under way: the button that ended it and the drawing point clicked
        bool picking;
        MouseButtons pickButton;
        gPoint pickPoint;
        internal bool Picking { get { return picking; } }

        /// <summary>
        /// Waits for the next click on the control: the drawing point of a left click, null for a
        /// right click, Esc or the control going away.
        /// </summary>
        internal gPoint GetUserClick()
        {
            picking = true;
            pickButton = MouseButtons.None;
            while (picking && !IsDisposed)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            picking = false;
            return pickButton == MouseButtons.Left ? pickPoint : null;
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            if (picking)
            {
                pickButton = e.Button;
                pickPoint = ToWorld(e.Location);
                picking = false;
            }
            base.OnMouseClick(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                picking = false;
            base.OnKeyDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            dragging = false;
            base.OnMouseUp(e);
        }
    }
}

namespace VectorDraw.Professional.Components
{
    /// <summary>
    /// A document with no control, for work that draws nothing.
    /// </summary>
    public class vdDocumentComponent : Component
    {
        public readonly vdDocument Document = new vdDocument();
    }
}

namespace vdControls
{
    /// <summary>
    /// The drawing control in a frame; here the frame is only the control, filling it.
    /// </summary>
    public class vdFramedControl : UserControl
    {
        public readonly VectorDrawBaseControl BaseControl = new VectorDrawBaseControl { Dock = DockStyle.Fill };
        public readonly vdCommandLine CommandLine;

        public vdFramedControl()
        {
            Controls.Add(BaseControl);
            CommandLine = new vdCommandLine(BaseControl);
        }

        // Settings of the frame's command line, menus and property grid, which this frame
        // does not have: kept as set.
        public bool DisplayPolarCoord { get; set; }
        public uint HistoryLines { get; set; }
        public bool LoadCommandstxt { get; set; }
        public bool LoadMenutxt { get; set; }
        public uint PropertyGridWidth { get; set; }
    }
}

namespace vdControls
{
    /// <summary>
    /// The frame's command line: typed commands go to the document, which does not run them
    /// here (see vdDocument.PostCommandActionString); Visible only records whether it is shown.
    /// </summary>
    public class vdCommandLine
    {
        readonly VectorDrawBaseControl control;

        internal vdCommandLine(VectorDrawBaseControl control)
        {
            this.control = control;
        }

        public bool Visible { get; set; } = true;

        public bool ExecuteCommand(string command)
        {
            return control.ActiveDocument.PostCommandActionString(control, command);
        }
    }
}

namespace VectorDraw.Professional.Dialogs
{
    /// <summary>
    /// A list of the document's layers, ticked when on; OK sets each layer on or off as ticked.
    /// </summary>
    public static class LayersDialog
    {
        public static bool Show(vdDocument doc)
        {
            using (Form f = new Form { Text = "Layers", Width = 320, Height = 400, StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false })
            {
                CheckedListBox list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
                foreach (vdLayer l in doc.Layers)
                    list.Items.Add(l.Name, l.On);
                Button ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                f.Controls.Add(list);
                f.Controls.Add(ok);
                f.AcceptButton = ok;
                if (f.ShowDialog() != DialogResult.OK)
                    return false;
                for (int i = 0; i < list.Items.Count; i++)
                    doc.Layers[i].On = list.GetItemChecked(i);
                return true;
            }
        }
    }

    // The other style dialogs of the engine are not rebuilt: Show leaves the document as it is
    // and reports that nothing was changed.
    public static class OSnapDialog
    {
        public static bool Show(vdDocument doc, VectorDrawBaseControl control) { return false; }
    }

    public static class frmTextStyle
    {
        public static bool Show(vdDocument doc) { return false; }
    }

    public static class frmPointStyleDialog
    {
        public static bool Show(vdDocument doc) { return false; }
    }

    public static class frmMultilineStyles
    {
        public static bool Show(vdDocument doc) { return false; }
    }

    public static class frmDimStyle
    {
        public static bool Show(vdDocument doc) { return false; }
    }
}
