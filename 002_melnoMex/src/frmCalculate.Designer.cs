namespace melnoMex
{
    partial class frmCalculate
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.TopPanel = new System.Windows.Forms.Panel();
            this.InfoProcessLabel = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.CenterPanel = new System.Windows.Forms.Panel();
            this.LinkListBox = new System.Windows.Forms.ListBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.apriComeFileDiTestoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TopPanel.SuspendLayout();
            this.CenterPanel.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // TopPanel
            // 
            this.TopPanel.Controls.Add(this.InfoProcessLabel);
            this.TopPanel.Controls.Add(this.progressBar1);
            this.TopPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.TopPanel.Location = new System.Drawing.Point(0, 0);
            this.TopPanel.Name = "TopPanel";
            this.TopPanel.Size = new System.Drawing.Size(481, 27);
            this.TopPanel.TabIndex = 8;
            // 
            // InfoProcessLabel
            // 
            this.InfoProcessLabel.AutoSize = true;
            this.InfoProcessLabel.BackColor = System.Drawing.SystemColors.Control;
            this.InfoProcessLabel.ForeColor = System.Drawing.SystemColors.Highlight;
            this.InfoProcessLabel.Location = new System.Drawing.Point(200, 9);
            this.InfoProcessLabel.Name = "InfoProcessLabel";
            this.InfoProcessLabel.Size = new System.Drawing.Size(25, 13);
            this.InfoProcessLabel.TabIndex = 9;
            this.InfoProcessLabel.Text = "Info";
            this.InfoProcessLabel.UseWaitCursor = true;
            // 
            // progressBar1
            // 
            this.progressBar1.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            this.progressBar1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.progressBar1.Location = new System.Drawing.Point(0, 0);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(481, 27);
            this.progressBar1.Step = 1;
            this.progressBar1.TabIndex = 8;
            this.progressBar1.UseWaitCursor = true;
            // 
            // CenterPanel
            // 
            this.CenterPanel.Controls.Add(this.LinkListBox);
            this.CenterPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CenterPanel.Location = new System.Drawing.Point(0, 27);
            this.CenterPanel.Name = "CenterPanel";
            this.CenterPanel.Size = new System.Drawing.Size(481, 299);
            this.CenterPanel.TabIndex = 9;
            // 
            // LinkListBox
            // 
            this.LinkListBox.BackColor = System.Drawing.SystemColors.Info;
            this.LinkListBox.ContextMenuStrip = this.contextMenuStrip1;
            this.LinkListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LinkListBox.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LinkListBox.FormattingEnabled = true;
            this.LinkListBox.ItemHeight = 15;
            this.LinkListBox.Location = new System.Drawing.Point(0, 0);
            this.LinkListBox.Name = "LinkListBox";
            this.LinkListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.LinkListBox.Size = new System.Drawing.Size(481, 299);
            this.LinkListBox.TabIndex = 4;
            this.LinkListBox.SelectedIndexChanged += new System.EventHandler(this.LinkListBox_SelectedIndexChanged);
            this.LinkListBox.DoubleClick += new System.EventHandler(this.LinkListBox_DoubleClick_1);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.apriComeFileDiTestoToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(191, 48);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // apriComeFileDiTestoToolStripMenuItem
            // 
            this.apriComeFileDiTestoToolStripMenuItem.Name = "apriComeFileDiTestoToolStripMenuItem";
            this.apriComeFileDiTestoToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.apriComeFileDiTestoToolStripMenuItem.Text = "Apri come file di testo";
            this.apriComeFileDiTestoToolStripMenuItem.Click += new System.EventHandler(this.apriComeFileDiTestoToolStripMenuItem_Click);
            // 
            // frmCalculate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(481, 326);
            this.Controls.Add(this.CenterPanel);
            this.Controls.Add(this.TopPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCalculate";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Procedura di calcolo";
            this.Shown += new System.EventHandler(this.frmCalculate_Shown);
            this.TopPanel.ResumeLayout(false);
            this.TopPanel.PerformLayout();
            this.CenterPanel.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel TopPanel;
        private System.Windows.Forms.Label InfoProcessLabel;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Panel CenterPanel;
        private System.Windows.Forms.ListBox LinkListBox;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem apriComeFileDiTestoToolStripMenuItem;
    }
}
