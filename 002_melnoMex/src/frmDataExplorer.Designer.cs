namespace melnoMex
{
    partial class frmDataExplorer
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
            this.MainSplitContainer = new System.Windows.Forms.SplitContainer();
            this.TypesListBox = new System.Windows.Forms.ListBox();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.MainSplitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainSplitContainer
            // 
            this.MainSplitContainer.Panel1.Controls.Add(this.TypesListBox);
            this.MainSplitContainer.Panel2.Controls.Add(this.dataGridView);
            this.MainSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.MainSplitContainer.Size = new System.Drawing.Size(720, 420);
            this.MainSplitContainer.SplitterDistance = 220;
            this.MainSplitContainer.Name = "MainSplitContainer";
            // 
            // TypesListBox
            // 
            this.TypesListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TypesListBox.FormattingEnabled = true;
            this.TypesListBox.Location = new System.Drawing.Point(0, 0);
            this.TypesListBox.Size = new System.Drawing.Size(220, 420);
            this.TypesListBox.SelectedIndexChanged += new System.EventHandler(this.TypesListBox_SelectedIndexChanged);
            this.TypesListBox.Name = "TypesListBox";
            // 
            // dataGridView
            // 
            this.dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.ReadOnly = true;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Location = new System.Drawing.Point(0, 0);
            this.dataGridView.Size = new System.Drawing.Size(496, 420);
            this.dataGridView.Name = "dataGridView";
            // 
            // frmDataExplorer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(720, 420);
            this.Controls.Add(this.MainSplitContainer);
            this.Load += new System.EventHandler(this.frmDataExplorer_Load);
            this.Name = "frmDataExplorer";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Esplora dati";
            this.MainSplitContainer.ResumeLayout(false);
            this.MainSplitContainer.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.SplitContainer MainSplitContainer;
        private System.Windows.Forms.ListBox TypesListBox;
        private System.Windows.Forms.DataGridView dataGridView;
    }
}
