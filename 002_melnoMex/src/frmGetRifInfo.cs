using System;
using System.Globalization;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
    /// <summary>
    /// Chiede le coordinate X, Y del punto di riferimento (per esempio per una traslazione).
    /// </summary>
    public partial class frmGetRifInfo : Form
    {
        /// <summary>
        /// The starting point; on OK a new reference with the typed X and Y (the other values
        /// kept), so a shared instance such as csiRifInfo.rif0 is not changed.
        /// </summary>
        public csiRifInfo rif = null;

        public frmGetRifInfo()
        {
            InitializeComponent();
        }

        private void frmGetRifInfo_Load(object sender, EventArgs e)
        {
            if (rif != null)
            {
                XTextBox.Text = rif.x.ToString();
                YTextBox.Text = rif.y.ToString();
            }
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            double x, y;
            if (!double.TryParse(XTextBox.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out x) ||
                !double.TryParse(YTextBox.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out y))
            {
                MessageBox.Show("Coordinate non valide", Text);
                return;
            }
            if (rif != null)
                rif = new csiRifInfo(x, y, rif.z, rif.sc, rif.sc2, rif.alfa);
            else
                rif = new csiRifInfo(x, y, 0, 1, 1, 0);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
