namespace melnoMex
{
    partial class frmLatLonDialog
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
            this.LatLabel = new System.Windows.Forms.Label();
            this.LatTextBox = new System.Windows.Forms.TextBox();
            this.LonLabel = new System.Windows.Forms.Label();
            this.LonTextBox = new System.Windows.Forms.TextBox();
            this.ButtonsPanel = new System.Windows.Forms.Panel();
            this.OKButton = new System.Windows.Forms.Button();
            this.CancelButton_ = new System.Windows.Forms.Button();
            this.ButtonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // LatLabel
            // 
            this.LatLabel.Location = new System.Drawing.Point(12, 15);
            this.LatLabel.Size = new System.Drawing.Size(60, 13);
            this.LatLabel.Text = "Latitudine:";
            this.LatLabel.AutoSize = true;
            this.LatLabel.Name = "LatLabel";
            // 
            // LatTextBox
            // 
            this.LatTextBox.Location = new System.Drawing.Point(100, 12);
            this.LatTextBox.Size = new System.Drawing.Size(180, 20);
            this.LatTextBox.Name = "LatTextBox";
            // 
            // LonLabel
            // 
            this.LonLabel.Location = new System.Drawing.Point(12, 41);
            this.LonLabel.Size = new System.Drawing.Size(60, 13);
            this.LonLabel.Text = "Longitudine:";
            this.LonLabel.AutoSize = true;
            this.LonLabel.Name = "LonLabel";
            // 
            // LonTextBox
            // 
            this.LonTextBox.Location = new System.Drawing.Point(100, 38);
            this.LonTextBox.Size = new System.Drawing.Size(180, 20);
            this.LonTextBox.Name = "LonTextBox";
            // 
            // ButtonsPanel
            // 
            this.ButtonsPanel.Controls.Add(this.CancelButton_);
            this.ButtonsPanel.Controls.Add(this.OKButton);
            this.ButtonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ButtonsPanel.Size = new System.Drawing.Size(300, 40);
            this.ButtonsPanel.Name = "ButtonsPanel";
            // 
            // OKButton
            // 
            this.OKButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.OKButton.Location = new System.Drawing.Point(130, 8);
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            this.OKButton.Name = "OKButton";
            // 
            // CancelButton_
            // 
            this.CancelButton_.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.CancelButton_.Location = new System.Drawing.Point(210, 8);
            this.CancelButton_.Size = new System.Drawing.Size(75, 23);
            this.CancelButton_.Text = "Annulla";
            this.CancelButton_.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelButton_.UseVisualStyleBackColor = true;
            this.CancelButton_.Name = "CancelButton_";
            // 
            // frmLatLonDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(300, 110);
            this.Controls.Add(this.ButtonsPanel);
            this.Controls.Add(this.LonTextBox);
            this.Controls.Add(this.LonLabel);
            this.Controls.Add(this.LatTextBox);
            this.Controls.Add(this.LatLabel);
            this.AcceptButton = this.OKButton;
            this.CancelButton = this.CancelButton_;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLatLonDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Coordinate geografiche";
            this.ButtonsPanel.ResumeLayout(false);
            this.ButtonsPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label LatLabel;
        private System.Windows.Forms.TextBox LatTextBox;
        private System.Windows.Forms.Label LonLabel;
        private System.Windows.Forms.TextBox LonTextBox;
        private System.Windows.Forms.Panel ButtonsPanel;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Button CancelButton_;
    }
}
