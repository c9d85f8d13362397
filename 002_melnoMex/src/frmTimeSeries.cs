using System;
using System.Windows.Forms;

namespace melnoMex
{
    /// <summary>
    /// Serie temporale scritta a mano: coppie tempo, valore.
    /// </summary>
    public partial class frmTimeSeries : Form
    {
        public frmTimeSeries()
        {
            InitializeComponent();
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
