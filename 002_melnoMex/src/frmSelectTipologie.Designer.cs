namespace melnoMex {
    partial class frmSelectTipologie {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.ElementiComboBox = new System.Windows.Forms.ComboBox();
            this.CategorieComboBox = new System.Windows.Forms.ComboBox();
            this.TipologieComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.CategoriaLabel = new System.Windows.Forms.Label();
            this.TipologiaLabel = new System.Windows.Forms.Label();
            this.RefreshButton = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.StileComboBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // ElementiComboBox
            // 
            this.ElementiComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ElementiComboBox.FormattingEnabled = true;
            this.ElementiComboBox.Location = new System.Drawing.Point(65, 5);
            this.ElementiComboBox.Name = "ElementiComboBox";
            this.ElementiComboBox.Size = new System.Drawing.Size(161, 21);
            this.ElementiComboBox.TabIndex = 0;
            this.ElementiComboBox.SelectedIndexChanged += new System.EventHandler(this.cmbObjects_SelectedIndexChanged);
            // 
            // CategorieComboBox
            // 
            this.CategorieComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CategorieComboBox.FormattingEnabled = true;
            this.CategorieComboBox.Location = new System.Drawing.Point(65, 66);
            this.CategorieComboBox.Name = "CategorieComboBox";
            this.CategorieComboBox.Size = new System.Drawing.Size(161, 21);
            this.CategorieComboBox.TabIndex = 1;
            this.CategorieComboBox.SelectedIndexChanged += new System.EventHandler(this.CategorieComboBox_SelectedIndexChanged);
            // 
            // TipologieComboBox
            // 
            this.TipologieComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TipologieComboBox.FormattingEnabled = true;
            this.TipologieComboBox.Location = new System.Drawing.Point(65, 92);
            this.TipologieComboBox.Name = "TipologieComboBox";
            this.TipologieComboBox.Size = new System.Drawing.Size(161, 21);
            this.TipologieComboBox.TabIndex = 2;
            this.TipologieComboBox.SelectedIndexChanged += new System.EventHandler(this.cmbTipologie_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(54, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Elemento:";
            // 
            // CategoriaLabel
            // 
            this.CategoriaLabel.AutoSize = true;
            this.CategoriaLabel.Location = new System.Drawing.Point(6, 69);
            this.CategoriaLabel.Name = "CategoriaLabel";
            this.CategoriaLabel.Size = new System.Drawing.Size(55, 13);
            this.CategoriaLabel.TabIndex = 4;
            this.CategoriaLabel.Text = "Categoria:";
            // 
            // TipologiaLabel
            // 
            this.TipologiaLabel.AutoSize = true;
            this.TipologiaLabel.Location = new System.Drawing.Point(6, 93);
            this.TipologiaLabel.Name = "TipologiaLabel";
            this.TipologiaLabel.Size = new System.Drawing.Size(53, 13);
            this.TipologiaLabel.TabIndex = 5;
            this.TipologiaLabel.Text = "Tipologia:";
            // 
            // RefreshButton
            // 
            this.RefreshButton.Image = global::melnoMex.Properties.Resources._1087;
            this.RefreshButton.Location = new System.Drawing.Point(200, 117);
            this.RefreshButton.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.RefreshButton.Name = "RefreshButton";
            this.RefreshButton.Size = new System.Drawing.Size(24, 28);
            this.RefreshButton.TabIndex = 6;
            this.RefreshButton.UseVisualStyleBackColor = true;
            this.RefreshButton.Click += new System.EventHandler(this.RefreshButton_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(10, 31);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(30, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Stile:";
            // 
            // StileComboBox
            // 
            this.StileComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.StileComboBox.FormattingEnabled = true;
            this.StileComboBox.Location = new System.Drawing.Point(65, 31);
            this.StileComboBox.Name = "StileComboBox";
            this.StileComboBox.Size = new System.Drawing.Size(161, 21);
            this.StileComboBox.TabIndex = 8;
            this.StileComboBox.SelectedIndexChanged += new System.EventHandler(this.StileComboBox_SelectedIndexChanged);
            // 
            // frmSelectTipologie
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(233, 156);
            this.Controls.Add(this.StileComboBox);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.RefreshButton);
            this.Controls.Add(this.TipologiaLabel);
            this.Controls.Add(this.CategoriaLabel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.TipologieComboBox);
            this.Controls.Add(this.CategorieComboBox);
            this.Controls.Add(this.ElementiComboBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "frmSelectTipologie";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Stili & Tipologie nuovi elementi";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSelectTipologie_FormClosing);
            this.Load += new System.EventHandler(this.frmSelectTipologie_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ComboBox ElementiComboBox;
        private System.Windows.Forms.ComboBox CategorieComboBox;
        private System.Windows.Forms.ComboBox TipologieComboBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label CategoriaLabel;
        private System.Windows.Forms.Label TipologiaLabel;
        private System.Windows.Forms.Button RefreshButton;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox StileComboBox;
    }
}
