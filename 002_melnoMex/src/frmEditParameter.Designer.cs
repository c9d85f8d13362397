namespace melnoMex
{
    partial class frmEditParameter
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.ValueNumericUpDown = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.ValueNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // ValueNumericUpDown
            // 
            this.ValueNumericUpDown.DecimalPlaces = 2;
            this.ValueNumericUpDown.Dock = System.Windows.Forms.DockStyle.Top;
            this.ValueNumericUpDown.Location = new System.Drawing.Point(0, 0);
            this.ValueNumericUpDown.Maximum = new decimal(new int[] {
            1410065408,
            2,
            0,
            0});
            this.ValueNumericUpDown.Minimum = new decimal(new int[] {
            1410065408,
            2,
            0,
            -2147483648});
            this.ValueNumericUpDown.Name = "ValueNumericUpDown";
            this.ValueNumericUpDown.Size = new System.Drawing.Size(230, 20);
            this.ValueNumericUpDown.TabIndex = 0;
            // 
            // frmEditParameter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(230, 19);
            this.Controls.Add(this.ValueNumericUpDown);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmEditParameter";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Parametro";
            this.Load += new System.EventHandler(this.frmEditParameter_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmEditParameter_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.ValueNumericUpDown)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.NumericUpDown ValueNumericUpDown;
    }
}
