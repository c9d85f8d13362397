/*
 * Fills three labels with the application title, version and user. The caller must set app,
 * versionInfo and user before showing the form, because they are read only once, at load.
 */
using System;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
    /// <summary>
    /// Informazioni sull'applicazione: titolo, versione e utente collegato.
    /// </summary>
    public partial class frmAbout : Form
    {
        public csiApp app = null;
        public csiUser user = null;
        public csiVersionInfo versionInfo = null;

        public frmAbout()
        {
            InitializeComponent();
        }

        private void frmAbout_Load(object sender, EventArgs e)
        {
            // A field left null keeps its label's empty designer text.
            if (app != null)
                TitleLabel.Text = app.getAppTitle();
            if (versionInfo != null)
                VersionLabel.Text = "Versione " + versionInfo.getVersion();
            if (user != null)
                UserLabel.Text = "Utente: " + user.ToString();
        }
    }
}
