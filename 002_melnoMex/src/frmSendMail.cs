using System;
using System.Diagnostics;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
    /// <summary>
    /// Prepara un messaggio di posta sul modello e lo passa al programma di posta dell'utente
    /// (indirizzo mailto:). Il file del modello va allegato dal programma di posta.
    /// </summary>
    public partial class frmSendMail : Form
    {
        public csiComponent component = null;
        /// <summary>
        /// Name of the selection the message is about.
        /// </summary>
        public string selection = "";

        public frmSendMail()
        {
            InitializeComponent();
        }

        private void frmSendMail_Load(object sender, EventArgs e)
        {
            if (component != null)
            {
                SubjectTextBox.Text = component.getActiveFileName(1);
                BodyTextBox.Text = "File: " + component.getActiveFileName();
            }
        }

        private void SendButton_Click(object sender, EventArgs e)
        {
            if (ToTextBox.Text.Trim().Equals(""))
            {
                MessageBox.Show("Indicare il destinatario", Text);
                return;
            }
            string mailto = "mailto:" + Uri.EscapeDataString(ToTextBox.Text.Trim()) +
                "?subject=" + Uri.EscapeDataString(SubjectTextBox.Text) +
                "&body=" + Uri.EscapeDataString(BodyTextBox.Text);
            try
            {
                Process.Start(mailto);
            }
            catch (Exception err)
            {
                MessageBox.Show("Impossibile avviare il programma di posta: " + err.Message, Text);
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
