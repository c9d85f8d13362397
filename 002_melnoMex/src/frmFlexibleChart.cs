/*
 * Paints chart data on a white panel: every paint, and every resize through Invalidate, calls the
 * static drawChart. drawChart clears the area, computes the axis ranges from the points and draws
 * a frame with extreme-value labels and titles. It then joins each series' points with a coloured
 * line. Because drawChart needs only a Graphics, a rectangle and the data, it can draw onto any
 * surface; the form just needs chartData set and a repaint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
    /// <summary>
    /// Disegna un csiChartData: una spezzata per serie, assi con i valori estremi e i titoli.
    /// Anche frmChart e frmSimulGraph disegnano con drawChart.
    /// </summary>
    public partial class frmFlexibleChart : Form
    {
        public csiChartData chartData = null;

        /// <summary>
        /// Colours are picked by series index modulo the eight entries, so the ninth series reuses
        /// blue.
        /// </summary>
        private static readonly Color[] seriesColors = new Color[] {
            Color.Blue, Color.Red, Color.Green, Color.Orange, Color.Purple, Color.Brown, Color.Teal, Color.Black };

        public frmFlexibleChart()
        {
            InitializeComponent();
        }

        private void ChartPanel_Paint(object sender, PaintEventArgs e)
        {
            // The window caption follows the chart title on every paint; with no title the caption
            // keeps its current text.
            if (chartData != null && !string.IsNullOrEmpty(chartData.Title))
                Text = chartData.Title;
            drawChart(e.Graphics, ChartPanel.ClientRectangle, chartData);
        }

        private void ChartPanel_Resize(object sender, EventArgs e)
        {
            ChartPanel.Invalidate();
        }

        /// <summary>
        /// Draws cd in r. The axes span the points of all series (minX/maxX of cd when they
        /// differ); a logarithmic axis (bAxisXLog, bAxisYLog) leaves out points not above zero.
        /// </summary>
        public static void drawChart(Graphics g, Rectangle r, csiChartData cd)
        {
            g.Clear(Color.White);
            if (cd == null || cd.Series == null)
                return;

            // Extremes start inverted so the first accepted point replaces them; on a logarithmic
            // axis they are kept in log10 units, e.g. x = 1000 contributes 3.
            double x0 = double.MaxValue, x1 = double.MinValue, y0 = double.MaxValue, y1 = double.MinValue;
            foreach (csiSeriesDataChart s in cd.Series)
                if (s.Points != null)
                    foreach (csiPointDataChart p in s.Points)
                    {
                        if ((cd.bAxisXLog && p.x <= 0) || (cd.bAxisYLog && p.y <= 0))
                            continue;
                        double px = cd.bAxisXLog ? Math.Log10(p.x) : p.x;
                        double py = cd.bAxisYLog ? Math.Log10(p.y) : p.y;
                        x0 = Math.Min(x0, px); x1 = Math.Max(x1, px);
                        y0 = Math.Min(y0, py); y1 = Math.Max(y1, py);
                    }
            // Explicit limits replace the computed X range only on a linear axis, e.g. minX 0 and
            // maxX 50 fix the axis at 0..50, and points outside that map beyond the frame.
            if (cd.maxX > cd.minX && !cd.bAxisXLog)
            {
                x0 = cd.minX;
                x1 = cd.maxX;
            }
            // With no usable point (no points at all, or every point filtered by a log axis) the
            // ranges stay inverted, so only the white background is drawn.
            if (x0 > x1 || y0 > y1)
                return;
            // A zero-width range is widened by one on each side to avoid dividing by zero: all
            // points at y = 5 give a Y axis of 4..6, drawn across the middle.
            if (x1 == x0) { x0 -= 1; x1 += 1; }
            if (y1 == y0) { y0 -= 1; y1 += 1; }

            Font font = SystemFonts.DefaultFont;
            // The plot area leaves 70 px on the left for Y labels and 30 above for the title; for
            // a 640x420 rectangle it is 540x340 at (70,30), and neither side drops below 10.
            Rectangle a = new Rectangle(r.Left + 70, r.Top + 30, Math.Max(10, r.Width - 100), Math.Max(10, r.Height - 80));
            g.DrawRectangle(Pens.Gray, a);
            if (!string.IsNullOrEmpty(cd.Title))
                g.DrawString(cd.Title, font, Brushes.Black, a.Left, r.Top + 8);
            // Only the two extremes of each axis are labelled; on a log axis they are converted
            // back, so an extreme of 2 prints as 100.
            g.DrawString(label(x0, cd.bAxisXLog), font, Brushes.Black, a.Left, a.Bottom + 4);
            string sx1 = label(x1, cd.bAxisXLog);
            g.DrawString(sx1, font, Brushes.Black, a.Right - g.MeasureString(sx1, font).Width, a.Bottom + 4);
            g.DrawString(label(y1, cd.bAxisYLog), font, Brushes.Black, r.Left + 4, a.Top);
            g.DrawString(label(y0, cd.bAxisYLog), font, Brushes.Black, r.Left + 4, a.Bottom - font.Height);
            if (!string.IsNullOrEmpty(cd.AsseXTitle))
                g.DrawString(cd.AsseXTitle, font, Brushes.Black, a.Left + a.Width / 2, a.Bottom + 4);
            if (!string.IsNullOrEmpty(cd.AsseYTitle))
                g.DrawString(cd.AsseYTitle, font, Brushes.Black, r.Left + 4, a.Top + a.Height / 2);

            // k counts every series, even those with no points, so colour and legend row stay tied
            // to the series position.
            int k = 0;
            foreach (csiSeriesDataChart s in cd.Series)
            {
                Color c = seriesColors[k % seriesColors.Length];
                using (Pen pen = new Pen(c, 2))
                using (Brush brush = new SolidBrush(c))
                {
                    PointF? last = null;
                    if (s.Points != null)
                        foreach (csiPointDataChart p in s.Points)
                        {
                            if ((cd.bAxisXLog && p.x <= 0) || (cd.bAxisYLog && p.y <= 0))
                                continue;
                            double px = cd.bAxisXLog ? Math.Log10(p.x) : p.x;
                            double py = cd.bAxisYLog ? Math.Log10(p.y) : p.y;
                            // Maps data to pixels with Y flipped, since screen Y grows downward:
                            // with x0 = 0, x1 = 10 and a 540-wide area starting at 70, px = 5
                            // lands at 340.
                            PointF pt = new PointF((float)(a.Left + (px - x0) / (x1 - x0) * a.Width),
                                                   (float)(a.Bottom - (py - y0) / (y1 - y0) * a.Height));
                            // Lines join consecutive kept points only, so a single point draws
                            // nothing and a point skipped for a log axis is bridged by the line
                            // between its neighbours.
                            if (last.HasValue)
                                g.DrawLine(pen, last.Value, pt);
                            last = pt;
                        }
                    // Series names form a legend stacked one text line apart at the top-left of
                    // the plot area, each in its series colour.
                    if (!string.IsNullOrEmpty(s.Nome))
                        g.DrawString(s.Nome, font, brush, a.Left + 8, a.Top + 4 + k * font.Height);
                }
                k++;
            }
        }

        private static string label(double v, bool bLog)
        {
            // The format keeps at most three decimals and drops trailing zeros, e.g. 2.5 prints as
            // "2.5" and 1/3 as "0.333".
            return (bLog ? Math.Pow(10, v) : v).ToString("0.###");
        }
    }
}
