namespace melnoMex
{
    partial class frmTreeViewEditor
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
            this.csiTreeView = new System.Windows.Forms.TreeView();
            this.SuspendLayout();
            // 
            // csiTreeView
            // 
            this.csiTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.csiTreeView.Location = new System.Drawing.Point(0, 0);
            this.csiTreeView.Size = new System.Drawing.Size(300, 480);
            this.csiTreeView.HideSelection = false;
            this.csiTreeView.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.csiTreeView_NodeMouseDoubleClick);
            this.csiTreeView.Name = "csiTreeView";
            // 
            // frmTreeViewEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(300, 480);
            this.Controls.Add(this.csiTreeView);
            this.Activated += new System.EventHandler(this.frmTreeViewEditor_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmTreeViewEditor_FormClosing);
            this.Load += new System.EventHandler(this.frmTreeViewEditor_Load);
            this.Name = "frmTreeViewEditor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Modello";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.TreeView csiTreeView;
    }
}
