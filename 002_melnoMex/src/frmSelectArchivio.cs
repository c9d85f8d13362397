using System;
using System.Windows.Forms;

namespace melnoMex
{
    /// <summary>
    /// Sceglie da dove selezionare gli oggetti: dal modello corrente o dall'archivio condiviso.
    /// </summary>
    public partial class frmSelectArchivio : Form
    {
        /// <summary>
        /// True when the shared archive was chosen.
        /// </summary>
        public bool bCondiviso = false;

        public frmSelectArchivio()
        {
            InitializeComponent();
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            bCondiviso = CondivisoRadioButton.Checked;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
