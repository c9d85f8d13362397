namespace melnoMex
{
    partial class frmSendMail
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
            this.ToLabel = new System.Windows.Forms.Label();
            this.ToTextBox = new System.Windows.Forms.TextBox();
            this.SubjectLabel = new System.Windows.Forms.Label();
            this.SubjectTextBox = new System.Windows.Forms.TextBox();
            this.BodyTextBox = new System.Windows.Forms.TextBox();
            this.ButtonsPanel = new System.Windows.Forms.Panel();
            this.SendButton = new System.Windows.Forms.Button();
            this.CancelButton_ = new System.Windows.Forms.Button();
            this.ButtonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // ToLabel
            // 
            this.ToLabel.Location = new System.Drawing.Point(12, 15);
            this.ToLabel.Size = new System.Drawing.Size(20, 13);
            this.ToLabel.Text = "A:";
            this.ToLabel.AutoSize = true;
            this.ToLabel.Name = "ToLabel";
            // 
            // ToTextBox
            // 
            this.ToTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.ToTextBox.Location = new System.Drawing.Point(80, 12);
            this.ToTextBox.Size = new System.Drawing.Size(368, 20);
            this.ToTextBox.Name = "ToTextBox";
            // 
            // SubjectLabel
            // 
            this.SubjectLabel.Location = new System.Drawing.Point(12, 41);
            this.SubjectLabel.Size = new System.Drawing.Size(50, 13);
            this.SubjectLabel.Text = "Oggetto:";
            this.SubjectLabel.AutoSize = true;
            this.SubjectLabel.Name = "SubjectLabel";
            // 
            // SubjectTextBox
            // 
            this.SubjectTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.SubjectTextBox.Location = new System.Drawing.Point(80, 38);
            this.SubjectTextBox.Size = new System.Drawing.Size(368, 20);
            this.SubjectTextBox.Name = "SubjectTextBox";
            // 
            // BodyTextBox
            // 
            this.BodyTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.BodyTextBox.Location = new System.Drawing.Point(12, 66);
            this.BodyTextBox.Multiline = true;
            this.BodyTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.BodyTextBox.Size = new System.Drawing.Size(436, 186);
            this.BodyTextBox.Name = "BodyTextBox";
            // 
            // ButtonsPanel
            // 
            this.ButtonsPanel.Controls.Add(this.CancelButton_);
            this.ButtonsPanel.Controls.Add(this.SendButton);
            this.ButtonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ButtonsPanel.Size = new System.Drawing.Size(460, 40);
            this.ButtonsPanel.Name = "ButtonsPanel";
            // 
            // SendButton
            // 
            this.SendButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.SendButton.Location = new System.Drawing.Point(290, 8);
            this.SendButton.Size = new System.Drawing.Size(75, 23);
            this.SendButton.Text = "OK";
            this.SendButton.UseVisualStyleBackColor = true;
            this.SendButton.Click += new System.EventHandler(this.SendButton_Click);
            this.SendButton.Name = "SendButton";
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
            // frmSendMail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(460, 300);
            this.Controls.Add(this.ButtonsPanel);
            this.Controls.Add(this.BodyTextBox);
            this.Controls.Add(this.SubjectTextBox);
            this.Controls.Add(this.SubjectLabel);
            this.Controls.Add(this.ToTextBox);
            this.Controls.Add(this.ToLabel);
            this.CancelButton = this.CancelButton_;
            this.Load += new System.EventHandler(this.frmSendMail_Load);
            this.Name = "frmSendMail";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Invia per e-mail";
            this.ButtonsPanel.ResumeLayout(false);
            this.ButtonsPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label ToLabel;
        private System.Windows.Forms.TextBox ToTextBox;
        private System.Windows.Forms.Label SubjectLabel;
        private System.Windows.Forms.TextBox SubjectTextBox;
        private System.Windows.Forms.TextBox BodyTextBox;
        private System.Windows.Forms.Panel ButtonsPanel;
        private System.Windows.Forms.Button SendButton;
        private System.Windows.Forms.Button CancelButton_;
    }
}
