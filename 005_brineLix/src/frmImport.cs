/*
 * Import dialog for one source format that the caller picks by setting ext to "xls" or "kml" and
 * component before the form loads. On load the mode list is filled from the format's routine, and
 * the import button stays off until a file is chosen. Choosing a file refills the options list:
 * for xls it holds the file's sheet names, all checked, and for kml it stays empty. On import, the
 * file, the mode and the checked options go to the Xls or Kml routine, and the outcome is shown as
 * a message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using selbeZa;

namespace brineLix
{
    /// <summary>
    /// Import window for one source format, chosen by ext before the form loads: the user picks
    /// the file and the mode; for xls the options are the sheets of the file, all checked.
    /// </summary>
    public class frmImport : Form
    {
        /// <summary>
        /// Read by Load and by every import call, so it must be set before the form is shown.
        /// </summary>
        public csiComponent component;
        public string ext = "";
        private string filenameIn = "";

        private IContainer components = null;
        private Panel panel1;
        private Button btnClose;
        private Button btnImport;
        private Panel panel2;
        private Label lblFileIn;
        private Button btnSelectImport;
        private ComboBox cmbMode;
        private CheckedListBox CheckOptions1;

        public frmImport()
        {
            InitializeComponent();
        }

        private void frmImport_Load(object sender, EventArgs e)
        {
            string[] ImportMode = null;
            if (ext == "xls")
            {
                this.Text = "Importazione da file .xlsx";
                ImportMode = Xls.getImportMode(component);
            }
            if (ext == "kml")
            {
                this.Text = "Importazione da file .kml";
                ImportMode = Kml.getImportMode(component);
            }
            // Any other ext, or a format with no modes, closes the form at once.
            if (ImportMode == null || ImportMode.Length == 0) { this.Close(); return; }
            cmbMode.Items.AddRange(ImportMode);
            cmbMode.SelectedIndex = 0;
            // Kept off until btnSelectImport_Click has set filenameIn, so an import never runs
            // with an empty file name.
            btnImport.Enabled = false;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnSelectImport_Click(object sender, EventArgs e)
        {
            OpenFileDialog Fld = new OpenFileDialog();

            if (ext == "xls") { Fld.Filter = "File excel(*.xlsx)|*.xlsx"; }
            else if (ext == "kml") { Fld.Filter = "File kml(*.kml)|*.kml"; }
            else { return; }

            if (Fld.ShowDialog() == DialogResult.OK)
            {
                filenameIn = Fld.FileName;
                lblFileIn.Text = "file " + ext + ": " + filenameIn;
                // Cleared on every new file, so sheets from an earlier file are never passed to
                // the import.
                this.CheckOptions1.Items.Clear();
                if (ext == "xls")
                {
                    foreach (string sheet in Xls.getSheetsList(filenameIn).Keys)
                    { this.CheckOptions1.Items.Add(sheet, true); }
                }
                btnImport.Enabled = true;
            }
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            List<string> sel = new List<string>();
            foreach (var item in this.CheckOptions1.CheckedItems)
            { sel.Add((string)item); }

            try
            {
                // The "Profili" mode sends xls files to their own routine, and every other xls
                // mode goes to the generic import; for kml, sel is always empty.
                if (ext == "xls" && cmbMode.Text == "Profili") { Xls.importProfiliAcq(component, filenameIn, sel.ToArray()); }
                else if (ext == "xls") { Xls.import(component, filenameIn, sel.ToArray()); }
                else if (ext == "kml") { Kml.import(component, filenameIn, sel.ToArray()); }
            }
            catch (Exception ex)
            {
                // Returns so that the success message is not shown as well.
                csiActionCommand.ShowMessage(component, this, "Impossibile importare: " + ex.Message); return;
            }
            csiActionCommand.ShowMessage(component, this, "Importazione eseguita con successo");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.btnClose = new Button();
            this.btnImport = new Button();
            this.panel2 = new Panel();
            this.lblFileIn = new Label();
            this.btnSelectImport = new Button();
            this.cmbMode = new ComboBox();
            this.CheckOptions1 = new CheckedListBox();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnClose);
            this.panel1.Controls.Add(this.btnImport);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 384);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(436, 30);
            this.panel1.TabIndex = 5;
            // 
            // btnClose
            // 
            this.btnClose.Location = new Point(349, 3);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "Chiudi";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // btnImport
            // 
            this.btnImport.Location = new Point(12, 3);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new Size(75, 23);
            this.btnImport.TabIndex = 3;
            this.btnImport.Text = "Importa";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new EventHandler(this.btnImport_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lblFileIn);
            this.panel2.Controls.Add(this.btnSelectImport);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(436, 44);
            this.panel2.TabIndex = 6;
            // 
            // lblFileIn
            // 
            this.lblFileIn.AutoSize = true;
            this.lblFileIn.Location = new Point(104, 17);
            this.lblFileIn.Name = "lblFileIn";
            this.lblFileIn.Size = new Size(103, 13);
            this.lblFileIn.TabIndex = 2;
            this.lblFileIn.Text = "(file non selezionato)";
            // 
            // btnSelectImport
            // 
            this.btnSelectImport.Location = new Point(12, 12);
            this.btnSelectImport.Name = "btnSelectImport";
            this.btnSelectImport.Size = new Size(75, 23);
            this.btnSelectImport.TabIndex = 1;
            this.btnSelectImport.Text = "Seleziona...";
            this.btnSelectImport.UseVisualStyleBackColor = true;
            this.btnSelectImport.Click += new EventHandler(this.btnSelectImport_Click);
            // 
            // cmbMode
            // 
            this.cmbMode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbMode.Location = new Point(12, 54);
            this.cmbMode.Name = "cmbMode";
            this.cmbMode.Size = new Size(150, 21);
            this.cmbMode.TabIndex = 7;
            // 
            // CheckOptions1
            // 
            this.CheckOptions1.FormattingEnabled = true;
            this.CheckOptions1.Location = new Point(12, 85);
            this.CheckOptions1.Name = "CheckOptions1";
            this.CheckOptions1.ScrollAlwaysVisible = true;
            this.CheckOptions1.Size = new Size(299, 289);
            this.CheckOptions1.TabIndex = 8;
            // 
            // frmImport
            // 
            this.ClientSize = new Size(436, 414);
            this.Controls.Add(this.CheckOptions1);
            this.Controls.Add(this.cmbMode);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "frmImport";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Importazione";
            this.Load += new EventHandler(this.frmImport_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
