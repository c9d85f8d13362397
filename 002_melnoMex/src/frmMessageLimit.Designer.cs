namespace melnoMex
{
    partial class frmMessageLimit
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
            this.MsgLabel = new System.Windows.Forms.Label();
            this.ProductLinkLabel = new System.Windows.Forms.LinkLabel();
            this.ButtonsPanel = new System.Windows.Forms.Panel();
            this.OKButton = new System.Windows.Forms.Button();
            this.ButtonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // MsgLabel
            // 
            this.MsgLabel.Location = new System.Drawing.Point(12, 12);
            this.MsgLabel.Size = new System.Drawing.Size(396, 60);
            this.MsgLabel.Text = "";
            this.MsgLabel.Name = "MsgLabel";
            // 
            // ProductLinkLabel
            // 
            this.ProductLinkLabel.Location = new System.Drawing.Point(12, 80);
            this.ProductLinkLabel.Size = new System.Drawing.Size(396, 20);
            this.ProductLinkLabel.TabStop = true;
            this.ProductLinkLabel.Text = "";
            this.ProductLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ProductLinkLabel_LinkClicked);
            this.ProductLinkLabel.Name = "ProductLinkLabel";
            // 
            // ButtonsPanel
            // 
            this.ButtonsPanel.Controls.Add(this.OKButton);
            this.ButtonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ButtonsPanel.Size = new System.Drawing.Size(420, 40);
            this.ButtonsPanel.Name = "ButtonsPanel";
            // 
            // OKButton
            // 
            this.OKButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.OKButton.Location = new System.Drawing.Point(330, 8);
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.Text = "OK";
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Name = "OKButton";
            // 
            // frmMessageLimit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(420, 150);
            this.Controls.Add(this.ButtonsPanel);
            this.Controls.Add(this.ProductLinkLabel);
            this.Controls.Add(this.MsgLabel);
            this.AcceptButton = this.OKButton;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Load += new System.EventHandler(this.frmMessageLimit_Load);
            this.Name = "frmMessageLimit";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Avviso";
            this.ButtonsPanel.ResumeLayout(false);
            this.ButtonsPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label MsgLabel;
        private System.Windows.Forms.LinkLabel ProductLinkLabel;
        private System.Windows.Forms.Panel ButtonsPanel;
        private System.Windows.Forms.Button OKButton;
    }
}
