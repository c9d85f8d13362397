using System;
using System.IO;
using System.Windows.Forms;

namespace melnoMex
{
    /// <summary>
    /// Finestra del tutor: mostra la pagina html della guida al passo corrente. Una sola istanza,
    /// nascosta e non chiusa dall'utente, così lo stesso tutor mostra la pagina successiva.
    /// </summary>
    public partial class frmTutor : Form
    {
        /// <summary>
        /// The .html file of the tutor step (EdsDIR\tutor\&lt;key&gt;.html).
        /// </summary>
        public string helpResource = "";

        public frmTutor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Loads helpResource; a missing file leaves the page shown before.
        /// </summary>
        public void htmlHelp()
        {
            if (File.Exists(helpResource))
                browser.Navigate(new Uri(Path.GetFullPath(helpResource)));
        }

        private void frmTutor_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                Hide();
                e.Cancel = true;
            }
        }
    }
}
