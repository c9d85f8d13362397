using System;
using System.Windows.Forms;

namespace melnoMex
{
    /// <summary>
    /// Finestra dell'aiuto, creata una volta con il gestore dei comandi; le pagine di aiuto si
    /// aprono in frmHTMLEditor2. Chiusa dall'utente si nasconde.
    /// </summary>
    public partial class frmHelp : Form
    {
        public frmHelp()
        {
            InitializeComponent();
        }

        private void frmHelp_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                Hide();
                e.Cancel = true;
            }
        }
    }
}
