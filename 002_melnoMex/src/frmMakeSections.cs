using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace melnoMex.SecondaryForms
{
    /// <summary>
    /// Parametri per generare le sezioni lungo un tracciato: progressive iniziale e finale,
    /// passo, larghezza e punti per sezione. Le chiavi di parameters sono quelle che
    /// csiActionCommand.DlgMakeSections invia (fromProg, toProg, step, width, points).
    /// </summary>
    public partial class frmMakeSections : Form
    {
        public Dictionary<string, string> parameters = new Dictionary<string, string>();
        /// <summary>
        /// True when the dialog was closed with OK.
        /// </summary>
        public bool bOK = false;

        public frmMakeSections()
        {
            InitializeComponent();
        }

        private string get(string key)
        {
            string s;
            if (parameters != null && parameters.TryGetValue(key, out s))
                return s;
            return "";
        }

        private void frmMakeSections_Load(object sender, EventArgs e)
        {
            FromTextBox.Text = get("fromProg");
            ToTextBox.Text = get("toProg");
            StepTextBox.Text = get("step");
            WidthTextBox.Text = get("width");
            PointsTextBox.Text = get("points");
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            parameters = new Dictionary<string, string>();
            parameters.Add("fromProg", FromTextBox.Text);
            parameters.Add("toProg", ToTextBox.Text);
            parameters.Add("step", StepTextBox.Text);
            parameters.Add("width", WidthTextBox.Text);
            parameters.Add("points", PointsTextBox.Text);
            bOK = true;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
