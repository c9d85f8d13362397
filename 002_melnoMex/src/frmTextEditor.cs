using System;
using System.IO;
using System.Windows.Forms;

namespace melnoMex
{
    /// <summary>
    /// Editor di testo: modifica un testo in una finestra di dialogo (bOKCancel, SetText/GetText)
    /// oppure apre un file di testo che si può salvare.
    /// </summary>
    public partial class frmTextEditor : Form
    {
        /// <summary>
        /// True for the dialog form, closed by OK or Annulla.
        /// </summary>
        public bool bOKCancel = false;
        private string filename = "";

        public frmTextEditor()
        {
            InitializeComponent();
        }

        public void SetText(string text)
        {
            EditTextBox.Text = text;
        }

        public string GetText()
        {
            return EditTextBox.Text;
        }

        /// <summary>
        /// Shows the file and lets the OK button save it back.
        /// </summary>
        public void LoadFile(string filename)
        {
            this.filename = filename;
            EditTextBox.Text = File.ReadAllText(filename);
            EditTextBox.SelectionStart = 0;
            EditTextBox.SelectionLength = 0;
            Text = Path.GetFileName(filename);
            OKButton.Text = "Salva";
            CancelButton_.Text = "Chiudi";
            ButtonsPanel.Visible = true;
        }

        private void frmTextEditor_Load(object sender, EventArgs e)
        {
            if (bOKCancel)
            {
                AcceptButton = null;
                CancelButton = CancelButton_;
            }
            else if (filename.Equals(""))
                ButtonsPanel.Visible = false;
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            if (!filename.Equals("") && !bOKCancel)
            {
                File.WriteAllText(filename, EditTextBox.Text);
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
