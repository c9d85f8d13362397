/*
 * Dialog that exports a component to the format chosen by ext: xls, kml, ifc or swmm. Before
 * showing it, the caller must set component and ext. On load it asks the matching exporter for its
 * export modes, fills the option list and drops the tabs for modes that were not returned. The
 * output path is kept in the static filenameOut, so it carries over to later instances. On export
 * it collects the checked options and the SWMM settings, then hands them to the exporter for ext.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using selbeZa;

namespace brineLix
{
    public class frmExport : Form
    {
        /// <summary>
        /// Set by the caller before ShowDialog. It is passed to every exporter call and to every
        /// message shown.
        /// </summary>
        public csiComponent component;
        /// <summary>
        /// Tab names returned by the exporter in Load. If it is null or empty, Load closes the
        /// dialog.
        /// </summary>
        private string[] ExportMode;

        private IContainer components = null;
        private Panel panel1;
        private Button btnClose;
        private Button btnExport;
        private Panel panel2;
        private Label lblFileOut;
        private Button btnSelectExport;
        private TabControl tabControl;
        private TabPage tabRete;
        private CheckedListBox CheckOptions1;
        private TabPage tabProfili;
        private Button btnOpenFile;
        private TabPage tabOpzioniSWMM;
        private Label label1;
        private NumericUpDown numOreSym;
        private NumericUpDown numOrePio;
        private Label label2;
        private Label label4;
        private Label label3;
        private NumericUpDown numMinPio;
        private ComboBox cmbFormaPioggia;
        private Label label5;

        /// <summary>
        /// Static, so it keeps the last chosen path between dialogs. Load replaces an empty value
        /// with a placeholder containing "non assegnato", which the Enabled test in Load looks for.
        /// </summary>
        public static string filenameOut = "";
        /// <summary>
        /// Bound to btnExport.Enabled in the constructor. btnSelectExport_Click still sets the
        /// button directly after changing this value.
        /// </summary>
        public bool bfilenameOut { set; get; }
        /// <summary>
        /// Must be "xls", "kml", "ifc" or "swmm". Any other value leaves ExportMode null, so Load
        /// closes the form.
        /// </summary>
        public string ext = "";

        /// <summary>
        /// Static; cleared and refilled on each export. Only the swmm branch passes it to an
        /// exporter.
        /// </summary>
        public static Dictionary<string, string> optionsMap = new Dictionary<string, string>();

        public frmExport()
        {
            InitializeComponent();
            this.btnExport.DataBindings.Add("Enabled", this, "bfilenameOut");
        }

        private void frmExport_Load(object sender, EventArgs e)
        {
            // For example, with ext "kml" an empty path becomes "file kml: (non assegnato)".
            if (filenameOut.Equals("")) { filenameOut = "file " + ext + ": (non assegnato)"; };

            if (ext == "xls")
            {
                this.Text = "Esportazione su file .xls";
                ExportMode = Xls.getExportMode(component);
            }

            if (ext == "kml")
            {
                this.Text = "Esportazione su file .kml";
                ExportMode = Kml.getExportMode(component);
            }

            if (ext == "ifc")
            {
                this.Text = "Esportazione su file .ifc";
                ExportMode = Ifc.getExportMode(component);
            }

            if (ext == "swmm")
            {
                this.Text = "Esportazione su file .inp";
                ExportMode = Swmm.getExportMode(component);
            }

            lblFileOut.Text = filenameOut;

            // Nothing to export in this mode, so the dialog closes before the tabs are set up.
            if (ExportMode == null || ExportMode.Length == 0) { this.Close(); return; }
            foreach (string mode in ExportMode)
            {
                // Options are fetched only for ifc and xls, with option set 1. For kml and swmm
                // the list stays empty. The list is cleared first, so a repeated "Rete" entry does
                // not duplicate items.
                if (mode == "Rete")
                {
                    this.tabRete.Text = ExportMode[0];

                    string[] exportOptions = null;
                    this.CheckOptions1.Items.Clear();
                    if (ext == "ifc")
                    {
                        exportOptions = Ifc.getExportOptions(component, 1);
                    }
                    if (ext == "xls") exportOptions = Xls.getExportOptions(component, 1);
                    if (exportOptions != null && exportOptions.Length > 0) 
                    { 
                        this.CheckOptions1.Items.AddRange(exportOptions); 
                    }
                    // Indices run from 1 and are shifted by one, so every item from 0 to Count-1
                    // starts checked. The user unchecks options rather than checking them.
                    for (int i = 1; i <= this.CheckOptions1.Items.Count; i++)
                    { this.CheckOptions1.SetItemChecked(i - 1, true); }
                }
            }

            // Selects "uniforme", the first entry, whatever the format. This keeps
            // cmbFormaPioggia.Text non-empty when optionsMap is built.
            cmbFormaPioggia.SelectedIndex = 0;

            // A tab stays only if its exact text is among the modes returned by the exporter.
            if (!ExtStrings.existsString("Rete", ExportMode))
            { this.tabControl.TabPages.Remove(tabRete); }
            if (!ExtStrings.existsString("Profili", ExportMode))
            { this.tabControl.TabPages.Remove(tabProfili); }
            if (!ExtStrings.existsString("Opzioni SWMM", ExportMode))
            { this.tabControl.TabPages.Remove(tabOpzioniSWMM); }

            // A path counts as real only if it is non-empty and not the placeholder set above.
            btnExport.Enabled = (!filenameOut.Equals("") && !filenameOut.Contains("non assegnato"));
            // Open is offered only for a file that already exists on disk.
            btnOpenFile.Enabled = File.Exists(filenameOut);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            // The cast to string holds because the list is filled only from string arrays.
            List<string> sel = new List<string>();
            foreach (var item in this.CheckOptions1.CheckedItems)
            { sel.Add((string)item); }

            optionsMap.Clear();
            optionsMap.Add("DurataSym", numOreSym.Value.ToString());
            optionsMap.Add("formap", cmbFormaPioggia.Text);
            // Rain duration in hours as a decimal. For example, 1 h and 30 min gives 1 + 30/60 =
            // 1.5. The hour limit is 24 and the minute limit is 59.
            optionsMap.Add("tp", (numOrePio.Value + numMinPio.Value / 60).ToString());
            optionsMap.Add("dp", "0.08333");

            try
            {
                // The swmm exporter returns a bool, and false ends silently without a success
                // message. Any ext outside the four known values reports that export is not
                // supported.
                if (ext == "xls") { Xls.export(component, filenameOut, sel.ToArray()); }
                else if (ext == "kml") { Kml.export(component, filenameOut, sel.ToArray()); }
                else if (ext == "ifc") { Ifc.export(component, filenameOut, sel.ToArray()); }
                else if (ext == "swmm") { if (!Swmm.export(component, filenameOut, optionsMap)) return; }
                else { csiActionCommand.ShowMessage(component, this, "Esportazione non supportata"); return; }
            }
            catch (Exception ex)
            {
                // Any exception from an exporter is shown with its message, and the success
                // message and button refresh are skipped.
                csiActionCommand.ShowMessage(component, this, "Impossibile esportare: " + ex.Message); return;
            }
            csiActionCommand.ShowMessage(component, this, "Esportazione eseguita con successo");
            // The export may have just created the file, so the Open button is re-evaluated.
            btnOpenFile.Enabled = File.Exists(filenameOut);
        }

        /// <summary>
        /// The save-dialog filter depends on ext, and an unknown ext returns before any dialog is
        /// shown.
        /// </summary>
        private void btnSelectExport_Click(object sender, EventArgs e)
        {
            SaveFileDialog Fld = new SaveFileDialog();

            if (ext == "xls") { Fld.Filter = "File excel(*.xls*)|*.xls*"; }
            else if (ext == "kml") { Fld.Filter = "File kml(*.kml)|*.kml"; }
            else if (ext == "ifc") { Fld.Filter = "File ifc(*.ifc)|*.ifc"; }
            else if (ext == "swmm") { Fld.Filter = "File swmm(*.inp)|*.inp"; }
            else { return; }

            if (Fld.ShowDialog() == DialogResult.OK)
            {
                filenameOut = Fld.FileName;
                // The label shows the format prefix and the full path, such as "file xls: "
                // followed by the path.
                lblFileOut.Text = "file " + ext + ": " + filenameOut;
                // FileName is non-empty after OK, so this normally enables Export.
                this.bfilenameOut = (filenameOut != "");
                btnExport.Enabled = bfilenameOut;
                btnOpenFile.Enabled = File.Exists(filenameOut);
            }
        }

        /// <summary>
        /// Swmm files are opened through Swmm.open and all others through the document editor. Any
        /// failure gets one generic message.
        /// </summary>
        private void btnOpenFile_Click(object sender, EventArgs e)
        {
            try
            {
                if (ext == "swmm") { Swmm.open(component, filenameOut); }
                else
                {
                    csiActionCommand.ShowDocumentEditor(component, this, filenameOut);
                }
            }
            catch (Exception) {
                MessageBox.Show("Impossibile aprire il file");
            }
        }

        /// <summary>
        /// Disposes the designer component container, if it exists, before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: action buttons docked at the bottom, file selection docked at the
        /// top, and three tabs filling the rest. The numeric limits are 0–1000 hours for the
        /// simulation (default 6), 0–24 hours and 0–59 minutes for the rain (default 1 h 0 min).
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.btnOpenFile = new Button();
            this.btnClose = new Button();
            this.btnExport = new Button();
            this.panel2 = new Panel();
            this.lblFileOut = new Label();
            this.btnSelectExport = new Button();
            this.tabControl = new TabControl();
            this.tabRete = new TabPage();
            this.CheckOptions1 = new CheckedListBox();
            this.tabProfili = new TabPage();
            this.tabOpzioniSWMM = new TabPage();
            this.cmbFormaPioggia = new ComboBox();
            this.label5 = new Label();
            this.label4 = new Label();
            this.label3 = new Label();
            this.numMinPio = new NumericUpDown();
            this.numOrePio = new NumericUpDown();
            this.label2 = new Label();
            this.label1 = new Label();
            this.numOreSym = new NumericUpDown();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabRete.SuspendLayout();
            this.tabOpzioniSWMM.SuspendLayout();
            this.numMinPio.BeginInit();
            this.numOrePio.BeginInit();
            this.numOreSym.BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnOpenFile);
            this.panel1.Controls.Add(this.btnClose);
            this.panel1.Controls.Add(this.btnExport);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 454);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(736, 30);
            this.panel1.TabIndex = 5;
            // 
            // btnOpenFile
            // 
            this.btnOpenFile.Location = new Point(568, 3);
            this.btnOpenFile.Name = "btnOpenFile";
            this.btnOpenFile.Size = new Size(75, 23);
            this.btnOpenFile.TabIndex = 6;
            this.btnOpenFile.Text = "Apri ";
            this.btnOpenFile.UseVisualStyleBackColor = true;
            this.btnOpenFile.Click += new EventHandler(this.btnOpenFile_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new Point(649, 3);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "Chiudi";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // btnExport
            // 
            this.btnExport.Location = new Point(12, 3);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new Size(75, 23);
            this.btnExport.TabIndex = 3;
            this.btnExport.Text = "Esporta";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new EventHandler(this.btnExport_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lblFileOut);
            this.panel2.Controls.Add(this.btnSelectExport);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(736, 44);
            this.panel2.TabIndex = 6;
            // 
            // lblFileOut
            // 
            this.lblFileOut.AutoSize = true;
            this.lblFileOut.Location = new Point(104, 17);
            this.lblFileOut.Name = "lblFileOut";
            this.lblFileOut.Size = new Size(103, 13);
            this.lblFileOut.TabIndex = 2;
            this.lblFileOut.Text = "(file non selezionato)";
            // 
            // btnSelectExport
            // 
            this.btnSelectExport.Location = new Point(12, 12);
            this.btnSelectExport.Name = "btnSelectExport";
            this.btnSelectExport.Size = new Size(75, 23);
            this.btnSelectExport.TabIndex = 1;
            this.btnSelectExport.Text = "Seleziona...";
            this.btnSelectExport.UseVisualStyleBackColor = true;
            this.btnSelectExport.Click += new EventHandler(this.btnSelectExport_Click);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabRete);
            this.tabControl.Controls.Add(this.tabProfili);
            this.tabControl.Controls.Add(this.tabOpzioniSWMM);
            this.tabControl.Dock = DockStyle.Fill;
            this.tabControl.Location = new Point(0, 44);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new Size(736, 410);
            this.tabControl.TabIndex = 9;
            // 
            // tabRete
            // 
            this.tabRete.Controls.Add(this.CheckOptions1);
            this.tabRete.Location = new Point(4, 22);
            this.tabRete.Name = "tabRete";
            this.tabRete.Padding = new Padding(3);
            this.tabRete.Size = new Size(728, 384);
            this.tabRete.TabIndex = 0;
            this.tabRete.Text = "Rete";
            this.tabRete.UseVisualStyleBackColor = true;
            // 
            // CheckOptions1
            // 
            this.CheckOptions1.FormattingEnabled = true;
            this.CheckOptions1.Location = new Point(19, 33);
            this.CheckOptions1.Name = "CheckOptions1";
            this.CheckOptions1.ScrollAlwaysVisible = true;
            this.CheckOptions1.Size = new Size(299, 304);
            this.CheckOptions1.TabIndex = 9;
            this.CheckOptions1.ThreeDCheckBoxes = true;
            // 
            // tabProfili
            // 
            this.tabProfili.Location = new Point(4, 22);
            this.tabProfili.Name = "tabProfili";
            this.tabProfili.Padding = new Padding(3);
            this.tabProfili.Size = new Size(728, 384);
            this.tabProfili.TabIndex = 1;
            this.tabProfili.Text = "Profili";
            this.tabProfili.UseVisualStyleBackColor = true;
            // 
            // tabOpzioniSWMM
            // 
            this.tabOpzioniSWMM.Controls.Add(this.cmbFormaPioggia);
            this.tabOpzioniSWMM.Controls.Add(this.label5);
            this.tabOpzioniSWMM.Controls.Add(this.label4);
            this.tabOpzioniSWMM.Controls.Add(this.label3);
            this.tabOpzioniSWMM.Controls.Add(this.numMinPio);
            this.tabOpzioniSWMM.Controls.Add(this.numOrePio);
            this.tabOpzioniSWMM.Controls.Add(this.label2);
            this.tabOpzioniSWMM.Controls.Add(this.label1);
            this.tabOpzioniSWMM.Controls.Add(this.numOreSym);
            this.tabOpzioniSWMM.Location = new Point(4, 22);
            this.tabOpzioniSWMM.Name = "tabOpzioniSWMM";
            this.tabOpzioniSWMM.Size = new Size(728, 384);
            this.tabOpzioniSWMM.TabIndex = 2;
            this.tabOpzioniSWMM.Text = "Opzioni SWMM";
            this.tabOpzioniSWMM.UseVisualStyleBackColor = true;
            // 
            // cmbFormaPioggia
            // 
            this.cmbFormaPioggia.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbFormaPioggia.FormattingEnabled = true;
            this.cmbFormaPioggia.Items.AddRange(new object[] {
            "uniforme",
            "triangolare",
            "chicago"});
            this.cmbFormaPioggia.Location = new Point(131, 68);
            this.cmbFormaPioggia.Name = "cmbFormaPioggia";
            this.cmbFormaPioggia.Size = new Size(114, 21);
            this.cmbFormaPioggia.TabIndex = 8;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(21, 71);
            this.label5.Name = "label5";
            this.label5.Size = new Size(101, 13);
            this.label5.TabIndex = 7;
            this.label5.Text = "Forma della pioggia:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(180, 42);
            this.label4.Name = "label4";
            this.label4.Size = new Size(13, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "h";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(245, 42);
            this.label3.Name = "label3";
            this.label3.Size = new Size(34, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "minuti";
            // 
            // numMinPio
            // 
            this.numMinPio.Location = new Point(199, 40);
            this.numMinPio.Maximum = new decimal(new int[] { 59, 0, 0, 0 });
            this.numMinPio.Name = "numMinPio";
            this.numMinPio.Size = new Size(46, 20);
            this.numMinPio.TabIndex = 4;
            // 
            // numOrePio
            // 
            this.numOrePio.Location = new Point(131, 40);
            this.numOrePio.Maximum = new decimal(new int[] { 24, 0, 0, 0 });
            this.numOrePio.Name = "numOrePio";
            this.numOrePio.Size = new Size(43, 20);
            this.numOrePio.TabIndex = 3;
            this.numOrePio.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(21, 42);
            this.label2.Name = "label2";
            this.label2.Size = new Size(104, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Durata della pioggia:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(21, 18);
            this.label1.Name = "label1";
            this.label1.Size = new Size(153, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Durata della simulazione in ore:";
            // 
            // numOreSym
            // 
            this.numOreSym.Location = new Point(182, 15);
            this.numOreSym.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.numOreSym.Name = "numOreSym";
            this.numOreSym.Size = new Size(63, 20);
            this.numOreSym.TabIndex = 0;
            this.numOreSym.Value = new decimal(new int[] { 6, 0, 0, 0 });
            // 
            // frmExport
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(736, 484);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmExport";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Esporta";
            this.Load += new EventHandler(this.frmExport_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.tabRete.ResumeLayout(false);
            this.tabOpzioniSWMM.ResumeLayout(false);
            this.tabOpzioniSWMM.PerformLayout();
            this.numMinPio.EndInit();
            this.numOrePio.EndInit();
            this.numOreSym.EndInit();
            this.ResumeLayout(false);
        }
    }
}
