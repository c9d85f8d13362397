namespace melnoMex
{
    partial class frmPublish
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
            this.FolderLabel = new System.Windows.Forms.Label();
            this.FolderTextBox = new System.Windows.Forms.TextBox();
            this.BrowseButton = new System.Windows.Forms.Button();
            this.ButtonsPanel = new System.Windows.Forms.Panel();
            this.OKButton = new System.Windows.Forms.Button();
            this.CancelButton_ = new System.Windows.Forms.Button();
            this.ButtonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // FolderLabel
            // 
            this.FolderLabel.Location = new System.Drawing.Point(12, 15);
            this.FolderLabel.Size = new System.Drawing.Size(60, 13);
            this.FolderLabel.Text = "Cartella:";
            this.FolderLabel.AutoSize = true;
            this.FolderLabel.Name = "FolderLabel";
            // 
            // FolderTextBox
            // 
            this.FolderTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.FolderTextBox.Location = new System.Drawing.Point(80, 12);
            this.FolderTextBox.Size = new System.Drawing.Size(300, 20);
            this.FolderTextBox.Name = "FolderTextBox";
            // 
            // BrowseButton
            // 
            this.BrowseButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.BrowseButton.Location = new System.Drawing.Point(386, 10);
            this.BrowseButton.Size = new System.Drawing.Size(62, 23);
            this.BrowseButton.Text = "...";
            this.BrowseButton.UseVisualStyleBackColor = true;
            this.BrowseButton.Click += new System.EventHandler(this.BrowseButton_Click);
            this.BrowseButton.Name = "BrowseButton";
            // 
            // ButtonsPanel
            // 
            this.ButtonsPanel.Controls.Add(this.CancelButton_);
            this.ButtonsPanel.Controls.Add(this.OKButton);
            this.ButtonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ButtonsPanel.Size = new System.Drawing.Size(460, 40);
            this.ButtonsPanel.Name = "ButtonsPanel";
            // 
            // OKButton
            // 
            this.OKButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.OKButton.Location = new System.Drawing.Point(290, 8);
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            this.OKButton.Name = "OKButton";
            // 
            // CancelButton_
            // 
            this.CancelButton_.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.CancelButton_.Location = new System.Drawing.Point(370, 8);
            this.CancelButton_.Size = new System.Drawing.Size(75, 23);
            this.CancelButton_.Text = "Annulla";
            this.CancelButton_.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelButton_.UseVisualStyleBackColor = true;
            this.CancelButton_.Name = "CancelButton_";
            // 
            // frmPublish
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(460, 110);
            this.Controls.Add(this.ButtonsPanel);
            this.Controls.Add(this.BrowseButton);
            this.Controls.Add(this.FolderTextBox);
            this.Controls.Add(this.FolderLabel);
            this.AcceptButton = this.OKButton;
            this.CancelButton = this.CancelButton_;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPublish";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Pubblica il modello";
            this.ButtonsPanel.ResumeLayout(false);
            this.ButtonsPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label FolderLabel;
        private System.Windows.Forms.TextBox FolderTextBox;
        private System.Windows.Forms.Button BrowseButton;
        private System.Windows.Forms.Panel ButtonsPanel;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Button CancelButton_;
    }
}
