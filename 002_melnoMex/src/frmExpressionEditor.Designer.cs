namespace melnoMex
{
    partial class frmExpressionEditor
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
            this.ExpressionTextBox = new System.Windows.Forms.TextBox();
            this.ResultLabel = new System.Windows.Forms.Label();
            this.ButtonsPanel = new System.Windows.Forms.Panel();
            this.OKButton = new System.Windows.Forms.Button();
            this.CancelButton_ = new System.Windows.Forms.Button();
            this.ButtonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // ExpressionTextBox
            // 
            this.ExpressionTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.ExpressionTextBox.Location = new System.Drawing.Point(12, 12);
            this.ExpressionTextBox.Size = new System.Drawing.Size(436, 20);
            this.ExpressionTextBox.TextChanged += new System.EventHandler(this.ExpressionTextBox_TextChanged);
            this.ExpressionTextBox.Name = "ExpressionTextBox";
            // 
            // ResultLabel
            // 
            this.ResultLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.ResultLabel.Location = new System.Drawing.Point(12, 44);
            this.ResultLabel.Size = new System.Drawing.Size(436, 60);
            this.ResultLabel.Text = "";
            this.ResultLabel.Name = "ResultLabel";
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
            // frmExpressionEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(460, 160);
            this.Controls.Add(this.ButtonsPanel);
            this.Controls.Add(this.ResultLabel);
            this.Controls.Add(this.ExpressionTextBox);
            this.AcceptButton = this.OKButton;
            this.CancelButton = this.CancelButton_;
            this.Name = "frmExpressionEditor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Espressione";
            this.ButtonsPanel.ResumeLayout(false);
            this.ButtonsPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox ExpressionTextBox;
        private System.Windows.Forms.Label ResultLabel;
        private System.Windows.Forms.Panel ButtonsPanel;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Button CancelButton_;
    }
}
