using System;
using System.IO;
using System.Windows.Forms;

namespace melnoMex
{
    /// <summary>
    /// Pagina web (o file locale) in una finestra del programma.
    /// </summary>
    public partial class frmWeb : Form
    {
        public string url = "";

        public frmWeb()
        {
            InitializeComponent();
        }

        private void frmWeb_Shown(object sender, EventArgs e)
        {
            if (File.Exists(url))
                browser.Navigate(new Uri(Path.GetFullPath(url)));
            else if (!string.IsNullOrEmpty(url))
                browser.Navigate(url);
        }
    }
}
