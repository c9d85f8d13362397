/*
 * Edits one numeric parameter as text. On load the caller's value string fills the spin box, and
 * on closing the box's number is written back into value.
 */
using System;
using System.Windows.Forms;

namespace melnoMex
{
    public partial class frmEditParameter : Form
    {
        public string value;

        public frmEditParameter()
        {
            InitializeComponent();
        }

        private void frmEditParameter_Load(object sender, EventArgs e)
        {
            // Convert.ToDecimal throws on non-numeric text, and a number outside the control's
            // Minimum/Maximum makes the assignment throw.
            ValueNumericUpDown.Value = Convert.ToDecimal(value);
        }

        private void frmEditParameter_FormClosing(object sender, FormClosingEventArgs e)
        {
            value = ValueNumericUpDown.Value.ToString();
        }

    }
}
