/*
 * When the form is first shown, start runs the delegate chosen by mode asynchronously with
 * BeginInvoke. While that call runs, the UI thread keeps polling component.executeProcess and
 * executeProcessLabel until it completes. end then collects the boolean result, and an exception
 * becomes a model error. Finally the list fills with component.messages, and double-clicking an
 * entry opens its linked object or its document. The caller must set component, mode, the matching
 * delegate and its parameters before showing the form.
 */
using System;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
    /// <summary>
    /// Esegue un processo del modello mostrando l'avanzamento (component.executeProcess e
    /// executeProcessLabel) e, alla fine, i messaggi del modello. mode dice quale delegato usare:
    /// 0 ep(), 1 epI(paramI), 2 epS(paramS), 3 epIS(paramI, paramS), 4 epSS(paramS, paramSS),
    /// 5 epSI(paramS, paramI), 10 lp(paramO).
    /// </summary>
    public partial class frmExecuteProcess : Form
    {
        public csiComponent component = null;
        public int mode = 0;
        public object sender = null;

        public executeProcessDelegate ep = null;
        public executeProcessDelegateI epI = null;
        public executeProcessDelegateS epS = null;
        public executeProcessDelegateSS epSS = null;
        public executeProcessDelegateIS epIS = null;
        public executeProcessDelegateSI epSI = null;
        public loadProcessDelegate lp = null;

        public int paramI = 0;
        public string paramS = "";
        public string paramSS = "";
        public object paramO = null;

        public frmExecuteProcess()
        {
            InitializeComponent();
        }

        private IAsyncResult begin()
        {
            // Only the delegate for the current mode is invoked; a mode outside the listed values
            // returns null, so start skips the wait and reports the operation as not completed.
            switch (mode)
            {
                case 0: return ep.BeginInvoke(null, null);
                case 1: return epI.BeginInvoke(paramI, null, null);
                case 2: return epS.BeginInvoke(paramS, null, null);
                case 3: return epIS.BeginInvoke(paramI, paramS, null, null);
                case 4: return epSS.BeginInvoke(paramS, paramSS, null, null);
                case 5: return epSI.BeginInvoke(paramS, paramI, null, null);
                case 10: return lp.BeginInvoke(paramO, null, null);
            }
            return null;
        }

        private bool end(IAsyncResult ar)
        {
            // Must pick the same delegate that begin used, so mode must not change between the two
            // calls; EndInvoke rethrows any exception raised inside the process.
            switch (mode)
            {
                case 0: return ep.EndInvoke(ar);
                case 1: return epI.EndInvoke(ar);
                case 2: return epS.EndInvoke(ar);
                case 3: return epIS.EndInvoke(ar);
                case 4: return epSS.EndInvoke(ar);
                case 5: return epSI.EndInvoke(ar);
                case 10: return lp.EndInvoke(ar);
            }
            return false;
        }

        /// <summary>
        /// Runs the process while pumping messages, so the progress bar repaints, as frmCalculate
        /// does; a failure is added to the model's errors.
        /// </summary>
        private void start()
        {
            LinkListBox.Items.Clear();
            progressBar1.Value = progressBar1.Minimum;
            bool bOK = false;
            IAsyncResult ar = begin();
            if (ar != null)
            {
                // Each pass clamps executeProcess into the bar's range, e.g. with the default
                // 0..100 a value of 130 shows 100 and -5 shows 0, while DoEvents lets the form
                // repaint and respond until the call is done.
                while (!ar.IsCompleted)
                {
                    progressBar1.Value = Math.Max(progressBar1.Minimum, Math.Min(progressBar1.Maximum, component.executeProcess));
                    InfoProcessLabel.Text = component.executeProcessLabel;
                    Application.DoEvents();
                }
                // If EndInvoke throws, bOK stays false and the exception text is added to the
                // model's errors instead of reaching the caller.
                try
                {
                    bOK = end(ar);
                }
                catch (Exception err)
                {
                    component.addError("Impossibile eseguire il comando: " + err.Message);
                }
            }
            // The bar is filled and the label set whatever the outcome, so the user always sees
            // that the run has ended.
            progressBar1.Value = progressBar1.Maximum;
            InfoProcessLabel.Text = bOK ? "Operazione completata" : "Operazione non completata";

            // Each item added is a csiObjectMsgLink, and with no DisplayMember set the list shows
            // its ToString text.
            foreach (csiObjectMsgLink o in component.messages)
                LinkListBox.Items.Add(o);
        }

        /// <summary>
        /// Running from Shown rather than Load lets the window appear before the polling loop
        /// starts updating it.
        /// </summary>
        private void frmExecuteProcess_Shown(object sender, EventArgs e)
        {
            start();
        }

        private void LinkListBox_DoubleClick(object sender, EventArgs e)
        {
            // No selection or an item of another type is ignored; a link opens its object through
            // ExecuteAction with code 199 and the object's type and ID, a document opens in the
            // internal text editor.
            csiObjectMsgLink obj = LinkListBox.SelectedItem as csiObjectMsgLink;
            if (obj == null)
                return;
            if (obj.isLink())
            {
                csiObject g = obj.getCsiObject(component);
                if (!Object.Equals(g, null))
                    component.ExecuteAction(this, 199, g.csiType(), g.ID, "");
            }
            else if (obj.isDoc())
                csiActionCommand.ShowInternalTextEditor(component, this, obj.doc);
        }

        private void CloseButton__Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
