namespace melnoMex
{
    partial class frmSimulGraph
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
            this.TypeComboBox = new System.Windows.Forms.ComboBox();
            this.ObjectComboBox = new System.Windows.Forms.ComboBox();
            this.ChartComboBox = new System.Windows.Forms.ComboBox();
            this.ChartPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // TypeComboBox
            // 
            this.TypeComboBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.TypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TypeComboBox.FormattingEnabled = true;
            this.TypeComboBox.Location = new System.Drawing.Point(0, 0);
            this.TypeComboBox.Size = new System.Drawing.Size(640, 21);
            this.TypeComboBox.SelectedIndexChanged += new System.EventHandler(this.TypeComboBox_SelectedIndexChanged);
            this.TypeComboBox.Name = "TypeComboBox";
            // 
            // ObjectComboBox
            // 
            this.ObjectComboBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.ObjectComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ObjectComboBox.FormattingEnabled = true;
            this.ObjectComboBox.Location = new System.Drawing.Point(0, 21);
            this.ObjectComboBox.Size = new System.Drawing.Size(640, 21);
            this.ObjectComboBox.SelectedIndexChanged += new System.EventHandler(this.ObjectComboBox_SelectedIndexChanged);
            this.ObjectComboBox.Name = "ObjectComboBox";
            // 
            // ChartComboBox
            // 
            this.ChartComboBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.ChartComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ChartComboBox.FormattingEnabled = true;
            this.ChartComboBox.Location = new System.Drawing.Point(0, 42);
            this.ChartComboBox.Size = new System.Drawing.Size(640, 21);
            this.ChartComboBox.SelectedIndexChanged += new System.EventHandler(this.ChartComboBox_SelectedIndexChanged);
            this.ChartComboBox.Name = "ChartComboBox";
            // 
            // ChartPanel
            // 
            this.ChartPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ChartPanel.BackColor = System.Drawing.Color.White;
            this.ChartPanel.Location = new System.Drawing.Point(0, 63);
            this.ChartPanel.Size = new System.Drawing.Size(640, 397);
            this.ChartPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.ChartPanel_Paint);
            this.ChartPanel.Resize += new System.EventHandler(this.ChartPanel_Resize);
            this.ChartPanel.Name = "ChartPanel";
            // 
            // frmSimulGraph
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(640, 460);
            this.Controls.Add(this.ChartPanel);
            this.Controls.Add(this.ChartComboBox);
            this.Controls.Add(this.ObjectComboBox);
            this.Controls.Add(this.TypeComboBox);
            this.Load += new System.EventHandler(this.frmSimulGraph_Load);
            this.Name = "frmSimulGraph";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Grafico della simulazione";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox TypeComboBox;
        private System.Windows.Forms.ComboBox ObjectComboBox;
        private System.Windows.Forms.ComboBox ChartComboBox;
        private System.Windows.Forms.Panel ChartPanel;
    }
}
