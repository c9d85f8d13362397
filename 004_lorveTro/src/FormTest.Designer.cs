namespace lorveTro
{
	partial class FormTest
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
			this.vdFramedControl1 = new vdControls.vdFramedControl();
			this.SuspendLayout();
			// 
			// vdFramedControl1
			// 
			this.vdFramedControl1.AccessibleRole = System.Windows.Forms.AccessibleRole.Pane;
			this.vdFramedControl1.DisplayPolarCoord = false;
			this.vdFramedControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.vdFramedControl1.HistoryLines = ((uint)(3u));
			this.vdFramedControl1.LoadCommandstxt = true;
			this.vdFramedControl1.LoadMenutxt = true;
			this.vdFramedControl1.Location = new System.Drawing.Point(0, 0);
			this.vdFramedControl1.Name = "vdFramedControl1";
			this.vdFramedControl1.PropertyGridWidth = ((uint)(300u));
			this.vdFramedControl1.Size = new System.Drawing.Size(800, 450);
			this.vdFramedControl1.TabIndex = 0;
			// 
			// FormTest
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(800, 450);
			this.Controls.Add(this.vdFramedControl1);
			this.Name = "FormTest";
			this.Text = "FormTest";
			this.ResumeLayout(false);
		}

		private vdControls.vdFramedControl vdFramedControl1;
	}
}
