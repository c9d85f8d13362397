/*
 * Copies the file of the component in csiTaskManager.last into the chosen folder, overwriting a
 * file of the same name. A sibling file with ".default" appended to its name is copied too, when
 * one exists. The dialog closes with OK only after the copies succeed; a failed check or copy
 * shows a message and keeps it open.
 */
using System;
using System.IO;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
    /// <summary>
    /// Pubblica il modello corrente: copia il suo file (e il file .default accanto, se c'è) nella
    /// cartella scelta.
    /// </summary>
    public partial class frmPublish : Form
    {
        public frmPublish()
        {
            InitializeComponent();
        }

        private void BrowseButton_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.SelectedPath = FolderTextBox.Text;
            if (dlg.ShowDialog() == DialogResult.OK)
                FolderTextBox.Text = dlg.SelectedPath;
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            csiComponent component = csiTaskManager.last;
            if (component == null || !File.Exists(component.getActiveFileName()))
            {
                MessageBox.Show("Nessun modello da pubblicare", Text);
                return;
            }
            if (!Directory.Exists(FolderTextBox.Text))
            {
                MessageBox.Show("Cartella non valida", Text);
                return;
            }
            string filename = component.getActiveFileName();
            try
            {
                // For C:\m\a.mdl and folder D:\pub, the copies are D:\pub\a.mdl and, if present,
                // D:\pub\a.mdl.default. If the second copy fails, the first one stays in place.
                File.Copy(filename, Path.Combine(FolderTextBox.Text, Path.GetFileName(filename)), true);
                if (File.Exists(filename + ".default"))
                    File.Copy(filename + ".default", Path.Combine(FolderTextBox.Text, Path.GetFileName(filename) + ".default"), true);
            }
            catch (Exception err)
            {
                MessageBox.Show("Impossibile pubblicare il modello: " + err.Message, Text);
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
