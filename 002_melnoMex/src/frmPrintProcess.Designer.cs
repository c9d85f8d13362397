namespace melnoMex
{
    partial class frmPrintProcess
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
            this.TopPanel = new System.Windows.Forms.Panel();
            this.InfoProcessLabel = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.LinkListBox = new System.Windows.Forms.ListBox();
            this.ButtonsPanel = new System.Windows.Forms.Panel();
            this.CloseButton_ = new System.Windows.Forms.Button();
            this.TopPanel.SuspendLayout();
            this.ButtonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // TopPanel
            // 
            this.TopPanel.Controls.Add(this.progressBar1);
            this.TopPanel.Controls.Add(this.InfoProcessLabel);
            this.TopPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.TopPanel.Size = new System.Drawing.Size(520, 50);
            this.TopPanel.Name = "TopPanel";
            // 
            // InfoProcessLabel
            // 
            this.InfoProcessLabel.Location = new System.Drawing.Point(12, 6);
            this.InfoProcessLabel.Size = new System.Drawing.Size(496, 13);
            this.InfoProcessLabel.Text = "";
            this.InfoProcessLabel.Name = "InfoProcessLabel";
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.progressBar1.Location = new System.Drawing.Point(12, 24);
            this.progressBar1.Size = new System.Drawing.Size(496, 18);
            this.progressBar1.Name = "progressBar1";
            // 
            // LinkListBox
            // 
            this.LinkListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LinkListBox.FormattingEnabled = true;
            this.LinkListBox.HorizontalScrollbar = true;
            this.LinkListBox.Location = new System.Drawing.Point(0, 50);
            this.LinkListBox.Size = new System.Drawing.Size(520, 210);
            this.LinkListBox.DoubleClick += new System.EventHandler(this.LinkListBox_DoubleClick);
            this.LinkListBox.Name = "LinkListBox";
            // 
            // ButtonsPanel
            // 
            this.ButtonsPanel.Controls.Add(this.CloseButton_);
            this.ButtonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ButtonsPanel.Size = new System.Drawing.Size(520, 40);
            this.ButtonsPanel.Name = "ButtonsPanel";
            // 
            // CloseButton_
            // 
            this.CloseButton_.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.CloseButton_.Location = new System.Drawing.Point(430, 8);
            this.CloseButton_.Size = new System.Drawing.Size(75, 23);
            this.CloseButton_.Text = "Chiudi";
            this.CloseButton_.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CloseButton_.UseVisualStyleBackColor = true;
            this.CloseButton_.Click += new System.EventHandler(this.CloseButton__Click);
            this.CloseButton_.Name = "CloseButton_";
            // 
            // frmPrintProcess
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(520, 300);
            this.Controls.Add(this.ButtonsPanel);
            this.Controls.Add(this.LinkListBox);
            this.Controls.Add(this.TopPanel);
            this.Shown += new System.EventHandler(this.frmPrintProcess_Shown);
            this.Name = "frmPrintProcess";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Stampa";
            this.ButtonsPanel.ResumeLayout(false);
            this.ButtonsPanel.PerformLayout();
            this.TopPanel.ResumeLayout(false);
            this.TopPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel TopPanel;
        private System.Windows.Forms.Label InfoProcessLabel;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.ListBox LinkListBox;
        private System.Windows.Forms.Panel ButtonsPanel;
        private System.Windows.Forms.Button CloseButton_;
    }
}
