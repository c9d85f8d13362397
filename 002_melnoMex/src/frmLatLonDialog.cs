/*
 * Collects a latitude and a longitude as text through Lat and Lon, and closes with OK only when
 * both are numbers in range.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
    /// <summary>
    /// Chiede latitudine e longitudine (gradi decimali) di un punto.
    /// </summary>
    public partial class frmLatLonDialog : Form
    {
        public csiComponent component = null;

        public frmLatLonDialog()
        {
            InitializeComponent();
        }

        public string Lat
        {
            get { return LatTextBox.Text; }
            set { LatTextBox.Text = value; }
        }

        public string Lon
        {
            get { return LonTextBox.Text; }
            set { LonTextBox.Text = value; }
        }

        /// <summary>
        /// Both values must be numbers: latitude within ±90 and longitude within ±180.
        /// </summary>
        private void OKButton_Click(object sender, EventArgs e)
        {
            double lat, lon;
            // Parsing uses the current culture, so the decimal separator follows the user's
            // settings. Only values beyond ±90 are rejected: 90 and -90 pass, while 91 or -90.5
            // fail.
            if (!double.TryParse(Lat, NumberStyles.Float, CultureInfo.CurrentCulture, out lat) || Math.Abs(lat) > 90)
            {
                MessageBox.Show("Latitudine non valida", Text);
                return;
            }
            if (!double.TryParse(Lon, NumberStyles.Float, CultureInfo.CurrentCulture, out lon) || Math.Abs(lon) > 180)
            {
                MessageBox.Show("Longitudine non valida", Text);
                return;
            }
            // The parsed numbers are discarded, so Lat and Lon still return the strings as typed.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
