using System;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
    /// <summary>
    /// Avviso di un limite del prodotto (per esempio della versione in uso), con il collegamento
    /// al sito del prodotto.
    /// </summary>
    public partial class frmMessageLimit : Form
    {
        public csiProductInfo product = null;
        public string msg = "";

        public frmMessageLimit()
        {
            InitializeComponent();
        }

        private void frmMessageLimit_Load(object sender, EventArgs e)
        {
            MsgLabel.Text = msg;
            if (product != null && !string.IsNullOrEmpty(product.url))
            {
                Text = product.name;
                ProductLinkLabel.Text = product.url;
            }
            else
                ProductLinkLabel.Visible = false;
        }

        private void ProductLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start(product.url);
        }
    }
}
