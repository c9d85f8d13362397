/*
 * Runs a calculation, shows its progress and then lists the messages it produced, which the user
 * can follow to objects or documents. When the form is first shown, start launches the first
 * non-null delegate of fCalc, fCalcR, fCalcS, fCalcOI on a thread-pool thread, with its matching
 * public arguments. While it runs, start polls the component's progress value and label and pumps
 * window messages. It then loads the returned message list into the list box. Callers must set
 * component and at least one delegate with its arguments before showing the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
    public partial class frmCalculate : Form
    {
        /// <summary>
        /// Supplies the progress and message counts read by start and receives every action sent by
        /// goLink, so it must be set before the form is shown.
        /// </summary>
        public csiComponent component;
        /// <summary>
        /// Each delegate takes different arguments from start: fCalc gets parameterI, fCalcOI gets
        /// csiObj and parameterI, fCalcS gets parameters, and fCalcR gets objLink and cadView.
        /// </summary>
        public executeProcess2DelegateI fCalc;
        public executeProcess2DelegateOI fCalcOI;
        public executeProcess2DelegateS fCalcS;
        public executeProcess2DelegateRefresh fCalcR;
        /// <summary>
        /// Holds the delegate's result after start, or component.messages if EndInvoke throws;
        /// load_list and getList read it.
        /// </summary>
        public List<csiObjectMsgLink> list;

        /// <summary>
        /// Copied into the window caption on each start, replacing the designer text.
        /// </summary>
        public string Title = "Calcola";
        public string objLink = "";
        public string parameters = "";
        public IEdsCADView cadView = null;
        public int parameterI = 0;
        public csiObject csiObj = null;

        /// <summary>
        /// Filled at the end of start from the component's message counts by type.
        /// </summary>
        private int nErrors = 0;
        private int nWarnings = 0;
        private int nChecks = 0;

        private int next_mode = 0;

        public frmCalculate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Resets next_mode to 0 when there are check messages, otherwise increments it and caps it
        /// at 2: with nChecks at 0, successive calls give 1, 2, 2.
        /// </summary>
        void update_button()
        {
            if (nChecks > 0)
            {
                next_mode = 0;
            }
            else
            {
                next_mode++;
                if (next_mode > 2) next_mode = 2;
            }            
        }

        /// <summary>
        /// Rebuilds the items from list; a null or empty list leaves one placeholder string, so the
        /// box is never empty after a run.
        /// </summary>
        void load_list()
        {
            LinkListBox.Items.Clear();
            
            if (list != null)
            {
                foreach (csiObjectMsgLink o in list)
                    LinkListBox.Items.Add(o);
            }
            if (LinkListBox.Items.Count == 0)
                LinkListBox.Items.Add("Non ci sono messaggi da segnalare");
        }

        /// <summary>
        /// Builds the lines for the text-file export from each message's msg rather than from the
        /// list box items; the placeholder line is added only when the list box has no items.
        /// </summary>
        string[] getList()
        {            
            List<string> messages = new List<string>();
            foreach (csiObjectMsgLink o in list)	messages.Add(o.msg);
            if (LinkListBox.Items.Count == 0) messages.Add("Non ci sono messaggi da segnalare");
            return  messages.ToArray();
        }

        /// <summary>
        /// With several items selected, mode picks action 190 (mode 0) or 178 (any other value).
        /// With one item selected, mode is ignored.
        /// </summary>
        void goLink(int mode)
        {
            if (LinkListBox.SelectedItems.Count > 1)
            {
                List<string> links = new List<string>();
                List<string> links2 = new List<string>();
                // Every selected item is cast to csiObjectMsgLink, so the placeholder string
                // must not be among several selected items.
                for (int k = 1; k <= LinkListBox.SelectedItems.Count; k++)
                {
                    csiObjectMsgLink obj = (csiObjectMsgLink)LinkListBox.SelectedItems[k - 1];
                    links.Add(obj.getLink());
                }                
                // Repeated links collapse to one, so three messages on the same object put a
                // single entry in the selection.
                links2.AddRange(links.Distinct());
                // The selection is stored under "w1" before the action is run, because
                // ExecuteAction receives only that name.
                component.addSelection("w1", links2);
                if (mode == 0)
                    component.ExecuteAction(this, 190, 0, 0, "w1");
                else
                    component.ExecuteAction(this, 178, 0, 0, "w1");
            }
            else if (!Object.Equals(LinkListBox.SelectedItem, null))
            {
                csiObjectMsgLink obj = (csiObjectMsgLink)LinkListBox.SelectedItem;
                // A link is resolved through the component; if it resolves to null, nothing runs.
                // Otherwise action 199 gets the object's type and ID.
                if (obj.isLink())
                {
                    csiObject g = obj.getCsiObject(component);
                    if (!Object.Equals(g, null))
                        component.ExecuteAction(this, 199, g.csiType(), g.ID, "");
                }
                else if (obj.isDoc())
                {                    
                    csiActionCommand.ShowInternalTextEditor(component, this, obj.doc);
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread: the busy loop below returns only when the delegate completes, and
        /// DoEvents lets clicks and other events run during the wait.
        /// </summary>
        void start()
        {            
            this.Text = Title;
            LinkListBox.Items.Clear();
            // Resets the bar so that a repeated run starts again from the minimum.
            progressBar1.Value = progressBar1.Minimum;
            IAsyncResult ar = null;
            if (fCalc != null)
                ar = fCalc.BeginInvoke(parameterI, null, null);
            else if (fCalcR != null)
                ar = fCalcR.BeginInvoke(objLink, cadView, null, null);
            else if (fCalcS != null)
                ar = fCalcS.BeginInvoke(parameters, null, null);
            else if (fCalcOI != null)
                ar = fCalcOI.BeginInvoke(csiObj, parameterI, null, null);

            while (!ar.IsCompleted)
            {
                // The value goes straight into the bar, so it must stay within the bar's
                // Minimum..Maximum, or ProgressBar throws.
                progressBar1.Value = component.executeProcess;
                InfoProcessLabel.Text = component.executeProcessLabel;
                // mentre sto calcolando aggiorno il progress bar
                Application.DoEvents();
            }

            // EndInvoke rethrows any exception raised inside the delegate; the catch records an
            // error and falls back to the component's own message list.
            try
            {
                if (fCalc != null) list = fCalc.EndInvoke(ar);
                else if (fCalcR != null) list = fCalcR.EndInvoke(ar);
                else if (fCalcS != null) list = fCalcS.EndInvoke(ar);
                else if (fCalcOI != null) list = fCalcOI.EndInvoke(ar);
            }
            catch
            {                
                component.addError("Impossibile eseguire il comando");
                list = component.messages;
            }
            // Reads the progress once more after completion, since the loop can end before it
            // shows the final value and label.
            InfoProcessLabel.Text = component.executeProcessLabel;
            progressBar1.Value = component.executeProcess;
            InfoProcessLabel.Refresh();

            nChecks = component.getCountMessages(csiObjectMsgLink.Tipo.checkmodel);
            nWarnings = component.getCountMessages(csiObjectMsgLink.Tipo.warning);
            nErrors = component.getCountMessages(csiObjectMsgLink.Tipo.error);

            load_list();            
        }

        private void frmCalculate_Shown(object sender, EventArgs e)
        {
            // Shown fires after the window is first displayed, so the progress bar is visible
            // while the calculation runs.
            start();
        }

        private void LinkListBox_DoubleClick(object sender, EventArgs e)
        {

        }


        private void btnCalculate_Click(object sender, EventArgs e)
        {
            
        }


        private void btnCalculate_Click_1(object sender, EventArgs e)
        {
            // Runs the whole calculation again; start clears the previous messages first.
            start();
        }

        private void LinkListBox_DoubleClick_1(object sender, EventArgs e)
        {
            goLink(0);
        }

        private void LinkListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            
        }

        private void apriComeFileDiTestoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string tempFile;
            tempFile = System.IO.Path.GetTempFileName();
            // ChangeExtension alters only the path string, so the lines go to a new .txt file
            // beside the empty temporary file.
            tempFile = System.IO.Path.ChangeExtension(tempFile, "txt");        
            System.IO.File.WriteAllLines(tempFile, getList());            
            csiActionCommand.ShellCommand(component, this, tempFile, "", false);
        }

        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {

        }        
    }
}
