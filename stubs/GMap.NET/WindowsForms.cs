// Stand-in for GMap.NET.WindowsForms, written from what 001_braleLix calls: a WinForms control
// that keeps its overlays with their markers, routes and polygons, converts between lat/lon and
// control points (Web Mercator at the control's zoom and position), draws them in OnPaint,
// pans with a left-button drag, zooms with the wheel, raises the click of the marker under the
// mouse, else of the route, else of the polygon, and reads the placemarks of a KMZ file into a
// new overlay. It draws no map tiles (nothing is fetched: the background is EmptyTileColor);
// tile, cache, bearing and colour-mode settings are kept but not applied.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using GMap.NET.MapProviders;
using GMap.NET.WindowsForms.Markers;

namespace GMap.NET.WindowsForms
{
    public delegate void MarkerClick(GMapMarker item, MouseEventArgs e);
    public delegate void RouteClick(GMapRoute item, MouseEventArgs e);
    public delegate void PolygonClick(GMapPolygon item, MouseEventArgs e);

    public enum HelperLineOptions
    {
        DontShow,
        ShowAlways,
        ShowOnModifierKey
    }

    public enum ScaleModes
    {
        Integer,
        Fractional
    }

    /// <summary>
    /// A list of overlay items that tells each item which overlay holds it.
    /// </summary>
    public class GMapItemCollection<T> : Collection<T> where T : class
    {
        readonly GMapOverlay owner;
        readonly Action<T, GMapOverlay> setOverlay;

        internal GMapItemCollection(GMapOverlay owner, Action<T, GMapOverlay> setOverlay)
        {
            this.owner = owner;
            this.setOverlay = setOverlay;
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            setOverlay(item, owner);
        }

        protected override void SetItem(int index, T item)
        {
            setOverlay(this[index], null);
            base.SetItem(index, item);
            setOverlay(item, owner);
        }

        protected override void RemoveItem(int index)
        {
            setOverlay(this[index], null);
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (T item in this)
                setOverlay(item, null);
            base.ClearItems();
        }
    }

    public class GMapOverlay
    {
        public readonly GMapItemCollection<GMapMarker> Markers;
        public readonly GMapItemCollection<GMapRoute> Routes;
        public readonly GMapItemCollection<GMapPolygon> Polygons;
        public bool IsVisibile = true;
        internal GMapControl Control;

        public GMapOverlay()
        {
            Markers = new GMapItemCollection<GMapMarker>(this, (m, o) => m.Overlay = o);
            Routes = new GMapItemCollection<GMapRoute>(this, (r, o) => r.Overlay = o);
            Polygons = new GMapItemCollection<GMapPolygon>(this, (p, o) => p.Overlay = o);
        }
    }

    public class GMapMarker
    {
        public PointLatLng Position;
        public object Tag;
        public string ToolTipText;
        public bool IsHitTestVisible = true;
        public GMapOverlay Overlay { get; internal set; }

        public GMapMarker(PointLatLng pos)
        {
            Position = pos;
        }

        internal virtual Rectangle Bounds(Point p)
        {
            return new Rectangle(p.X - 5, p.Y - 5, 10, 10);
        }

        internal virtual void Draw(Graphics g, Point p)
        {
            g.FillEllipse(Brushes.Red, Bounds(p));
        }
    }

    public class GMapRoute : MapRoute
    {
        public Pen Stroke = new Pen(Color.FromArgb(144, Color.MidnightBlue), 5);
        public bool IsHitTestVisible;
        public GMapOverlay Overlay { get; internal set; }

        public GMapRoute(string name) : base(name)
        {
        }

        public GMapRoute(IEnumerable<PointLatLng> points, string name) : base(points, name)
        {
        }
    }

    public class GMapPolygon : MapRoute
    {
        public Pen Stroke = new Pen(Color.FromArgb(155, Color.MidnightBlue), 5);
        public Brush Fill = new SolidBrush(Color.FromArgb(62, Color.AliceBlue));
        public bool IsHitTestVisible;
        public GMapOverlay Overlay { get; internal set; }

        public GMapPolygon(List<PointLatLng> points, string name) : base(points, name)
        {
        }
    }

    /// <summary>
    /// The overlays of a control; each one added learns its control.
    /// </summary>
    public class GMapOverlayCollection : Collection<GMapOverlay>
    {
        readonly GMapControl owner;

        internal GMapOverlayCollection(GMapControl owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, GMapOverlay item)
        {
            base.InsertItem(index, item);
            item.Control = owner;
            owner.Invalidate();
        }

        protected override void ClearItems()
        {
            foreach (GMapOverlay o in this)
                o.Control = null;
            base.ClearItems();
        }
    }

    public class GMapControl : UserControl
    {
        public readonly GMapOverlayCollection Overlays;

        public event MarkerClick OnMarkerClick;
        public event RouteClick OnRouteClick;
        public event PolygonClick OnPolygonClick;

        GMapProvider mapProvider = OpenStreetMapProvider.Instance;
        PointLatLng position;
        double zoom;
        int minZoom = 2;
        int maxZoom = 17;

        Point dragStart;
        PointLatLng dragPosition;
        bool dragging;
        bool dragged;

        // Kept as set; the control draws no tiles, so these change nothing on screen.
        public float Bearing { get; set; }
        public bool GrayScaleMode { get; set; }
        public bool NegativeMode { get; set; }
        public HelperLineOptions HelperLineOption { get; set; }
        public int LevelsKeepInMemory { get; set; }
        public int RetryLoadTile { get; set; }
        public ScaleModes ScaleMode { get; set; }
        public Color SelectedAreaFillColor { get; set; }
        public bool ShowTileGridLines { get; set; }

        public bool CanDragMap { get; set; } = true;
        public bool MarkersEnabled { get; set; } = true;
        public bool RoutesEnabled { get; set; } = true;
        public bool PolygonsEnabled { get; set; } = true;
        public bool MouseWheelZoomEnabled { get; set; } = true;
        public MouseWheelZoomType MouseWheelZoomType { get; set; } = MouseWheelZoomType.MousePositionAndCenter;
        public Color EmptyTileColor { get; set; } = Color.Navy;

        public GMapControl()
        {
            Overlays = new GMapOverlayCollection(this);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        public GMapProvider MapProvider
        {
            get { return mapProvider; }
            set { mapProvider = value; Invalidate(); }
        }

        /// <summary>
        /// The geographic point at the centre of the control.
        /// </summary>
        public PointLatLng Position
        {
            get { return position; }
            set { position = value; Invalidate(); }
        }

        public int MinZoom
        {
            get { return minZoom; }
            set { minZoom = value; }
        }

        public int MaxZoom
        {
            get { return maxZoom; }
            set { maxZoom = value; }
        }

        /// <summary>
        /// The zoom level, held between MinZoom and MaxZoom.
        /// </summary>
        public double Zoom
        {
            get { return zoom; }
            set
            {
                zoom = Math.Max(minZoom, Math.Min(maxZoom, value));
                Invalidate();
            }
        }

        void CenterPixel(out double cx, out double cy)
        {
            PureProjection.ToPixel(position.Lat, position.Lng, zoom, out cx, out cy);
        }

        public PointLatLng FromLocalToLatLng(int x, int y)
        {
            double cx, cy;
            CenterPixel(out cx, out cy);
            return PureProjection.FromPixel(cx + x - Width / 2.0, cy + y - Height / 2.0, zoom);
        }

        /// <summary>
        /// This stub makes this internal and returns a System.Drawing.Point, whereas GMap.NET's
        /// FromLatLngToLocal is public and returns a GPoint.
        /// </summary>
        internal Point FromLatLngToLocal(PointLatLng p)
        {
            double cx, cy, px, py;
            CenterPixel(out cx, out cy);
            PureProjection.ToPixel(p.Lat, p.Lng, zoom, out px, out py);
            return new Point((int)Math.Round(px - cx + Width / 2.0), (int)Math.Round(py - cy + Height / 2.0));
        }

        /// <summary>
        /// Centres the control on the route's points and takes the largest zoom that shows them
        /// all; false when the route has no points.
        /// </summary>
        public bool ZoomAndCenterRoute(MapRoute route)
        {
            if (route == null || route.Points.Count == 0)
                return false;
            double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;
            foreach (PointLatLng p in route.Points)
            {
                double x, y;
                PureProjection.ToPixel(p.Lat, p.Lng, 0, out x, out y);
                minX = Math.Min(minX, x); maxX = Math.Max(maxX, x);
                minY = Math.Min(minY, y); maxY = Math.Max(maxY, y);
            }
            double z = maxZoom;
            double w = maxX - minX, h = maxY - minY;
            if (w > 0 || h > 0)
            {
                double fx = w > 0 ? Width / w : double.MaxValue;
                double fy = h > 0 ? Height / h : double.MaxValue;
                z = Math.Floor(Math.Log(Math.Min(fx, fy), 2));
            }
            position = PureProjection.FromPixel((minX + maxX) / 2, (minY + maxY) / 2, 0);
            Zoom = z;
            return true;
        }

        /// <summary>
        /// Reads the placemarks of the KML inside a KMZ file (points, lines, polygon outer rings)
        /// into a new overlay; false when the file holds no KML or no placemark.
        /// </summary>
        public bool ImportFromKmz(string file)
        {
            XDocument doc = null;
            using (ZipArchive zip = new ZipArchive(File.OpenRead(file), ZipArchiveMode.Read))
            {
                ZipArchiveEntry entry = zip.Entries.FirstOrDefault(en => en.FullName.EndsWith(".kml", StringComparison.OrdinalIgnoreCase));
                if (entry == null)
                    return false;
                using (Stream s = entry.Open())
                    doc = XDocument.Load(s);
            }

            GMapOverlay overlay = new GMapOverlay();
            foreach (XElement pm in doc.Descendants().Where(el => el.Name.LocalName == "Placemark"))
            {
                string name = pm.Elements().Where(el => el.Name.LocalName == "name").Select(el => el.Value).FirstOrDefault();
                foreach (XElement geo in pm.Descendants())
                {
                    string kind = geo.Name.LocalName;
                    if (kind != "Point" && kind != "LineString" && kind != "Polygon")
                        continue;
                    XElement coords = geo.Descendants().FirstOrDefault(el => el.Name.LocalName == "coordinates");
                    if (coords == null)
                        continue;
                    List<PointLatLng> pts = ReadCoordinates(coords.Value);
                    if (pts.Count == 0)
                        continue;
                    if (kind == "Point")
                        overlay.Markers.Add(new GMarkerGoogle(pts[0], GMarkerGoogleType.red) { ToolTipText = name });
                    else if (kind == "LineString")
                        overlay.Routes.Add(new GMapRoute(pts, name));
                    else
                        overlay.Polygons.Add(new GMapPolygon(pts, name));
                }
            }
            if (overlay.Markers.Count + overlay.Routes.Count + overlay.Polygons.Count == 0)
                return false;
            Overlays.Add(overlay);
            Invalidate();
            return true;
        }

        // KML coordinates are "lon,lat[,alt]" tuples separated by blanks.
        static List<PointLatLng> ReadCoordinates(string text)
        {
            List<PointLatLng> pts = new List<PointLatLng>();
            foreach (string tuple in text.Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] v = tuple.Split(',');
                double lng, lat;
                if (v.Length >= 2 &&
                    double.TryParse(v[0], NumberStyles.Float, CultureInfo.InvariantCulture, out lng) &&
                    double.TryParse(v[1], NumberStyles.Float, CultureInfo.InvariantCulture, out lat))
                    pts.Add(new PointLatLng(lat, lng));
            }
            return pts;
        }

        Point[] ToLocal(List<PointLatLng> points)
        {
            return points.Select(FromLatLngToLocal).ToArray();
        }

        /// <summary>
        /// Fills the control with EmptyTileColor and draws only the overlays, with no map
        /// underneath, unlike GMap.NET, which draws the map tiles of MapProvider before the
        /// overlays. Setting MapProvider here only causes a repaint.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(EmptyTileColor);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            foreach (GMapOverlay o in Overlays)
            {
                if (!o.IsVisibile)
                    continue;
                if (PolygonsEnabled)
                    foreach (GMapPolygon p in o.Polygons)
                    {
                        if (p.Points.Count < 3)
                            continue;
                        Point[] pts = ToLocal(p.Points);
                        if (p.Fill != null)
                            g.FillPolygon(p.Fill, pts);
                        if (p.Stroke != null)
                            g.DrawPolygon(p.Stroke, pts);
                    }
                if (RoutesEnabled)
                    foreach (GMapRoute r in o.Routes)
                        if (r.Points.Count > 1 && r.Stroke != null)
                            g.DrawLines(r.Stroke, ToLocal(r.Points));
                if (MarkersEnabled)
                    foreach (GMapMarker m in o.Markers)
                        m.Draw(g, FromLatLngToLocal(m.Position));
            }
            base.OnPaint(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && CanDragMap)
            {
                dragging = true;
                dragged = false;
                dragStart = e.Location;
                dragPosition = position;
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (dragging && (Math.Abs(e.X - dragStart.X) > 3 || Math.Abs(e.Y - dragStart.Y) > 3 || dragged))
            {
                dragged = true;
                double cx, cy;
                PureProjection.ToPixel(dragPosition.Lat, dragPosition.Lng, zoom, out cx, out cy);
                Position = PureProjection.FromPixel(cx - (e.X - dragStart.X), cy - (e.Y - dragStart.Y), zoom);
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            dragging = false;
            base.OnMouseUp(e);
        }

        /// <summary>
        /// A click that ended a drag is not passed on; any other click first reaches the control's
        /// MouseClick handlers, then the marker, route or polygon under it.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            if (dragged)
            {
                dragged = false;
                return;
            }
            base.OnMouseClick(e);
            HitTest(e);
        }

        // Markers are tested before routes and polygons, whatever their overlays (a marker at a
        // route's end is picked, not the route), each kind from the last overlay.
        void HitTest(MouseEventArgs e)
        {
            for (int kind = 0; kind < 3; kind++)
            for (int i = Overlays.Count - 1; i >= 0; i--)
            {
                GMapOverlay o = Overlays[i];
                if (!o.IsVisibile)
                    continue;
                if (kind == 0 && MarkersEnabled)
                    foreach (GMapMarker m in o.Markers)
                        if (m.IsHitTestVisible && m.Bounds(FromLatLngToLocal(m.Position)).Contains(e.Location))
                        {
                            OnMarkerClick?.Invoke(m, e);
                            return;
                        }
                if (kind == 1 && RoutesEnabled)
                    foreach (GMapRoute r in o.Routes)
                        if (r.IsHitTestVisible && r.Points.Count > 1)
                            using (GraphicsPath path = new GraphicsPath())
                            using (Pen pen = new Pen(Color.Black, (r.Stroke != null ? r.Stroke.Width : 1) + 6))
                            {
                                path.AddLines(ToLocal(r.Points));
                                if (path.IsOutlineVisible(e.Location, pen))
                                {
                                    OnRouteClick?.Invoke(r, e);
                                    return;
                                }
                            }
                if (kind == 2 && PolygonsEnabled)
                    foreach (GMapPolygon p in o.Polygons)
                        if (p.IsHitTestVisible && p.Points.Count > 2)
                            using (GraphicsPath path = new GraphicsPath())
                            {
                                path.AddPolygon(ToLocal(p.Points));
                                if (path.IsVisible(e.Location))
                                {
                                    OnPolygonClick?.Invoke(p, e);
                                    return;
                                }
                            }
            }
        }

        /// <summary>
        /// In this stub, MousePositionWithoutCenter works like MousePositionAndCenter: the point
        /// under the mouse becomes the new centre. In GMap.NET, MousePositionWithoutCenter zooms
        /// toward the mouse position but does not make that point the map centre. Each wheel event
        /// moves the rounded zoom one level in the direction of Delta.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (MouseWheelZoomEnabled && e.Delta != 0)
            {
                if (MouseWheelZoomType != MouseWheelZoomType.ViewCenter)
                    position = FromLocalToLatLng(e.X, e.Y);
                Zoom = Math.Round(zoom) + Math.Sign(e.Delta);
            }
            base.OnMouseWheel(e);
        }
    }
}

namespace GMap.NET.WindowsForms.Markers
{
    public enum GMarkerGoogleType
    {
        none,
        red,
        blue,
        green,
        yellow,
        lightblue,
        blue_dot,
        red_dot,
        green_dot
    }

    /// <summary>
    /// A pin: its Bitmap, drawn with the bottom centre on the position, or without one a round
    /// mark in the colour its type names.
    /// </summary>
    public class GMarkerGoogle : GMapMarker
    {
        public Bitmap Bitmap;
        readonly GMarkerGoogleType type;

        public GMarkerGoogle(PointLatLng p, GMarkerGoogleType type) : base(p)
        {
            this.type = type;
        }

        internal override Rectangle Bounds(Point p)
        {
            if (Bitmap != null)
                return new Rectangle(p.X - Bitmap.Width / 2, p.Y - Bitmap.Height, Bitmap.Width, Bitmap.Height);
            int r = type.ToString().EndsWith("_dot") ? 4 : 7;
            return new Rectangle(p.X - r, p.Y - r, 2 * r, 2 * r);
        }

        /// <summary>
        /// Without a Bitmap, this stub draws a filled circle in the colour its type names, with a
        /// black outline: radius 4 for the _dot types and 7 for the others. GMap.NET instead draws
        /// the pin image that belongs to the marker type.
        /// </summary>
        internal override void Draw(Graphics g, Point p)
        {
            Rectangle b = Bounds(p);
            if (Bitmap != null)
            {
                g.DrawImage(Bitmap, b);
                return;
            }
            Color c;
            switch (type)
            {
                case GMarkerGoogleType.blue:
                case GMarkerGoogleType.blue_dot: c = Color.Blue; break;
                case GMarkerGoogleType.green:
                case GMarkerGoogleType.green_dot: c = Color.Green; break;
                case GMarkerGoogleType.yellow: c = Color.Yellow; break;
                case GMarkerGoogleType.lightblue: c = Color.LightSkyBlue; break;
                default: c = Color.Red; break;
            }
            using (SolidBrush br = new SolidBrush(c))
                g.FillEllipse(br, b);
            g.DrawEllipse(Pens.Black, b);
        }
    }
}
