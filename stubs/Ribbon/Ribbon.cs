// Stand-in for the WinForms ribbon control (Ribbon, RibbonTab, RibbonPanel, RibbonButton,
// RibbonComboBox in System.Windows.Forms), written from what 006_EvnoVo's frmMain calls: a
// control docked on top that paints the headers of the visible tabs and, below them, the visible
// panels of the active tab with their visible buttons and combo boxes (small image and text,
// three rows to a column, the panel's name underneath). A click on a header makes that tab active
// and raises its ActiveChanged; a click on an enabled button raises its Click, or, for a button
// with drop-down items, opens them as a menu whose entries raise their own Click; a combo box
// opens its values and raises DropDownItemClicked with the one chosen. Tooltips show on hover.
// No orb, caption bar, quick-access toolbar, contextual tabs, keyboard tips, scrolling of
// panels that do not fit, collapsing, animation or editable combo text.
using System.Collections.ObjectModel;
using System.Drawing;

namespace System.Windows.Forms
{
    /// <summary>
    /// Layout is not stored: DoLayout recomputes the bounds of every header, panel and item from
    /// Tabs on each paint and on each hit test for a mouse move or click, so changes to text,
    /// visibility or the collections show up on the next repaint or mouse event. Each element finds
    /// its Ribbon through parent links, which a RibbonCollection sets when the element is added and
    /// clears when it is removed. The setters of Text, Visible, Enabled, SelectedIndex and
    /// ButtonMoreVisible then invalidate that ribbon. When the active tab is hidden or not in Tabs,
    /// the first visible tab is shown instead, without changing ActiveTab or raising ActiveChanged.
    /// </summary>
    public enum RibbonTheme
    {
        Blue,
        Black
    }

    public enum RibbonButtonStyle
    {
        Normal,
        DropDown
    }

    public class RibbonItemEventArgs : EventArgs
    {
        public RibbonItemEventArgs(RibbonItem item)
        {
            Item = item;
        }

        public RibbonItem Item { get; private set; }
    }

    /// <summary>What tabs, panels and items share: text, tag, visibility, and the way up to the ribbon.</summary>
    public abstract class RibbonElement
    {
        private string _text = "";
        private bool _visible = true;
        internal object parent;
        internal Rectangle bounds;

        public string Text
        {
            get { return _text; }
            set { _text = value ?? ""; Changed(); }
        }

        public object Tag { get; set; }

        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; Changed(); }
        }

        internal Ribbon Owner
        {
            get
            {
                object p = parent;
                while (p is RibbonElement)
                    p = ((RibbonElement)p).parent;
                return p as Ribbon;
            }
        }

        internal void Changed()
        {
            Ribbon r = Owner;
            if (r != null)
                r.Invalidate();
        }
    }

    /// <summary>A list of tabs, panels or items that tells the ribbon when it changes.</summary>
    public class RibbonCollection<T> : Collection<T> where T : RibbonElement
    {
        private readonly object _owner;

        internal RibbonCollection(object owner)
        {
            _owner = owner;
        }

        public T Find(Predicate<T> match)
        {
            foreach (T t in this)
            {
                if (match(t))
                    return t;
            }
            return null;
        }

        protected override void InsertItem(int index, T item)
        {
            item.parent = _owner;
            base.InsertItem(index, item);
            Changed();
        }

        protected override void SetItem(int index, T item)
        {
            item.parent = _owner;
            base.SetItem(index, item);
            Changed();
        }

        protected override void RemoveItem(int index)
        {
            this[index].parent = null;
            base.RemoveItem(index);
            Changed();
        }

        protected override void ClearItems()
        {
            foreach (T t in this)
                t.parent = null;
            base.ClearItems();
            Changed();
        }

        private void Changed()
        {
            if (_owner is Ribbon)
                ((Ribbon)_owner).Invalidate();
            else if (_owner is RibbonElement)
                ((RibbonElement)_owner).Changed();
        }
    }

    public class RibbonTab : RibbonElement
    {
        public RibbonTab(string text)
        {
            Text = text;
            Panels = new RibbonCollection<RibbonPanel>(this);
        }

        public RibbonCollection<RibbonPanel> Panels { get; private set; }

        public event EventHandler ActiveChanged;

        internal void OnActiveChanged()
        {
            if (ActiveChanged != null)
                ActiveChanged(this, EventArgs.Empty);
        }
    }

    public class RibbonPanel : RibbonElement
    {
        private bool _buttonMoreVisible;
        internal Rectangle moreBounds;

        public RibbonPanel(string text)
        {
            Text = text;
            Items = new RibbonCollection<RibbonItem>(this);
        }

        public RibbonCollection<RibbonItem> Items { get; private set; }

        public Image Image { get; set; }

        public bool ButtonMoreVisible
        {
            get { return _buttonMoreVisible; }
            set { _buttonMoreVisible = value; Changed(); }
        }

        public event EventHandler ButtonMoreClick;

        internal void OnButtonMoreClick()
        {
            if (ButtonMoreClick != null)
                ButtonMoreClick(this, EventArgs.Empty);
        }
    }

    public abstract class RibbonItem : RibbonElement
    {
        private bool _enabled = true;

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; Changed(); }
        }

        public string ToolTip { get; set; }
    }

    public class RibbonButton : RibbonItem
    {
        public RibbonButton()
        {
            DropDownItems = new RibbonCollection<RibbonItem>(this);
        }

        public RibbonButton(string text)
            : this()
        {
            Text = text;
        }

        public RibbonButtonStyle Style { get; set; }
        public Image SmallImage { get; set; }
        public Image LargeImage { get; set; }
        public RibbonCollection<RibbonItem> DropDownItems { get; private set; }

        public event EventHandler Click;

        internal void OnClick()
        {
            if (Click != null)
                Click(this, EventArgs.Empty);
        }
    }

    public class RibbonComboBox : RibbonItem
    {
        public delegate void RibbonItemEventHandler(object sender, RibbonItemEventArgs e);

        private int _selectedIndex = -1;

        public RibbonComboBox()
        {
            DropDownItems = new RibbonCollection<RibbonItem>(this);
        }

        public bool AllowTextEdit { get; set; }
        public RibbonCollection<RibbonItem> DropDownItems { get; private set; }

        /// <summary>The chosen value, -1 for none; the box shows its text.</summary>
        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set { _selectedIndex = value; Changed(); }
        }

        public event RibbonItemEventHandler DropDownItemClicked;

        internal void OnDropDownItemClicked(RibbonItem item)
        {
            SelectedIndex = DropDownItems.IndexOf(item);
            if (DropDownItemClicked != null)
                DropDownItemClicked(this, new RibbonItemEventArgs(item));
        }
    }

    public class Ribbon : Control
    {
        private const int HeaderHeight = 24;
        private const int CaptionHeight = 17;
        private const int RowHeight = 22;
        private const int Rows = 3;
        private const int ComboWidth = 140;

        private RibbonTab _activeTab;
        private RibbonElement _hover;
        private readonly ToolTip _toolTip = new ToolTip();

        public Ribbon()
        {
            Tabs = new RibbonCollection<RibbonTab>(this);
            Dock = DockStyle.Top;
            Height = 120;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public RibbonCollection<RibbonTab> Tabs { get; private set; }

        public bool OrbVisible { get; set; }
        public bool CaptionBarVisible { get; set; }

        private RibbonTheme _theme;

        public RibbonTheme ThemeColor
        {
            get { return _theme; }
            set { _theme = value; Invalidate(); }
        }

        /// <summary>The tab whose panels are shown; setting another one raises its ActiveChanged.</summary>
        public RibbonTab ActiveTab
        {
            get { return _activeTab; }
            set
            {
                if (value == _activeTab) return;
                _activeTab = value;
                Invalidate();
                if (value != null)
                    value.OnActiveChanged();
            }
        }

        // The active tab if it is shown, else the first tab shown.
        private RibbonTab ShownTab
        {
            get
            {
                if (_activeTab != null && _activeTab.Visible && Tabs.Contains(_activeTab))
                    return _activeTab;
                foreach (RibbonTab t in Tabs)
                    if (t.Visible) return t;
                return null;
            }
        }

        private Color Back { get { return _theme == RibbonTheme.Black ? Color.FromArgb(83, 83, 83) : Color.FromArgb(223, 233, 245); } }
        private Color PanelBack { get { return _theme == RibbonTheme.Black ? Color.FromArgb(110, 110, 110) : Color.FromArgb(240, 245, 252); } }
        private Color Fore { get { return _theme == RibbonTheme.Black ? Color.White : Color.FromArgb(21, 66, 139); } }
        private Color Border { get { return _theme == RibbonTheme.Black ? Color.FromArgb(40, 40, 40) : Color.FromArgb(141, 178, 227); } }
        private Color Hot { get { return Color.FromArgb(255, 226, 140); } }

        private static bool IsDropDown(RibbonItem item)
        {
            var b = item as RibbonButton;
            return b != null && (b.Style == RibbonButtonStyle.DropDown || b.DropDownItems.Count > 0);
        }

        private static Size Measure(string text)
        {
            return TextRenderer.MeasureText(text ?? "", SystemFonts.MenuFont ?? Control.DefaultFont);
        }

        private Font TextFont { get { return SystemFonts.MenuFont ?? Font; } }

        // Places headers, panels and items; the bounds are kept for painting and hit testing.
        private void DoLayout()
        {
            int x = 4;
            foreach (RibbonTab t in Tabs)
            {
                t.bounds = Rectangle.Empty;
                if (!t.Visible) continue;
                int w = Measure(t.Text).Width + 16;
                t.bounds = new Rectangle(x, 2, w, HeaderHeight - 2);
                x += w + 2;
            }

            RibbonTab tab = ShownTab;
            if (tab == null) return;
            x = 4;
            int top = HeaderHeight + 3;
            int itemsBottom = Height - CaptionHeight - 3;
            foreach (RibbonPanel p in tab.Panels)
            {
                p.bounds = Rectangle.Empty;
                if (!p.Visible) continue;
                int px = x + 4, colWidth = 0, row = 0;
                foreach (RibbonItem it in p.Items)
                {
                    it.bounds = Rectangle.Empty;
                    if (!it.Visible) continue;
                    int w = it is RibbonComboBox ? ComboWidth : 16 + 4 + Measure(it.Text).Width + (IsDropDown(it) ? 12 : 4);
                    if (row == Rows || top + (row + 1) * RowHeight > itemsBottom && row > 0)
                    {
                        px += colWidth + 4;
                        colWidth = 0;
                        row = 0;
                    }
                    it.bounds = new Rectangle(px, top + row * RowHeight, w, RowHeight - 1);
                    colWidth = Math.Max(colWidth, w);
                    row++;
                }
                int right = Math.Max(px + colWidth + 4, x + Measure(p.Text).Width + 8 + (p.ButtonMoreVisible ? 14 : 0));
                p.bounds = new Rectangle(x, top - 1, right - x, Height - top - 1);
                p.moreBounds = p.ButtonMoreVisible ? new Rectangle(p.bounds.Right - 14, p.bounds.Bottom - CaptionHeight + 2, 12, CaptionHeight - 4) : Rectangle.Empty;
                x = right + 3;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            DoLayout();
            Graphics g = e.Graphics;
            g.Clear(Back);
            RibbonTab shown = ShownTab;
            using (var border = new Pen(Border))
            using (var panelBack = new SolidBrush(PanelBack))
            using (var hot = new SolidBrush(Hot))
            {
                g.DrawLine(border, 0, HeaderHeight, Width, HeaderHeight);
                foreach (RibbonTab t in Tabs)
                {
                    if (!t.Visible) continue;
                    if (t == shown)
                    {
                        g.FillRectangle(panelBack, t.bounds);
                        g.DrawRectangle(border, t.bounds.X, t.bounds.Y, t.bounds.Width, t.bounds.Height);
                    }
                    else if (t == _hover)
                    {
                        g.FillRectangle(hot, t.bounds);
                    }
                    TextRenderer.DrawText(g, t.Text, TextFont, t.bounds, Fore, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                }
                if (shown == null) return;
                foreach (RibbonPanel p in shown.Panels)
                {
                    if (!p.Visible) continue;
                    g.FillRectangle(panelBack, p.bounds);
                    g.DrawRectangle(border, p.bounds);
                    var caption = new Rectangle(p.bounds.X, p.bounds.Bottom - CaptionHeight, p.bounds.Width - (p.ButtonMoreVisible ? 14 : 0), CaptionHeight);
                    TextRenderer.DrawText(g, p.Text, TextFont, caption, Fore, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                    if (p.ButtonMoreVisible)
                    {
                        if (_hover == p) g.FillRectangle(hot, p.moreBounds);
                        TextRenderer.DrawText(g, "\u2198", TextFont, p.moreBounds, Fore, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                    }
                    foreach (RibbonItem it in p.Items)
                    {
                        if (it.Visible) PaintItem(g, it, border, hot);
                    }
                }
            }
        }

        private void PaintItem(Graphics g, RibbonItem it, Pen border, Brush hot)
        {
            Rectangle r = it.bounds;
            Color fore = it.Enabled ? Fore : SystemColors.GrayText;
            var combo = it as RibbonComboBox;
            if (combo != null)
            {
                g.FillRectangle(Brushes.White, r);
                g.DrawRectangle(border, r);
                string text = combo.SelectedIndex >= 0 && combo.SelectedIndex < combo.DropDownItems.Count ? combo.DropDownItems[combo.SelectedIndex].Text : "";
                TextRenderer.DrawText(g, text, TextFont, new Rectangle(r.X + 2, r.Y, r.Width - 16, r.Height), it.Enabled ? Color.Black : SystemColors.GrayText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                TextRenderer.DrawText(g, "\u25BE", TextFont, new Rectangle(r.Right - 14, r.Y, 14, r.Height), fore, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                return;
            }
            if (it == _hover && it.Enabled)
            {
                g.FillRectangle(hot, r);
                g.DrawRectangle(border, r);
            }
            var b = it as RibbonButton;
            Image img = b != null ? (b.SmallImage ?? b.LargeImage) : null;
            if (img != null)
            {
                if (it.Enabled) g.DrawImage(img, new Rectangle(r.X + 2, r.Y + 3, 16, 16));
                else
                {
                    using (var small = new Bitmap(img, 16, 16))
                        ControlPaint.DrawImageDisabled(g, small, r.X + 2, r.Y + 3, PanelBack);
                }
            }
            TextRenderer.DrawText(g, it.Text, TextFont, new Rectangle(r.X + 20, r.Y, r.Width - 20, r.Height), fore, TextFormatFlags.VerticalCenter);
            if (IsDropDown(it))
                TextRenderer.DrawText(g, "\u25BE", TextFont, new Rectangle(r.Right - 12, r.Y, 12, r.Height), fore, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }

        // The header, the "more" button of a panel, or the item under the point; null for none.
        private RibbonElement HitTest(Point pt)
        {
            DoLayout();
            foreach (RibbonTab t in Tabs)
                if (t.Visible && t.bounds.Contains(pt)) return t;
            RibbonTab shown = ShownTab;
            if (shown == null) return null;
            foreach (RibbonPanel p in shown.Panels)
            {
                if (!p.Visible) continue;
                if (p.ButtonMoreVisible && p.moreBounds.Contains(pt)) return p;
                foreach (RibbonItem it in p.Items)
                    if (it.Visible && it.bounds.Contains(pt)) return it;
            }
            return null;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            RibbonElement h = HitTest(e.Location);
            if (h == _hover) return;
            _hover = h;
            var item = h as RibbonItem;
            _toolTip.SetToolTip(this, item != null ? item.ToolTip : null);
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _hover = null;
            Invalidate();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Button != MouseButtons.Left) return;
            RibbonElement h = HitTest(e.Location);
            if (h is RibbonTab)
            {
                ActiveTab = (RibbonTab)h;
            }
            else if (h is RibbonPanel)
            {
                ((RibbonPanel)h).OnButtonMoreClick();
            }
            else if (h is RibbonComboBox)
            {
                var combo = (RibbonComboBox)h;
                if (combo.Enabled)
                    ShowMenu(combo.DropDownItems, combo, combo.bounds);
            }
            else if (h is RibbonButton)
            {
                var button = (RibbonButton)h;
                if (!button.Enabled) return;
                if (IsDropDown(button))
                    ShowMenu(button.DropDownItems, null, button.bounds);
                else
                    button.OnClick();
            }
        }

        // Opens items as a menu under the given bounds; a chosen entry goes to the combo box,
        // when there is one, else raises its own Click.
        private void ShowMenu(RibbonCollection<RibbonItem> items, RibbonComboBox combo, Rectangle under)
        {
            var menu = new ContextMenuStrip();
            AddMenuItems(menu.Items, items, combo);
            menu.Closed += (s, a) => BeginInvoke(new MethodInvoker(menu.Dispose));
            menu.Show(this, new Point(under.Left, under.Bottom));
        }

        private static void AddMenuItems(ToolStripItemCollection target, RibbonCollection<RibbonItem> items, RibbonComboBox combo)
        {
            foreach (RibbonItem it in items)
            {
                if (!it.Visible) continue;
                var b = it as RibbonButton;
                var mi = new ToolStripMenuItem(it.Text, b != null ? b.SmallImage : null);
                mi.Enabled = it.Enabled;
                mi.ToolTipText = it.ToolTip;
                RibbonItem chosen = it;
                if (combo != null)
                {
                    mi.Checked = combo.DropDownItems.IndexOf(it) == combo.SelectedIndex;
                    mi.Click += (s, a) => combo.OnDropDownItemClicked(chosen);
                }
                else if (b != null && b.DropDownItems.Count > 0)
                {
                    AddMenuItems(mi.DropDownItems, b.DropDownItems, null);
                }
                else if (b != null)
                {
                    mi.Click += (s, a) => b.OnClick();
                }
                target.Add(mi);
            }
        }
    }
}
