namespace melnoMex
{
    partial class frmIncludeObjectsEditor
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
            this.FromListBox = new System.Windows.Forms.ListBox();
            this.AddButton = new System.Windows.Forms.Button();
            this.RemoveButton = new System.Windows.Forms.Button();
            this.ToListBox = new System.Windows.Forms.ListBox();
            this.ButtonsPanel = new System.Windows.Forms.Panel();
            this.OKButton = new System.Windows.Forms.Button();
            this.CancelButton_ = new System.Windows.Forms.Button();
            this.ButtonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // FromListBox
            // 
            this.FromListBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.FromListBox.FormattingEnabled = true;
            this.FromListBox.Location = new System.Drawing.Point(12, 12);
            this.FromListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.FromListBox.Size = new System.Drawing.Size(210, 250);
            this.FromListBox.Name = "FromListBox";
            // 
            // AddButton
            // 
            this.AddButton.Location = new System.Drawing.Point(232, 100);
            this.AddButton.Size = new System.Drawing.Size(56, 23);
            this.AddButton.Text = ">>";
            this.AddButton.UseVisualStyleBackColor = true;
            this.AddButton.Click += new System.EventHandler(this.AddButton_Click);
            this.AddButton.Name = "AddButton";
            // 
            // RemoveButton
            // 
            this.RemoveButton.Location = new System.Drawing.Point(232, 132);
            this.RemoveButton.Size = new System.Drawing.Size(56, 23);
            this.RemoveButton.Text = "<<";
            this.RemoveButton.UseVisualStyleBackColor = true;
            this.RemoveButton.Click += new System.EventHandler(this.RemoveButton_Click);
            this.RemoveButton.Name = "RemoveButton";
            // 
            // ToListBox
            // 
            this.ToListBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.ToListBox.FormattingEnabled = true;
            this.ToListBox.Location = new System.Drawing.Point(298, 12);
            this.ToListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.ToListBox.Size = new System.Drawing.Size(210, 250);
            this.ToListBox.Name = "ToListBox";
            // 
            // ButtonsPanel
            // 
            this.ButtonsPanel.Controls.Add(this.CancelButton_);
            this.ButtonsPanel.Controls.Add(this.OKButton);
            this.ButtonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ButtonsPanel.Size = new System.Drawing.Size(520, 40);
            this.ButtonsPanel.Name = "ButtonsPanel";
            // 
            // OKButton
            // 
            this.OKButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.OKButton.Location = new System.Drawing.Point(350, 8);
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            this.OKButton.Name = "OKButton";
            // 
            // CancelButton_
            // 
            this.CancelButton_.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.CancelButton_.Location = new System.Drawing.Point(430, 8);
            this.CancelButton_.Size = new System.Drawing.Size(75, 23);
            this.CancelButton_.Text = "Annulla";
            this.CancelButton_.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelButton_.UseVisualStyleBackColor = true;
            this.CancelButton_.Name = "CancelButton_";
            // 
            // frmIncludeObjectsEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(520, 320);
            this.Controls.Add(this.ButtonsPanel);
            this.Controls.Add(this.ToListBox);
            this.Controls.Add(this.RemoveButton);
            this.Controls.Add(this.AddButton);
            this.Controls.Add(this.FromListBox);
            this.CancelButton = this.CancelButton_;
            this.Load += new System.EventHandler(this.frmIncludeObjectsEditor_Load);
            this.Name = "frmIncludeObjectsEditor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Includi";
            this.ButtonsPanel.ResumeLayout(false);
            this.ButtonsPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListBox FromListBox;
        private System.Windows.Forms.Button AddButton;
        private System.Windows.Forms.Button RemoveButton;
        private System.Windows.Forms.ListBox ToListBox;
        private System.Windows.Forms.Panel ButtonsPanel;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Button CancelButton_;
    }
}
