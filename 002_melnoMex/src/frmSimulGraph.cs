/*
 * Fills three cascading combo boxes, class then object then chart, and draws the selected chart in
 * a panel. component must be set before the form loads. Setting SelectedIndex to 0 raises the next
 * handler. When a list ends up empty, the handler calls the next one itself, so the chain still
 * reaches ChartComboBox_SelectedIndexChanged. That last handler resets chartData and invalidates
 * the panel, and the Paint handler passes chartData to frmFlexibleChart.drawChart.
 */
using System;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
    /// <summary>
    /// Grafici dei risultati della simulazione: si sceglie la classe (tra quelle che il modello
    /// espone), l'oggetto e uno dei suoi grafici (getChartList / getChartData).
    /// </summary>
    public partial class frmSimulGraph : Form, IEdsChartView
    {
        /// <summary>
        /// Set by the caller before the form is shown, because the Load handler dereferences it
        /// without a null check.
        /// </summary>
        public csiComponent component = null;

        /// <summary>
        /// Written only by ChartComboBox_SelectedIndexChanged and read by ChartPanel_Paint.
        /// </summary>
        private csiChartData chartData = null;

        /// <summary>
        /// Pairs a type code with its display name; ToString supplies the text the combo box shows.
        /// </summary>
        private class TypeItem
        {
            public int ot_type;
            public string text;
            public override string ToString() { return text; }
        }

        public frmSimulGraph()
        {
            InitializeComponent();
        }

        private void frmSimulGraph_Load(object sender, EventArgs e)
        {
            TypeComboBox.Items.Clear();
            int[] types = component.getDataTypesExplore();
            if (types == null)
                return;
            foreach (int ot_type in types)
            {
                csiObject obj = component.getObject(ot_type);
                // Types with no object, or whose object has no chart list, are left out, so every
                // listed class can offer charts.
                if (obj == null || obj.getChartList() == null)
                    continue;
                TypeItem item = new TypeItem();
                item.ot_type = ot_type;
                item.text = obj.objectName();
                TypeComboBox.Items.Add(item);
            }
            if (TypeComboBox.Items.Count > 0)
                TypeComboBox.SelectedIndex = 0;
        }

        private void TypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ObjectComboBox.Items.Clear();
            TypeItem item = TypeComboBox.SelectedItem as TypeItem;
            if (item != null)
            {
                csiObject[] objs = component.getObjects(item.ot_type);
                if (objs != null)
                    ObjectComboBox.Items.AddRange(objs);
            }
            if (ObjectComboBox.Items.Count > 0)
                ObjectComboBox.SelectedIndex = 0;
            else
                ObjectComboBox_SelectedIndexChanged(sender, e);
        }

        private void ObjectComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ChartComboBox.Items.Clear();
            csiObject obj = ObjectComboBox.SelectedItem as csiObject;
            if (obj != null && obj.getChartList() != null)
                ChartComboBox.Items.AddRange(obj.getChartList());
            if (ChartComboBox.Items.Count > 0)
                ChartComboBox.SelectedIndex = 0;
            else
                ChartComboBox_SelectedIndexChanged(sender, e);
        }

        private void ChartComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Cleared first, so when nothing is selected the next paint gets null instead of the
            // previous chart.
            chartData = null;
            csiObject obj = ObjectComboBox.SelectedItem as csiObject;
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
            // Without this, a resized panel would repaint only its newly exposed area instead of
            // redrawing the whole chart.
            ChartPanel.Invalidate();
        }
    }
}
