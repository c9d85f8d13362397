namespace melnoMex
{
    partial class frmVectorDrawColorDialog
    {
        private System.ComponentModel.IContainer components = null;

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
            this.ColorComboBox = new System.Windows.Forms.ComboBox();
            this.OKButton = new System.Windows.Forms.Button();
            this.ForegroundRadioButton = new System.Windows.Forms.RadioButton();
            this.ByLayerRadioButton = new System.Windows.Forms.RadioButton();
            this.ByBlockRadioButton = new System.Windows.Forms.RadioButton();
            this.PaletteRadioButton = new System.Windows.Forms.RadioButton();
            this.RGBRadioButton = new System.Windows.Forms.RadioButton();
            this.RUpDown = new System.Windows.Forms.NumericUpDown();
            this.GUpDown = new System.Windows.Forms.NumericUpDown();
            this.BUpDown = new System.Windows.Forms.NumericUpDown();
            this.numTrasparenza = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.RUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTrasparenza)).BeginInit();
            this.SuspendLayout();
            // 
            // ColorComboBox
            // 
            this.ColorComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ColorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ColorComboBox.FormattingEnabled = true;
            this.ColorComboBox.Location = new System.Drawing.Point(12, 104);
            this.ColorComboBox.Name = "ColorComboBox";
            this.ColorComboBox.Size = new System.Drawing.Size(121, 21);
            this.ColorComboBox.TabIndex = 0;
            this.ColorComboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ColorComboBox_DrawItem);
            // 
            // OKButton
            // 
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.Location = new System.Drawing.Point(139, 103);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(44, 21);
            this.OKButton.TabIndex = 2;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // ForegroundRadioButton
            // 
            this.ForegroundRadioButton.AutoSize = true;
            this.ForegroundRadioButton.Location = new System.Drawing.Point(12, 12);
            this.ForegroundRadioButton.Name = "ForegroundRadioButton";
            this.ForegroundRadioButton.Size = new System.Drawing.Size(79, 17);
            this.ForegroundRadioButton.TabIndex = 3;
            this.ForegroundRadioButton.Text = "Foreground";
            this.ForegroundRadioButton.UseVisualStyleBackColor = true;
            this.ForegroundRadioButton.CheckedChanged += new System.EventHandler(this.PaletteRadioButton_CheckedChanged);
            // 
            // ByLayerRadioButton
            // 
            this.ByLayerRadioButton.AutoSize = true;
            this.ByLayerRadioButton.Location = new System.Drawing.Point(12, 35);
            this.ByLayerRadioButton.Name = "ByLayerRadioButton";
            this.ByLayerRadioButton.Size = new System.Drawing.Size(66, 17);
            this.ByLayerRadioButton.TabIndex = 4;
            this.ByLayerRadioButton.Text = "By Layer";
            this.ByLayerRadioButton.UseVisualStyleBackColor = true;
            this.ByLayerRadioButton.CheckedChanged += new System.EventHandler(this.PaletteRadioButton_CheckedChanged);
            // 
            // ByBlockRadioButton
            // 
            this.ByBlockRadioButton.AutoSize = true;
            this.ByBlockRadioButton.Location = new System.Drawing.Point(12, 58);
            this.ByBlockRadioButton.Name = "ByBlockRadioButton";
            this.ByBlockRadioButton.Size = new System.Drawing.Size(67, 17);
            this.ByBlockRadioButton.TabIndex = 5;
            this.ByBlockRadioButton.Text = "By Block";
            this.ByBlockRadioButton.UseVisualStyleBackColor = true;
            this.ByBlockRadioButton.CheckedChanged += new System.EventHandler(this.PaletteRadioButton_CheckedChanged);
            // 
            // PaletteRadioButton
            // 
            this.PaletteRadioButton.AutoSize = true;
            this.PaletteRadioButton.Checked = true;
            this.PaletteRadioButton.Location = new System.Drawing.Point(12, 81);
            this.PaletteRadioButton.Name = "PaletteRadioButton";
            this.PaletteRadioButton.Size = new System.Drawing.Size(58, 17);
            this.PaletteRadioButton.TabIndex = 6;
            this.PaletteRadioButton.TabStop = true;
            this.PaletteRadioButton.Text = "Palette";
            this.PaletteRadioButton.UseVisualStyleBackColor = true;
            this.PaletteRadioButton.CheckedChanged += new System.EventHandler(this.PaletteRadioButton_CheckedChanged);
            // 
            // RGBRadioButton
            // 
            this.RGBRadioButton.AutoSize = true;
            this.RGBRadioButton.Location = new System.Drawing.Point(12, 131);
            this.RGBRadioButton.Name = "RGBRadioButton";
            this.RGBRadioButton.Size = new System.Drawing.Size(48, 17);
            this.RGBRadioButton.TabIndex = 7;
            this.RGBRadioButton.Text = "RGB";
            this.RGBRadioButton.UseVisualStyleBackColor = true;
            this.RGBRadioButton.CheckedChanged += new System.EventHandler(this.RGBRadioButton_CheckedChanged);
            // 
            // RUpDown
            // 
            this.RUpDown.Location = new System.Drawing.Point(13, 154);
            this.RUpDown.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.RUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.RUpDown.Name = "RUpDown";
            this.RUpDown.Size = new System.Drawing.Size(56, 20);
            this.RUpDown.TabIndex = 8;
            this.RUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // GUpDown
            // 
            this.GUpDown.Location = new System.Drawing.Point(75, 154);
            this.GUpDown.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.GUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.GUpDown.Name = "GUpDown";
            this.GUpDown.Size = new System.Drawing.Size(48, 20);
            this.GUpDown.TabIndex = 9;
            this.GUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // BUpDown
            // 
            this.BUpDown.Location = new System.Drawing.Point(129, 154);
            this.BUpDown.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.BUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.BUpDown.Name = "BUpDown";
            this.BUpDown.Size = new System.Drawing.Size(57, 20);
            this.BUpDown.TabIndex = 10;
            this.BUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numTrasparenza
            // 
            this.numTrasparenza.Location = new System.Drawing.Point(120, 31);
            this.numTrasparenza.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numTrasparenza.Name = "numTrasparenza";
            this.numTrasparenza.Size = new System.Drawing.Size(66, 20);
            this.numTrasparenza.TabIndex = 11;
            this.numTrasparenza.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(117, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(69, 13);
            this.label1.TabIndex = 12;
            this.label1.Text = "Trasparenza:";
            // 
            // frmVectorDrawColorDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(193, 186);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.numTrasparenza);
            this.Controls.Add(this.BUpDown);
            this.Controls.Add(this.GUpDown);
            this.Controls.Add(this.RUpDown);
            this.Controls.Add(this.RGBRadioButton);
            this.Controls.Add(this.PaletteRadioButton);
            this.Controls.Add(this.ByBlockRadioButton);
            this.Controls.Add(this.ByLayerRadioButton);
            this.Controls.Add(this.ForegroundRadioButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.ColorComboBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmVectorDrawColorDialog";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Selezione colore";
            this.Load += new System.EventHandler(this.frmVectorDrawColorDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.RUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTrasparenza)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ComboBox ColorComboBox;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.RadioButton ForegroundRadioButton;
        private System.Windows.Forms.RadioButton ByLayerRadioButton;
        private System.Windows.Forms.RadioButton ByBlockRadioButton;
        private System.Windows.Forms.RadioButton PaletteRadioButton;
        private System.Windows.Forms.RadioButton RGBRadioButton;
        private System.Windows.Forms.NumericUpDown RUpDown;
        private System.Windows.Forms.NumericUpDown GUpDown;
        private System.Windows.Forms.NumericUpDown BUpDown;
        private System.Windows.Forms.NumericUpDown numTrasparenza;
        private System.Windows.Forms.Label label1;
    }
}
