/*
 * Lists the project templates returned by component.getProjectTemplate, shows the description of
 * the selected one, and on OK opens the matching model file as a new component. The dictionary
 * keys are the names shown in the list and its values are the descriptions. If the file does not
 * exist, a message is shown and the dialog stays open. component must be set before the form
 * loads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
    /// <summary>
    /// Sceglie il modello di partenza di un nuovo progetto tra quelli che il modello propone
    /// (getProjectTemplate: nome e descrizione). Il modello scelto è il file
    /// models\&lt;nome&gt;&lt;estensione&gt; del modulo, che viene aperto.
    /// </summary>
    public partial class frmSelectTemplate : Form
    {
        public csiComponent component = null;
        private Dictionary<string, string> templates = null;

        public frmSelectTemplate()
        {
            InitializeComponent();
        }

        private void frmSelectTemplate_Load(object sender, EventArgs e)
        {
            templates = component.getProjectTemplate();
            TemplatesListBox.Items.Clear();
            foreach (string name in templates.Keys)
                TemplatesListBox.Items.Add(name);
            if (TemplatesListBox.Items.Count > 0)
                TemplatesListBox.SelectedIndex = 0;
        }

        private void TemplatesListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            string d = "";
            if (TemplatesListBox.SelectedItem != null)
                templates.TryGetValue(TemplatesListBox.SelectedItem.ToString(), out d);
            DescriptionLabel.Text = d;
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            if (TemplatesListBox.SelectedItem == null)
                return;
            // Nothing adds a separator, so getModelsPath must end with one: "models\" + "Base" +
            // ".ext" gives "models\Base.ext".
            string filename = component.getModelsPath() + TemplatesListBox.SelectedItem.ToString() + component.getModelExt();
            if (!File.Exists(filename))
            {
                MessageBox.Show("Modello non trovato: " + filename, Text);
                return;
            }
            // The result is OK before the file is opened, so it reports the choice, not whether
            // opening succeeded.
            DialogResult = DialogResult.OK;
            Close();
            csiComponent cmp = csiTaskManager.OpenCsiComponent(edsCommandManager.mainForm, filename, false, false);
            // The opened component routes its commands to edsCommandManager.handleCommand.
            if (cmp != null)
                cmp.handleCommand = new csiComponent.handleCommandFunction(edsCommandManager.handleCommand);
        }
    }
}
