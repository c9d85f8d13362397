using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace melnoMex
{
    /// <summary>
    /// Serie temporale scritta a mano: coppie tempo, valore.
    /// </summary>
    public partial class frmTimeSeries : Form
    {
        /// <summary>
        /// The series as time, value, time, value...: filled by the caller and, on OK, the rows typed.
        /// </summary>
        public string[] serie = new string[0];

        public frmTimeSeries()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            SeriesDataGridView.Rows.Clear();
            for (int i = 1; i + 1 <= serie.Length; i += 2)
                SeriesDataGridView.Rows.Add(serie[i - 1], serie[i]);
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            List<string> s = new List<string>();
            foreach (DataGridViewRow r in SeriesDataGridView.Rows)
                if (!r.IsNewRow) { s.Add(Convert.ToString(r.Cells[0].Value)); s.Add(Convert.ToString(r.Cells[1].Value)); }
            serie = s.ToArray();
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
