/*
 * A settings dialog over csiConfig: the Load handler fills each control from a config key with a
 * default, and the OK handler writes the same keys back from the same controls. Adding a setting
 * means adding a matching pair of get and set lines in both handlers, with the same key. The six
 * browse buttons share one OpenFileDialog and pass the chosen file through getRelativePath before
 * it goes into the text box. When csiTaskManager.isSS() is true, the EPANET and SWMM controls are
 * hidden, but their values are still loaded and saved.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using selbeZa;
using System.IO;

namespace melnoMex
{
    /// <summary>
    /// Options dialog. Values are read from csiConfig on Load and written back only by OK.
    /// Cancel and closing the window discard edits.
    /// </summary>
    public class frmOptions2 : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Panel panel1;

        private System.Windows.Forms.Button CancelButton;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPageGenerale;
        private System.Windows.Forms.CheckBox chkQuerySaveCADView;
        private System.Windows.Forms.ComboBox LanguageComboBox;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown BakcupIntervalNumericUpDown;
        private System.Windows.Forms.CheckBox BackupCheckBox;
        private System.Windows.Forms.CheckBox NotMdiCADViewCheckBox;
        private System.Windows.Forms.CheckBox SaveViewsCheckBox;
        private System.Windows.Forms.CheckBox View3DcheckBox;
        private System.Windows.Forms.CheckBox View2DcheckBox;
        private System.Windows.Forms.CheckBox EnglishSdMCheckBox;
        private System.Windows.Forms.TextBox IntestazioneTextBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox ViewDocFormatComboBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox WizardOnNewCheckBox;
        private System.Windows.Forms.TabPage tabPageExternal;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Button btnBridge;
        private System.Windows.Forms.TextBox txtBridge;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button btnCAD;
        private System.Windows.Forms.TextBox txtCAD;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button btnGIS;
        private System.Windows.Forms.TextBox txtGIS;
        private System.Windows.Forms.Label lblBIM;
        private System.Windows.Forms.Button btnIfc;
        private System.Windows.Forms.TextBox txtIfc;
        private System.Windows.Forms.Label SWMMlabel;
        private System.Windows.Forms.Button btnSWMM;
        private System.Windows.Forms.TextBox SWMMExeTextBox;
        private System.Windows.Forms.Label EpanetLabel;
        private System.Windows.Forms.Button btnEpanet;
        private System.Windows.Forms.TextBox EpanetExeTextBox;
        private System.Windows.Forms.TabPage tabPageToolbars;
        private System.Windows.Forms.CheckBox checkBoxIdraulica;
        private System.Windows.Forms.CheckBox checkBoxStudio;
        private System.Windows.Forms.CheckBox checkBoxTopografia;
        private System.Windows.Forms.CheckBox checkBoxImpianti;
        private System.Windows.Forms.CheckBox checkBoxGeotecnica;
        private System.Windows.Forms.CheckBox checkBoxStrutture;
        /// <summary>
        /// A single dialog is shared by all the browse handlers, so each handler resets FileName,
        /// InitialDirectory, Title and Filter before showing it.
        /// </summary>
        OpenFileDialog ofd = new OpenFileDialog();
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent creates the controls and connects the Load, OK, Cancel and browse
        /// handlers, so it must run before any of them can fire.
        /// </summary>
        public frmOptions2()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

        }

        /// <summary>
        /// Shortens a selected executable path relative to csiTaskManager.EdsDIR. For example, with
        /// EdsDIR "C:\Eds", "C:\Eds\bin\x.exe" becomes "x.exe", and "C:\Eds\tools\y.exe" becomes
        /// "..\tools\y.exe", which is relative to the bin folder. Any other path is returned in
        /// full. The prefix checks match text exactly, including letter case.
        /// </summary>
        private string getRelativePath(string path)
        {
            // This is the length of "EdsDIR\", so the Substring below keeps only what follows that
            // prefix.
            int edsDirLength = (csiTaskManager.EdsDIR + @"\").Length;
            // Only files directly in bin are reduced to a bare name; a file in a subfolder of bin
            // takes the "..\" branch instead.
            if (System.IO.Path.GetDirectoryName(path) == csiTaskManager.EdsDIR + @"\bin")
                return System.IO.Path.GetFileName(path);
            else if (path.StartsWith(csiTaskManager.EdsDIR + @"\"))
                return @"..\" + path.Substring(edsDirLength);
            else
                return ofd.FileName;
        }
        private void frmOptions2_Load(object sender, System.EventArgs e)
        {
            // Each call gives a default for when the key is absent. For example, the wizard and
            // the toolbars default to shown, and the disable and backup flags default to off.
            WizardOnNewCheckBox.Checked = csiConfig.getValue("Wizard.Visible", true);
            ViewDocFormatComboBox.Text = csiConfig.getValue("Document.ViewFormat", "Pdf");
            // If no author is stored, the field is prefilled with the LicenseName value, or with
            // an empty string when that is absent too.
            IntestazioneTextBox.Text = csiConfig.getValue("Document.Author", selbeZa.csiConfig.getValue("LicenseName", ""));
            View2DcheckBox.Checked = csiConfig.getValue("View2D.Disable", false);
            View3DcheckBox.Checked = csiConfig.getValue("View3D.Disable", false);
            SaveViewsCheckBox.Checked = csiConfig.getValue("SaveViews", false);
            NotMdiCADViewCheckBox.Checked = csiConfig.getValue("NotMdiCADView", false);
            BackupCheckBox.Checked = csiConfig.getValue("Backup.Enable", false);
            // The designer limits this control to 5–60 in steps of 5. A stored value outside that
            // range makes this assignment throw ArgumentOutOfRangeException.
            BakcupIntervalNumericUpDown.Value = csiConfig.getValue("Backup.Interval", 5);
            chkQuerySaveCADView.Checked = csiConfig.getValue("QuerySaveCADView", true);
            // Both EnglishSdMCheckBox and LanguageComboBox are disabled in the designer and
            // enabled here at load.
            EnglishSdMCheckBox.Enabled = true;
            EnglishSdMCheckBox.Checked = csiConfig.getValue("SDM.English", false);


            LanguageComboBox.Enabled = true;
            // The stored text must match "Italiano" or "Inglese" exactly. Otherwise IndexOf gives
            // -1, which leaves no item selected.
            LanguageComboBox.SelectedIndex = LanguageComboBox.Items.IndexOf(csiConfig.getValue("Language", "Italiano"));

            EpanetExeTextBox.Text = csiConfig.getValue("Epanet.Exe", "");
            SWMMExeTextBox.Text = csiConfig.getValue("SWMM.Exe", "");
            txtIfc.Text = csiConfig.getValue("csiIfc.exe", "");
            txtGIS.Text = csiConfig.getValue("csiMap.exe", "");
            txtCAD.Text = csiConfig.getValue("csiCAD.exe", "");
            txtBridge.Text = csiConfig.getValue("csiBridge.exe", "");

            checkBoxStudio.Checked = csiConfig.getValue("Toolbox.Studio", true);
            checkBoxIdraulica.Checked = csiConfig.getValue("Toolbox.Idraulica", true);
            checkBoxStrutture.Checked = csiConfig.getValue("Toolbox.Strutture", true);
            checkBoxGeotecnica.Checked = csiConfig.getValue("Toolbox.Geotecnica", true);
            checkBoxImpianti.Checked = csiConfig.getValue("Toolbox.Impianti", true);
            checkBoxTopografia.Checked = csiConfig.getValue("Toolbox.Topografia", true);

            // Hiding these controls does not clear them, so any stored EPANET and SWMM paths
            // survive a save from this dialog.
            if (csiTaskManager.isSS()) {
                SWMMExeTextBox.Visible = false;
                SWMMlabel.Visible = false;
                btnSWMM.Visible = false;
                EpanetExeTextBox.Visible = false;
                EpanetLabel.Visible = false;
                btnEpanet.Visible = false;
            }
        }

        /// <summary>
        /// OKButton also has DialogResult.OK, so a caller using ShowDialog receives OK after these
        /// writes complete.
        /// </summary>
        private void OKButton_Click(object sender, System.EventArgs e)
        {
            csiConfig.setValue("Wizard.Visible", WizardOnNewCheckBox.Checked);
            csiConfig.setValue("Document.ViewFormat", ViewDocFormatComboBox.Text);
            csiConfig.setValue("Document.Author", IntestazioneTextBox.Text);
            csiConfig.setValue("View2D.Disable", View2DcheckBox.Checked);
            csiConfig.setValue("View3D.Disable", View3DcheckBox.Checked);
            csiConfig.setValue("SaveViews", SaveViewsCheckBox.Checked);
            csiConfig.setValue("NotMdiCADView", NotMdiCADViewCheckBox.Checked);
            csiConfig.setValue("QuerySaveCADView", chkQuerySaveCADView.Checked);
            csiConfig.setValue("Backup.Enable", BackupCheckBox.Checked);
            // NumericUpDown.Value is decimal, while the Load handler reads this key as an int, so
            // it is cast back to int before storing.
            csiConfig.setValue("Backup.Interval", (int)BakcupIntervalNumericUpDown.Value);
            csiConfig.setValue("SDM.English", EnglishSdMCheckBox.Checked);
            // When no language is selected, SelectedItem is null and that null is what gets
            // stored.
            csiConfig.setValue("Language", (string)LanguageComboBox.SelectedItem);

            csiConfig.setValue("Epanet.Exe", EpanetExeTextBox.Text);
            csiConfig.setValue("SWMM.Exe", SWMMExeTextBox.Text);
            csiConfig.setValue("csiIfc.exe", txtIfc.Text);
            csiConfig.setValue("csiMap.exe", txtGIS.Text);
            csiConfig.setValue("csiCAD.exe", txtCAD.Text);
            csiConfig.setValue("csiBridge.exe", txtBridge.Text);

            csiConfig.setValue("Toolbox.Studio", checkBoxStudio.Checked);
            csiConfig.setValue("Toolbox.Idraulica", checkBoxIdraulica.Checked);
            csiConfig.setValue("Toolbox.Strutture", checkBoxStrutture.Checked);
            csiConfig.setValue("Toolbox.Geotecnica", checkBoxGeotecnica.Checked);
            csiConfig.setValue("Toolbox.Impianti", checkBoxImpianti.Checked);
            csiConfig.setValue("Toolbox.Topografia", checkBoxTopografia.Checked);

            this.Close();
        }


        /// <summary>
        /// Nothing is written. The button's DialogResult.Cancel is what the caller sees from
        /// ShowDialog.
        /// </summary>
        private void CancelButton_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void btnBridge_Click(object sender, EventArgs e)
        {
            // Clearing FileName stops the previous browse's selection from appearing preset. If
            // the user cancels the dialog, the text box keeps its current value.
            ofd.FileName = "";
            ofd.InitialDirectory = csiTaskManager.EdsDIR + @"\bin";
            ofd.Title = "Seleziona eseguibile csiBridge";
            ofd.Filter = "Eseguibile|*.exe";
            if (ofd.ShowDialog() == DialogResult.OK)
                txtBridge.Text = getRelativePath(ofd.FileName);
        }

        private void btnCAD_Click(object sender, EventArgs e)
        {
            ofd.FileName = "";
            ofd.InitialDirectory = csiTaskManager.EdsDIR + @"\bin";
            ofd.Title = "Seleziona eseguibile vdfCAD";
            ofd.Filter = "Eseguibile|*.exe";
            if (ofd.ShowDialog() == DialogResult.OK)
                txtCAD.Text = getRelativePath(ofd.FileName);
        }

        private void btnGIS_Click(object sender, EventArgs e)
        {
            ofd.FileName = "";
            ofd.InitialDirectory = csiTaskManager.EdsDIR + @"\bin";
            ofd.Title = "Seleziona eseguibile csiMAP";
            ofd.Filter = "Eseguibile|*.exe";
            if (ofd.ShowDialog() == DialogResult.OK)
                txtGIS.Text = getRelativePath(ofd.FileName);
        }

        private void btnIfc_Click(object sender, EventArgs e)
        {
            ofd.FileName = "";
            ofd.InitialDirectory = csiTaskManager.EdsDIR + @"\bin";
            ofd.Title = "Seleziona eseguibile csiIfc";
            ofd.Filter = "Eseguibile|*.exe";
            if (ofd.ShowDialog() == DialogResult.OK)
                txtIfc.Text = getRelativePath(ofd.FileName);
        }

        private void btnEpanet_Click(object sender, EventArgs e)
        {
            ofd.FileName = "";
            ofd.InitialDirectory = csiTaskManager.EdsDIR + @"\bin";
            ofd.Title = "Seleziona eseguibile Epanet";
            ofd.Filter = "Eseguibile|*.exe";
            if (ofd.ShowDialog() == DialogResult.OK)
                EpanetExeTextBox.Text = getRelativePath(ofd.FileName);
        }

        private void btnSWMM_Click(object sender, EventArgs e)
        {
            ofd.FileName = "";
            // This follows the same pattern as the other browse handlers and fills the SWMM path
            // box.
            ofd.InitialDirectory = csiTaskManager.EdsDIR + @"\bin"; ;
            ofd.Title = "Seleziona eseguibile SWMM";
            ofd.Filter = "Eseguibile|*.exe";
            if (ofd.ShowDialog() == DialogResult.OK)
                SWMMExeTextBox.Text = getRelativePath(ofd.FileName);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not during
            // finalization.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.CancelButton = new System.Windows.Forms.Button();
            this.OKButton = new System.Windows.Forms.Button();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageGenerale = new System.Windows.Forms.TabPage();
            this.chkQuerySaveCADView = new System.Windows.Forms.CheckBox();
            this.LanguageComboBox = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.BakcupIntervalNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.BackupCheckBox = new System.Windows.Forms.CheckBox();
            this.NotMdiCADViewCheckBox = new System.Windows.Forms.CheckBox();
            this.SaveViewsCheckBox = new System.Windows.Forms.CheckBox();
            this.View3DcheckBox = new System.Windows.Forms.CheckBox();
            this.View2DcheckBox = new System.Windows.Forms.CheckBox();
            this.EnglishSdMCheckBox = new System.Windows.Forms.CheckBox();
            this.IntestazioneTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.ViewDocFormatComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.WizardOnNewCheckBox = new System.Windows.Forms.CheckBox();
            this.tabPageExternal = new System.Windows.Forms.TabPage();
            this.label10 = new System.Windows.Forms.Label();
            this.btnBridge = new System.Windows.Forms.Button();
            this.txtBridge = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.btnCAD = new System.Windows.Forms.Button();
            this.txtCAD = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.btnGIS = new System.Windows.Forms.Button();
            this.txtGIS = new System.Windows.Forms.TextBox();
            this.lblBIM = new System.Windows.Forms.Label();
            this.btnIfc = new System.Windows.Forms.Button();
            this.txtIfc = new System.Windows.Forms.TextBox();
            this.SWMMlabel = new System.Windows.Forms.Label();
            this.btnSWMM = new System.Windows.Forms.Button();
            this.SWMMExeTextBox = new System.Windows.Forms.TextBox();
            this.EpanetLabel = new System.Windows.Forms.Label();
            this.btnEpanet = new System.Windows.Forms.Button();
            this.EpanetExeTextBox = new System.Windows.Forms.TextBox();
            this.tabPageToolbars = new System.Windows.Forms.TabPage();
            this.checkBoxStudio = new System.Windows.Forms.CheckBox();
            this.checkBoxIdraulica = new System.Windows.Forms.CheckBox();
            this.checkBoxStrutture = new System.Windows.Forms.CheckBox();
            this.checkBoxGeotecnica = new System.Windows.Forms.CheckBox();
            this.checkBoxImpianti = new System.Windows.Forms.CheckBox();
            this.checkBoxTopografia = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabPageGenerale.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BakcupIntervalNumericUpDown)).BeginInit();
            this.tabPageExternal.SuspendLayout();
            this.tabPageToolbars.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.CancelButton);
            this.panel1.Controls.Add(this.OKButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 368);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(377, 43);
            this.panel1.TabIndex = 17;
            // 
            // CancelButton
            // 
            this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.CancelButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.CancelButton.Location = new System.Drawing.Point(188, 10);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(82, 23);
            this.CancelButton.TabIndex = 4;
            this.CancelButton.Text = "Annulla";
            this.CancelButton.UseVisualStyleBackColor = true;
            this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // OKButton
            // 
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.OKButton.Location = new System.Drawing.Point(79, 10);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 3;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageGenerale);
            this.tabControl.Controls.Add(this.tabPageToolbars);
            this.tabControl.Controls.Add(this.tabPageExternal);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(377, 368);
            this.tabControl.TabIndex = 18;
            // 
            // tabPageGenerale
            // 
            this.tabPageGenerale.Controls.Add(this.chkQuerySaveCADView);
            this.tabPageGenerale.Controls.Add(this.LanguageComboBox);
            this.tabPageGenerale.Controls.Add(this.label7);
            this.tabPageGenerale.Controls.Add(this.label6);
            this.tabPageGenerale.Controls.Add(this.BakcupIntervalNumericUpDown);
            this.tabPageGenerale.Controls.Add(this.BackupCheckBox);
            this.tabPageGenerale.Controls.Add(this.NotMdiCADViewCheckBox);
            this.tabPageGenerale.Controls.Add(this.SaveViewsCheckBox);
            this.tabPageGenerale.Controls.Add(this.View3DcheckBox);
            this.tabPageGenerale.Controls.Add(this.View2DcheckBox);
            this.tabPageGenerale.Controls.Add(this.EnglishSdMCheckBox);
            this.tabPageGenerale.Controls.Add(this.IntestazioneTextBox);
            this.tabPageGenerale.Controls.Add(this.label3);
            this.tabPageGenerale.Controls.Add(this.ViewDocFormatComboBox);
            this.tabPageGenerale.Controls.Add(this.label1);
            this.tabPageGenerale.Controls.Add(this.WizardOnNewCheckBox);
            this.tabPageGenerale.Location = new System.Drawing.Point(4, 22);
            this.tabPageGenerale.Name = "tabPageGenerale";
            this.tabPageGenerale.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageGenerale.Size = new System.Drawing.Size(369, 342);
            this.tabPageGenerale.TabIndex = 0;
            this.tabPageGenerale.Text = "Generale";
            this.tabPageGenerale.UseVisualStyleBackColor = true;
            // 
            // chkQuerySaveCADView
            // 
            this.chkQuerySaveCADView.AutoSize = true;
            this.chkQuerySaveCADView.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkQuerySaveCADView.Location = new System.Drawing.Point(157, 81);
            this.chkQuerySaveCADView.Name = "chkQuerySaveCADView";
            this.chkQuerySaveCADView.Size = new System.Drawing.Size(187, 17);
            this.chkQuerySaveCADView.TabIndex = 32;
            this.chkQuerySaveCADView.Text = "Richiedi salvataggio viste grafiche";
            this.chkQuerySaveCADView.UseVisualStyleBackColor = true;
            // 
            // LanguageComboBox
            // 
            this.LanguageComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.LanguageComboBox.Enabled = false;
            this.LanguageComboBox.FormattingEnabled = true;
            this.LanguageComboBox.Items.AddRange(new object[] {
            "Italiano",
            "Inglese"});
            this.LanguageComboBox.Location = new System.Drawing.Point(64, 173);
            this.LanguageComboBox.Name = "LanguageComboBox";
            this.LanguageComboBox.Size = new System.Drawing.Size(91, 21);
            this.LanguageComboBox.TabIndex = 31;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label7.Location = new System.Drawing.Point(17, 176);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(39, 13);
            this.label7.TabIndex = 30;
            this.label7.Text = "Lingua";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label6.Location = new System.Drawing.Point(231, 131);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(34, 13);
            this.label6.TabIndex = 29;
            this.label6.Text = "minuti";
            // 
            // BakcupIntervalNumericUpDown
            // 
            this.BakcupIntervalNumericUpDown.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.BakcupIntervalNumericUpDown.Location = new System.Drawing.Point(163, 127);
            this.BakcupIntervalNumericUpDown.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.BakcupIntervalNumericUpDown.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.BakcupIntervalNumericUpDown.Name = "BakcupIntervalNumericUpDown";
            this.BakcupIntervalNumericUpDown.Size = new System.Drawing.Size(52, 20);
            this.BakcupIntervalNumericUpDown.TabIndex = 28;
            this.BakcupIntervalNumericUpDown.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // BackupCheckBox
            // 
            this.BackupCheckBox.AutoSize = true;
            this.BackupCheckBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.BackupCheckBox.Location = new System.Drawing.Point(17, 127);
            this.BackupCheckBox.Name = "BackupCheckBox";
            this.BackupCheckBox.Size = new System.Drawing.Size(142, 17);
            this.BackupCheckBox.TabIndex = 27;
            this.BackupCheckBox.Text = "Salva file di backup ogni";
            this.BackupCheckBox.UseVisualStyleBackColor = true;
            // 
            // NotMdiCADViewCheckBox
            // 
            this.NotMdiCADViewCheckBox.AutoSize = true;
            this.NotMdiCADViewCheckBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.NotMdiCADViewCheckBox.Location = new System.Drawing.Point(17, 243);
            this.NotMdiCADViewCheckBox.Name = "NotMdiCADViewCheckBox";
            this.NotMdiCADViewCheckBox.Size = new System.Drawing.Size(150, 17);
            this.NotMdiCADViewCheckBox.TabIndex = 26;
            this.NotMdiCADViewCheckBox.Text = "Svincola la finestra grafica";
            this.NotMdiCADViewCheckBox.UseVisualStyleBackColor = true;
            this.NotMdiCADViewCheckBox.Visible = false;
            // 
            // SaveViewsCheckBox
            // 
            this.SaveViewsCheckBox.AutoSize = true;
            this.SaveViewsCheckBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.SaveViewsCheckBox.Location = new System.Drawing.Point(17, 81);
            this.SaveViewsCheckBox.Name = "SaveViewsCheckBox";
            this.SaveViewsCheckBox.Size = new System.Drawing.Size(125, 17);
            this.SaveViewsCheckBox.TabIndex = 25;
            this.SaveViewsCheckBox.Text = "Salva posizione viste";
            this.SaveViewsCheckBox.UseVisualStyleBackColor = true;
            // 
            // View3DcheckBox
            // 
            this.View3DcheckBox.AutoSize = true;
            this.View3DcheckBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.View3DcheckBox.Location = new System.Drawing.Point(157, 104);
            this.View3DcheckBox.Name = "View3DcheckBox";
            this.View3DcheckBox.Size = new System.Drawing.Size(124, 17);
            this.View3DcheckBox.TabIndex = 24;
            this.View3DcheckBox.Text = "Disabilita funzioni 3D";
            this.View3DcheckBox.UseVisualStyleBackColor = true;
            // 
            // View2DcheckBox
            // 
            this.View2DcheckBox.AutoSize = true;
            this.View2DcheckBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.View2DcheckBox.Location = new System.Drawing.Point(17, 104);
            this.View2DcheckBox.Name = "View2DcheckBox";
            this.View2DcheckBox.Size = new System.Drawing.Size(124, 17);
            this.View2DcheckBox.TabIndex = 23;
            this.View2DcheckBox.Text = "Disabilita funzioni 2D";
            this.View2DcheckBox.UseVisualStyleBackColor = true;
            // 
            // EnglishSdMCheckBox
            // 
            this.EnglishSdMCheckBox.AutoSize = true;
            this.EnglishSdMCheckBox.Enabled = false;
            this.EnglishSdMCheckBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EnglishSdMCheckBox.Location = new System.Drawing.Point(17, 151);
            this.EnglishSdMCheckBox.Name = "EnglishSdMCheckBox";
            this.EnglishSdMCheckBox.Size = new System.Drawing.Size(216, 17);
            this.EnglishSdMCheckBox.TabIndex = 22;
            this.EnglishSdMCheckBox.Text = "Utilizza il sistema di misura anglosassone";
            this.EnglishSdMCheckBox.UseVisualStyleBackColor = true;
            // 
            // IntestazioneTextBox
            // 
            this.IntestazioneTextBox.Location = new System.Drawing.Point(157, 45);
            this.IntestazioneTextBox.Name = "IntestazioneTextBox";
            this.IntestazioneTextBox.Size = new System.Drawing.Size(187, 20);
            this.IntestazioneTextBox.TabIndex = 21;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label3.Location = new System.Drawing.Point(17, 48);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(133, 13);
            this.label3.TabIndex = 20;
            this.label3.Text = "Intestazione per le stampe:";
            // 
            // ViewDocFormatComboBox
            // 
            this.ViewDocFormatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ViewDocFormatComboBox.FormattingEnabled = true;
            this.ViewDocFormatComboBox.Items.AddRange(new object[] {
            "docx",
            "pdf"});
            this.ViewDocFormatComboBox.Location = new System.Drawing.Point(239, 260);
            this.ViewDocFormatComboBox.Name = "ViewDocFormatComboBox";
            this.ViewDocFormatComboBox.Size = new System.Drawing.Size(102, 21);
            this.ViewDocFormatComboBox.TabIndex = 17;
            this.ViewDocFormatComboBox.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(14, 263);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(207, 13);
            this.label1.TabIndex = 16;
            this.label1.Text = "Formato per la generazione dei documenti:";
            this.label1.Visible = false;
            // 
            // WizardOnNewCheckBox
            // 
            this.WizardOnNewCheckBox.AutoSize = true;
            this.WizardOnNewCheckBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.WizardOnNewCheckBox.Location = new System.Drawing.Point(18, 15);
            this.WizardOnNewCheckBox.Name = "WizardOnNewCheckBox";
            this.WizardOnNewCheckBox.Size = new System.Drawing.Size(203, 17);
            this.WizardOnNewCheckBox.TabIndex = 15;
            this.WizardOnNewCheckBox.Text = "Visualizza i wizard con i nuovi progetti";
            this.WizardOnNewCheckBox.UseVisualStyleBackColor = true;
            // 
            // tabPageExternal
            // 
            this.tabPageExternal.Controls.Add(this.label10);
            this.tabPageExternal.Controls.Add(this.btnBridge);
            this.tabPageExternal.Controls.Add(this.txtBridge);
            this.tabPageExternal.Controls.Add(this.label9);
            this.tabPageExternal.Controls.Add(this.btnCAD);
            this.tabPageExternal.Controls.Add(this.txtCAD);
            this.tabPageExternal.Controls.Add(this.label8);
            this.tabPageExternal.Controls.Add(this.btnGIS);
            this.tabPageExternal.Controls.Add(this.txtGIS);
            this.tabPageExternal.Controls.Add(this.lblBIM);
            this.tabPageExternal.Controls.Add(this.btnIfc);
            this.tabPageExternal.Controls.Add(this.txtIfc);
            this.tabPageExternal.Controls.Add(this.SWMMlabel);
            this.tabPageExternal.Controls.Add(this.btnSWMM);
            this.tabPageExternal.Controls.Add(this.SWMMExeTextBox);
            this.tabPageExternal.Controls.Add(this.EpanetLabel);
            this.tabPageExternal.Controls.Add(this.btnEpanet);
            this.tabPageExternal.Controls.Add(this.EpanetExeTextBox);
            this.tabPageExternal.Location = new System.Drawing.Point(4, 22);
            this.tabPageExternal.Name = "tabPageExternal";
            this.tabPageExternal.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageExternal.Size = new System.Drawing.Size(369, 342);
            this.tabPageExternal.TabIndex = 1;
            this.tabPageExternal.Text = "Strumenti esterni";
            this.tabPageExternal.UseVisualStyleBackColor = true;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label10.Location = new System.Drawing.Point(16, 7);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(120, 13);
            this.label10.TabIndex = 50;
            this.label10.Text = "File eseguibile di Bridge:";
            this.label10.Visible = false;
            // 
            // btnBridge
            // 
            this.btnBridge.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnBridge.Location = new System.Drawing.Point(286, 21);
            this.btnBridge.Name = "btnBridge";
            this.btnBridge.Size = new System.Drawing.Size(30, 23);
            this.btnBridge.TabIndex = 49;
            this.btnBridge.Text = "...";
            this.btnBridge.UseVisualStyleBackColor = true;
            this.btnBridge.Visible = false;
            this.btnBridge.Click += new System.EventHandler(this.btnBridge_Click);
            // 
            // txtBridge
            // 
            this.txtBridge.Location = new System.Drawing.Point(18, 24);
            this.txtBridge.Name = "txtBridge";
            this.txtBridge.Size = new System.Drawing.Size(269, 20);
            this.txtBridge.TabIndex = 48;
            this.txtBridge.Visible = false;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label9.Location = new System.Drawing.Point(16, 54);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(112, 13);
            this.label9.TabIndex = 47;
            this.label9.Text = "File eseguibile di CAD:";
            // 
            // btnCAD
            // 
            this.btnCAD.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnCAD.Location = new System.Drawing.Point(286, 69);
            this.btnCAD.Name = "btnCAD";
            this.btnCAD.Size = new System.Drawing.Size(30, 23);
            this.btnCAD.TabIndex = 46;
            this.btnCAD.Text = "...";
            this.btnCAD.UseVisualStyleBackColor = true;
            this.btnCAD.Click += new System.EventHandler(this.btnCAD_Click);
            // 
            // txtCAD
            // 
            this.txtCAD.Location = new System.Drawing.Point(18, 71);
            this.txtCAD.Name = "txtCAD";
            this.txtCAD.Size = new System.Drawing.Size(269, 20);
            this.txtCAD.TabIndex = 45;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label8.Location = new System.Drawing.Point(16, 102);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(113, 13);
            this.label8.TabIndex = 44;
            this.label8.Text = "File eseguibile di MAP:";
            // 
            // btnGIS
            // 
            this.btnGIS.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnGIS.Location = new System.Drawing.Point(286, 116);
            this.btnGIS.Name = "btnGIS";
            this.btnGIS.Size = new System.Drawing.Size(30, 23);
            this.btnGIS.TabIndex = 43;
            this.btnGIS.Text = "...";
            this.btnGIS.UseVisualStyleBackColor = true;
            this.btnGIS.Click += new System.EventHandler(this.btnGIS_Click);
            // 
            // txtGIS
            // 
            this.txtGIS.Location = new System.Drawing.Point(18, 119);
            this.txtGIS.Name = "txtGIS";
            this.txtGIS.Size = new System.Drawing.Size(269, 20);
            this.txtGIS.TabIndex = 42;
            // 
            // lblBIM
            // 
            this.lblBIM.AutoSize = true;
            this.lblBIM.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblBIM.Location = new System.Drawing.Point(16, 149);
            this.lblBIM.Name = "lblBIM";
            this.lblBIM.Size = new System.Drawing.Size(102, 13);
            this.lblBIM.TabIndex = 41;
            this.lblBIM.Text = "File eseguibile di Ifc:";
            // 
            // btnIfc
            // 
            this.btnIfc.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnIfc.Location = new System.Drawing.Point(286, 163);
            this.btnIfc.Name = "btnIfc";
            this.btnIfc.Size = new System.Drawing.Size(30, 23);
            this.btnIfc.TabIndex = 40;
            this.btnIfc.Text = "...";
            this.btnIfc.UseVisualStyleBackColor = true;
            this.btnIfc.Click += new System.EventHandler(this.btnIfc_Click);
            // 
            // txtIfc
            // 
            this.txtIfc.Location = new System.Drawing.Point(18, 166);
            this.txtIfc.Name = "txtIfc";
            this.txtIfc.Size = new System.Drawing.Size(269, 20);
            this.txtIfc.TabIndex = 39;
            // 
            // SWMMlabel
            // 
            this.SWMMlabel.AutoSize = true;
            this.SWMMlabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.SWMMlabel.Location = new System.Drawing.Point(16, 258);
            this.SWMMlabel.Name = "SWMMlabel";
            this.SWMMlabel.Size = new System.Drawing.Size(126, 13);
            this.SWMMlabel.TabIndex = 11;
            this.SWMMlabel.Text = "File eseguibile di SWMM:";
            // 
            // btnSWMM
            // 
            this.btnSWMM.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnSWMM.Location = new System.Drawing.Point(288, 273);
            this.btnSWMM.Name = "btnSWMM";
            this.btnSWMM.Size = new System.Drawing.Size(30, 23);
            this.btnSWMM.TabIndex = 10;
            this.btnSWMM.Text = "...";
            this.btnSWMM.UseVisualStyleBackColor = true;
            this.btnSWMM.Click += new System.EventHandler(this.btnSWMM_Click);
            // 
            // SWMMExeTextBox
            // 
            this.SWMMExeTextBox.Location = new System.Drawing.Point(16, 275);
            this.SWMMExeTextBox.Name = "SWMMExeTextBox";
            this.SWMMExeTextBox.Size = new System.Drawing.Size(269, 20);
            this.SWMMExeTextBox.TabIndex = 9;
            // 
            // EpanetLabel
            // 
            this.EpanetLabel.AutoSize = true;
            this.EpanetLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EpanetLabel.Location = new System.Drawing.Point(16, 204);
            this.EpanetLabel.Name = "EpanetLabel";
            this.EpanetLabel.Size = new System.Drawing.Size(133, 13);
            this.EpanetLabel.TabIndex = 5;
            this.EpanetLabel.Text = "File eseguibile di EPANET:";
            // 
            // btnEpanet
            // 
            this.btnEpanet.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnEpanet.Location = new System.Drawing.Point(288, 218);
            this.btnEpanet.Name = "btnEpanet";
            this.btnEpanet.Size = new System.Drawing.Size(30, 23);
            this.btnEpanet.TabIndex = 4;
            this.btnEpanet.Text = "...";
            this.btnEpanet.UseVisualStyleBackColor = true;
            this.btnEpanet.Click += new System.EventHandler(this.btnEpanet_Click);
            // 
            // EpanetExeTextBox
            // 
            this.EpanetExeTextBox.Location = new System.Drawing.Point(16, 220);
            this.EpanetExeTextBox.Name = "EpanetExeTextBox";
            this.EpanetExeTextBox.Size = new System.Drawing.Size(269, 20);
            this.EpanetExeTextBox.TabIndex = 3;
            // 
            // tabPageToolbars
            // 
            this.tabPageToolbars.Controls.Add(this.checkBoxTopografia);
            this.tabPageToolbars.Controls.Add(this.checkBoxImpianti);
            this.tabPageToolbars.Controls.Add(this.checkBoxGeotecnica);
            this.tabPageToolbars.Controls.Add(this.checkBoxStrutture);
            this.tabPageToolbars.Controls.Add(this.checkBoxIdraulica);
            this.tabPageToolbars.Controls.Add(this.checkBoxStudio);
            this.tabPageToolbars.Location = new System.Drawing.Point(4, 22);
            this.tabPageToolbars.Name = "tabPageToolbars";
            this.tabPageToolbars.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageToolbars.Size = new System.Drawing.Size(369, 342);
            this.tabPageToolbars.TabIndex = 2;
            this.tabPageToolbars.Text = "Barre strumenti";
            this.tabPageToolbars.UseVisualStyleBackColor = true;
            // 
            // checkBoxStudio
            // 
            this.checkBoxStudio.AutoSize = true;
            this.checkBoxStudio.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxStudio.Location = new System.Drawing.Point(19, 18);
            this.checkBoxStudio.Name = "checkBoxStudio";
            this.checkBoxStudio.Size = new System.Drawing.Size(132, 17);
            this.checkBoxStudio.TabIndex = 16;
            this.checkBoxStudio.Text = "Visualizza barra Studio";
            this.checkBoxStudio.UseVisualStyleBackColor = true;
            // 
            // checkBoxIdraulica
            // 
            this.checkBoxIdraulica.AutoSize = true;
            this.checkBoxIdraulica.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxIdraulica.Location = new System.Drawing.Point(19, 41);
            this.checkBoxIdraulica.Name = "checkBoxIdraulica";
            this.checkBoxIdraulica.Size = new System.Drawing.Size(142, 17);
            this.checkBoxIdraulica.TabIndex = 17;
            this.checkBoxIdraulica.Text = "Visualizza barra Idraulica";
            this.checkBoxIdraulica.UseVisualStyleBackColor = true;
            // 
            // checkBoxStrutture
            // 
            this.checkBoxStrutture.AutoSize = true;
            this.checkBoxStrutture.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxStrutture.Location = new System.Drawing.Point(18, 64);
            this.checkBoxStrutture.Name = "checkBoxStrutture";
            this.checkBoxStrutture.Size = new System.Drawing.Size(142, 17);
            this.checkBoxStrutture.TabIndex = 18;
            this.checkBoxStrutture.Text = "Visualizza barra Struttura";
            this.checkBoxStrutture.UseVisualStyleBackColor = true;
            // 
            // checkBoxGeotecnica
            // 
            this.checkBoxGeotecnica.AutoSize = true;
            this.checkBoxGeotecnica.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxGeotecnica.Location = new System.Drawing.Point(19, 87);
            this.checkBoxGeotecnica.Name = "checkBoxGeotecnica";
            this.checkBoxGeotecnica.Size = new System.Drawing.Size(157, 17);
            this.checkBoxGeotecnica.TabIndex = 19;
            this.checkBoxGeotecnica.Text = "Visualizza barra Geotecnica";
            this.checkBoxGeotecnica.UseVisualStyleBackColor = true;
            // 
            // checkBoxImpianti
            // 
            this.checkBoxImpianti.AutoSize = true;
            this.checkBoxImpianti.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxImpianti.Location = new System.Drawing.Point(19, 110);
            this.checkBoxImpianti.Name = "checkBoxImpianti";
            this.checkBoxImpianti.Size = new System.Drawing.Size(138, 17);
            this.checkBoxImpianti.TabIndex = 20;
            this.checkBoxImpianti.Text = "Visualizza barra Impianti";
            this.checkBoxImpianti.UseVisualStyleBackColor = true;
            // 
            // checkBoxTopografia
            // 
            this.checkBoxTopografia.AutoSize = true;
            this.checkBoxTopografia.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxTopografia.Location = new System.Drawing.Point(19, 133);
            this.checkBoxTopografia.Name = "checkBoxTopografia";
            this.checkBoxTopografia.Size = new System.Drawing.Size(153, 17);
            this.checkBoxTopografia.TabIndex = 21;
            this.checkBoxTopografia.Text = "Visualizza barra Topografia";
            this.checkBoxTopografia.UseVisualStyleBackColor = true;
            // 
            // frmOptions2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(377, 411);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmOptions2";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Opzioni";
            this.Load += new System.EventHandler(this.frmOptions2_Load);
            this.panel1.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.tabPageGenerale.ResumeLayout(false);
            this.tabPageGenerale.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BakcupIntervalNumericUpDown)).EndInit();
            this.tabPageExternal.ResumeLayout(false);
            this.tabPageExternal.PerformLayout();
            this.tabPageToolbars.ResumeLayout(false);
            this.tabPageToolbars.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
