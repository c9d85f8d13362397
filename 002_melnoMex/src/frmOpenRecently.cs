/*
 * Lists the paths in MRUManager.mruManager.mruList and loads the chosen one with
 * csiTaskManager.OpenCsiComponent. The OK button and a double click both go through openSelected.
 * It first checks that the file still exists, then closes the dialog and loads the model under a
 * wait cursor. A successful load puts the path back into the recent list and wires the component
 * to edsCommandManager.handleCommand.
 */
using System;
using System.IO;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
    /// <summary>
    /// Elenco dei modelli aperti di recente (MRUManager): quello scelto viene aperto come con
    /// il comando Apri.
    /// </summary>
    public partial class frmOpenRecently : Form
    {
        public csiComponent component = null;

        public frmOpenRecently()
        {
            InitializeComponent();
        }

        private void frmOpenRecently_Load(object sender, EventArgs e)
        {
            FilesListBox.Items.Clear();
            foreach (string s in MRUManager.mruManager.mruList)
                FilesListBox.Items.Add(s);
            // Preselecting the first entry lets Enter open it at once, since OpenButton is the
            // AcceptButton.
            if (FilesListBox.Items.Count > 0)
                FilesListBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Opens the chosen file; a file that is no longer there is taken off the list.
        /// </summary>
        private void openSelected()
        {
            if (FilesListBox.SelectedItem == null)
                return;
            string filename = FilesListBox.SelectedItem.ToString();
            // A missing file is dropped from MRUManager and from the box, and the dialog stays
            // open so another entry can be picked.
            if (!File.Exists(filename))
            {
                MessageBox.Show("Il file non esiste più: " + filename);
                MRUManager.mruManager.Remove(filename);
                FilesListBox.Items.Remove(FilesListBox.SelectedItem);
                return;
            }

            DialogResult = DialogResult.OK;
            Close();

            csiComponent cmp = null;
            ((Form)csiTaskManager.mainForm).Cursor = Cursors.WaitCursor;
            try
            {
                // Any exception from loading is swallowed, so cmp stays null and the error message
                // below is shown instead.
                cmp = csiTaskManager.OpenCsiComponent(edsCommandManager.mainForm, filename, false, false);
            }
            catch
            {
            }
            ((Form)csiTaskManager.mainForm).Cursor = Cursors.Default;

            if (cmp != null)
            {
                MRUManager.mruManager.Add(filename);
                cmp.handleCommand = new csiComponent.handleCommandFunction(edsCommandManager.handleCommand);
            }
            else
                MessageBox.Show("Impossibile caricare il file. Modello errato o non supportato!");
        }

        private void OpenButton_Click(object sender, EventArgs e)
        {
            openSelected();
        }

        private void FilesListBox_DoubleClick(object sender, EventArgs e)
        {
            openSelected();
        }
    }
}
