namespace melnoMex.SecondaryForms
{
    partial class frmMakeSections
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.FromLabel = new System.Windows.Forms.Label();
            this.FromTextBox = new System.Windows.Forms.TextBox();
            this.ToLabel = new System.Windows.Forms.Label();
            this.ToTextBox = new System.Windows.Forms.TextBox();
            this.StepLabel = new System.Windows.Forms.Label();
            this.StepTextBox = new System.Windows.Forms.TextBox();
            this.WidthLabel = new System.Windows.Forms.Label();
            this.WidthTextBox = new System.Windows.Forms.TextBox();
            this.PointsLabel = new System.Windows.Forms.Label();
            this.PointsTextBox = new System.Windows.Forms.TextBox();
            this.ButtonsPanel = new System.Windows.Forms.Panel();
            this.OKButton = new System.Windows.Forms.Button();
            this.CancelButton_ = new System.Windows.Forms.Button();
            this.ButtonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // FromLabel
            // 
            this.FromLabel.Location = new System.Drawing.Point(12, 15);
            this.FromLabel.Size = new System.Drawing.Size(90, 13);
            this.FromLabel.Text = "Da progressiva:";
            this.FromLabel.AutoSize = true;
            this.FromLabel.Name = "FromLabel";
            // 
            // FromTextBox
            // 
            this.FromTextBox.Location = new System.Drawing.Point(140, 12);
            this.FromTextBox.Size = new System.Drawing.Size(200, 20);
            this.FromTextBox.Name = "FromTextBox";
            // 
            // ToLabel
            // 
            this.ToLabel.Location = new System.Drawing.Point(12, 41);
            this.ToLabel.Size = new System.Drawing.Size(90, 13);
            this.ToLabel.Text = "A progressiva:";
            this.ToLabel.AutoSize = true;
            this.ToLabel.Name = "ToLabel";
            // 
            // ToTextBox
            // 
            this.ToTextBox.Location = new System.Drawing.Point(140, 38);
            this.ToTextBox.Size = new System.Drawing.Size(200, 20);
            this.ToTextBox.Name = "ToTextBox";
            // 
            // StepLabel
            // 
            this.StepLabel.Location = new System.Drawing.Point(12, 67);
            this.StepLabel.Size = new System.Drawing.Size(90, 13);
            this.StepLabel.Text = "Passo:";
            this.StepLabel.AutoSize = true;
            this.StepLabel.Name = "StepLabel";
            // 
            // StepTextBox
            // 
            this.StepTextBox.Location = new System.Drawing.Point(140, 64);
            this.StepTextBox.Size = new System.Drawing.Size(200, 20);
            this.StepTextBox.Name = "StepTextBox";
            // 
            // WidthLabel
            // 
            this.WidthLabel.Location = new System.Drawing.Point(12, 93);
            this.WidthLabel.Size = new System.Drawing.Size(90, 13);
            this.WidthLabel.Text = "Larghezza:";
            this.WidthLabel.AutoSize = true;
            this.WidthLabel.Name = "WidthLabel";
            // 
            // WidthTextBox
            // 
            this.WidthTextBox.Location = new System.Drawing.Point(140, 90);
            this.WidthTextBox.Size = new System.Drawing.Size(200, 20);
            this.WidthTextBox.Name = "WidthTextBox";
            // 
            // PointsLabel
            // 
            this.PointsLabel.Location = new System.Drawing.Point(12, 119);
            this.PointsLabel.Size = new System.Drawing.Size(90, 13);
            this.PointsLabel.Text = "Punti per sezione:";
            this.PointsLabel.AutoSize = true;
            this.PointsLabel.Name = "PointsLabel";
            // 
            // PointsTextBox
            // 
            this.PointsTextBox.Location = new System.Drawing.Point(140, 116);
            this.PointsTextBox.Size = new System.Drawing.Size(200, 20);
            this.PointsTextBox.Name = "PointsTextBox";
            // 
            // ButtonsPanel
            // 
            this.ButtonsPanel.Controls.Add(this.CancelButton_);
            this.ButtonsPanel.Controls.Add(this.OKButton);
            this.ButtonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ButtonsPanel.Size = new System.Drawing.Size(360, 40);
            this.ButtonsPanel.Name = "ButtonsPanel";
            // 
            // OKButton
            // 
            this.OKButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.OKButton.Location = new System.Drawing.Point(190, 8);
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            this.OKButton.Name = "OKButton";
            // 
            // CancelButton_
            // 
            this.CancelButton_.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.CancelButton_.Location = new System.Drawing.Point(270, 8);
            this.CancelButton_.Size = new System.Drawing.Size(75, 23);
            this.CancelButton_.Text = "Annulla";
            this.CancelButton_.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelButton_.UseVisualStyleBackColor = true;
            this.CancelButton_.Name = "CancelButton_";
            // 
            // frmMakeSections
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(360, 190);
            this.Controls.Add(this.ButtonsPanel);
            this.Controls.Add(this.PointsTextBox);
            this.Controls.Add(this.PointsLabel);
            this.Controls.Add(this.WidthTextBox);
            this.Controls.Add(this.WidthLabel);
            this.Controls.Add(this.StepTextBox);
            this.Controls.Add(this.StepLabel);
            this.Controls.Add(this.ToTextBox);
            this.Controls.Add(this.ToLabel);
            this.Controls.Add(this.FromTextBox);
            this.Controls.Add(this.FromLabel);
            this.AcceptButton = this.OKButton;
            this.CancelButton = this.CancelButton_;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Load += new System.EventHandler(this.frmMakeSections_Load);
            this.Name = "frmMakeSections";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Genera sezioni";
            this.ButtonsPanel.ResumeLayout(false);
            this.ButtonsPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label FromLabel;
        private System.Windows.Forms.TextBox FromTextBox;
        private System.Windows.Forms.Label ToLabel;
        private System.Windows.Forms.TextBox ToTextBox;
        private System.Windows.Forms.Label StepLabel;
        private System.Windows.Forms.TextBox StepTextBox;
        private System.Windows.Forms.Label WidthLabel;
        private System.Windows.Forms.TextBox WidthTextBox;
        private System.Windows.Forms.Label PointsLabel;
        private System.Windows.Forms.TextBox PointsTextBox;
        private System.Windows.Forms.Panel ButtonsPanel;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Button CancelButton_;
    }
}
