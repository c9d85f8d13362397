/*
 * Runs the print delegate pd on template and mode in the background, feeding
 * component.printProcess into the progress bar until it ends. The string pd returns is taken as
 * the produced file's path. The component's messages are then listed, and a file that exists is
 * opened with edsCommandManager.ShowDocumentEditor. component, template and pd must be set before
 * the form is shown.
 */
using System;
using System.IO;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
    /// <summary>
    /// Stampa un documento del modello: pd compila il modello di stampa (template) e restituisce
    /// il file prodotto, che viene aperto. L'avanzamento è component.printProcess.
    /// </summary>
    public partial class frmPrintProcess : Form
    {
        public csiComponent component = null;
        public string template = "";
        public csiPrintDocument.printDocDelegate pd = null;
        public int mode = 0;

        public frmPrintProcess()
        {
            InitializeComponent();
        }

        private void frmPrintProcess_Shown(object sender, EventArgs e)
        {
            LinkListBox.Items.Clear();
            progressBar1.Value = progressBar1.Minimum;
            InfoProcessLabel.Text = Path.GetFileName(template);
            string filename = "";
            // BeginInvoke runs pd on a thread-pool thread, while this loop keeps the UI thread
            // pumping messages with DoEvents until it completes.
            IAsyncResult ar = pd.BeginInvoke(template, mode, null, null);
            while (!ar.IsCompleted)
            {
                // The progress value is clamped into the bar's range. With the default 0..100, a
                // value of 130 shows as 100 and -5 shows as 0.
                progressBar1.Value = Math.Max(progressBar1.Minimum, Math.Min(progressBar1.Maximum, component.printProcess));
                Application.DoEvents();
            }
            try
            {
                // EndInvoke rethrows any exception raised inside pd. It is recorded with addError
                // and filename stays empty, which leads to the "Documento non prodotto" branch.
                filename = pd.EndInvoke(ar);
            }
            catch (Exception err)
            {
                component.addError("Impossibile stampare il documento: " + err.Message);
            }
            progressBar1.Value = progressBar1.Maximum;

            foreach (csiObjectMsgLink o in component.messages)
                LinkListBox.Items.Add(o);

            if (!string.IsNullOrEmpty(filename) && File.Exists(filename))
            {
                InfoProcessLabel.Text = filename;
                edsCommandManager.ShowDocumentEditor(component, filename, false);
            }
            else
                InfoProcessLabel.Text = "Documento non prodotto";
        }

        private void LinkListBox_DoubleClick(object sender, EventArgs e)
        {
            csiObjectMsgLink obj = LinkListBox.SelectedItem as csiObjectMsgLink;
            if (obj != null && obj.isLink())
            {
                csiObject g = obj.getCsiObject(component);
                if (!Object.Equals(g, null))
                    component.ExecuteAction(this, 199, g.csiType(), g.ID, "");
            }
        }

        private void CloseButton__Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
