namespace melnoMex
{
    partial class frmLinkList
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
            this.LinkListBox = new System.Windows.Forms.ListBox();
            this.ButtonsPanel = new System.Windows.Forms.Panel();
            this.CloseButton_ = new System.Windows.Forms.Button();
            this.ButtonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // LinkListBox
            // 
            this.LinkListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LinkListBox.FormattingEnabled = true;
            this.LinkListBox.HorizontalScrollbar = true;
            this.LinkListBox.Location = new System.Drawing.Point(0, 0);
            this.LinkListBox.Size = new System.Drawing.Size(520, 280);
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
            // frmLinkList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(520, 320);
            this.Controls.Add(this.ButtonsPanel);
            this.Controls.Add(this.LinkListBox);
            this.Load += new System.EventHandler(this.frmLinkList_Load);
            this.Name = "frmLinkList";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Elenco";
            this.ButtonsPanel.ResumeLayout(false);
            this.ButtonsPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListBox LinkListBox;
        private System.Windows.Forms.Panel ButtonsPanel;
        private System.Windows.Forms.Button CloseButton_;
    }
}
