/*
 * Shows one chart of an object at a time. The combo box lists chartList; each selection looks the
 * object up again in component by ot_type and objID and fetches its data for the selected index.
 * The panel then repaints it with frmFlexibleChart.drawChart. Set the fields before the form
 * loads.
 */
using System;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
    /// <summary>
    /// Grafici di un oggetto: chartList sono le chiavi che l'oggetto offre (getChartList) e la
    /// chiave scelta, per posizione, è il modo chiesto a getChartData.
    /// </summary>
    public partial class frmChart : Form, IEdsChartView
    {
        public csiComponent component = null;
        public string title = "";
        public int ot_type = 0;
        public int objID = 0;
        public string[] chartList = null;

        private csiChartData chartData = null;

        public frmChart()
        {
            InitializeComponent();
        }

        private void frmChart_Load(object sender, EventArgs e)
        {
            Text = title;
            ChartComboBox.Items.Clear();
            if (chartList != null)
                ChartComboBox.Items.AddRange(chartList);
            // Setting index 0 raises SelectedIndexChanged, so the first chart loads without a
            // click. An empty list leaves chartData null.
            if (ChartComboBox.Items.Count > 0)
                ChartComboBox.SelectedIndex = 0;
        }

        private void ChartComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Cleared first so that a missing object or no selection does not keep the previous
            // chart's data.
            chartData = null;
            csiObject obj = component.getObject(ot_type, "ID", objID.ToString());
            if (obj != null && ChartComboBox.SelectedIndex >= 0)
                chartData = obj.getChartData(new csiChartMode(this, ChartComboBox.SelectedIndex));
            ChartPanel.Invalidate();
        }

        private void ChartPanel_Paint(object sender, PaintEventArgs e)
        {
            frmFlexibleChart.drawChart(e.Graphics, ChartPanel.ClientRectangle, chartData);
        }

        private void ChartPanel_Resize(object sender, EventArgs e)
        {
            // Invalidated so the whole panel repaints when it changes size.
            ChartPanel.Invalidate();
        }
    }
}
