using System;
using System.Globalization;
using System.Windows.Forms;

namespace melnoMex
{
    /// <summary>
    /// Coefficienti orari di un andamento giornaliero: una riga per ora, 24 valori.
    /// </summary>
    public partial class frmTimePattern : Form
    {
        /// <summary>
        /// The 24 hourly coefficients, filled by the caller and, on OK, the edited ones.
        /// </summary>
        public double[] coeff = new double[24];

        public frmTimePattern()
        {
            InitializeComponent();
        }

        private void frmTimePattern_Load(object sender, EventArgs e)
        {
            PatternDataGridView.Rows.Clear();
            for (int i = 1; i <= coeff.Length; i++)
                PatternDataGridView.Rows.Add((i - 1).ToString("00") + ":00", coeff[i - 1].ToString());
        }

        /// <summary>
        /// Every value must be a number; the first one that is not keeps the dialog open.
        /// </summary>
        private void OKButton_Click(object sender, EventArgs e)
        {
            double[] c = new double[coeff.Length];
            for (int i = 1; i <= coeff.Length; i++)
            {
                object v = PatternDataGridView.Rows[i - 1].Cells[1].Value;
                if (v == null || !double.TryParse(v.ToString(), NumberStyles.Float, CultureInfo.CurrentCulture, out c[i - 1]))
                {
                    MessageBox.Show("Valore non valido alle " + PatternDataGridView.Rows[i - 1].Cells[0].Value, Text);
                    return;
                }
            }
            coeff = c;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
