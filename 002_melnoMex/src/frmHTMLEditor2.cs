using System;
using System.IO;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
    /// <summary>
    /// Finestra dei documenti html (e pdf) di aiuto del modello. Una sola istanza, nascosta e non
    /// chiusa dall'utente, così ShowHtml/ShowHelp la riusano per il documento successivo.
    /// </summary>
    public partial class frmHTMLEditor2 : Form
    {
        public csiComponent component = null;
        /// <summary>
        /// The file to show: a local path (.htm, .html, .pdf) or an address.
        /// </summary>
        public string htmlResource = "";

        public frmHTMLEditor2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Loads htmlResource; a local file that does not exist leaves the page shown before.
        /// </summary>
        public void Html()
        {
            if (File.Exists(htmlResource))
                browser.Navigate(new Uri(Path.GetFullPath(htmlResource)));
            else if (Uri.IsWellFormedUriString(htmlResource, UriKind.Absolute))
                browser.Navigate(new Uri(htmlResource));
        }

        private void frmHTMLEditor2_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                Hide();
                e.Cancel = true;
            }
        }
    }
}
