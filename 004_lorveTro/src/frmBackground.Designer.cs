namespace lorveTro
{
	partial class frmBackground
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
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnEmpty = new System.Windows.Forms.Button();
			this.btnSelect = new System.Windows.Forms.Button();
			this.lblDrawing = new System.Windows.Forms.Label();
			this.radioShared = new System.Windows.Forms.RadioButton();
			this.radioLocal = new System.Windows.Forms.RadioButton();
			this.lblTemplate = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnCancel.Location = new System.Drawing.Point(358, 59);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(77, 32);
			this.btnCancel.TabIndex = 18;
			this.btnCancel.Text = "Annulla";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnOK.Location = new System.Drawing.Point(358, 17);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(77, 32);
			this.btnOK.TabIndex = 17;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnEmpty
			// 
			this.btnEmpty.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnEmpty.Location = new System.Drawing.Point(119, 69);
			this.btnEmpty.Name = "btnEmpty";
			this.btnEmpty.Size = new System.Drawing.Size(90, 27);
			this.btnEmpty.TabIndex = 24;
			this.btnEmpty.Text = "Vuoto";
			this.btnEmpty.UseVisualStyleBackColor = true;
			this.btnEmpty.Click += new System.EventHandler(this.btnEmpty_Click);
			// 
			// btnSelect
			// 
			this.btnSelect.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnSelect.Location = new System.Drawing.Point(12, 69);
			this.btnSelect.Name = "btnSelect";
			this.btnSelect.Size = new System.Drawing.Size(90, 27);
			this.btnSelect.TabIndex = 23;
			this.btnSelect.Text = "Seleziona...";
			this.btnSelect.UseVisualStyleBackColor = true;
			this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
			// 
			// lblDrawing
			// 
			this.lblDrawing.AutoSize = true;
			this.lblDrawing.Location = new System.Drawing.Point(12, 137);
			this.lblDrawing.Name = "lblDrawing";
			this.lblDrawing.Size = new System.Drawing.Size(16, 13);
			this.lblDrawing.TabIndex = 20;
			this.lblDrawing.Text = "...";
			// 
			// radioShared
			// 
			this.radioShared.AutoSize = true;
			this.radioShared.Location = new System.Drawing.Point(12, 35);
			this.radioShared.Name = "radioShared";
			this.radioShared.Size = new System.Drawing.Size(197, 17);
			this.radioShared.TabIndex = 22;
			this.radioShared.Text = "vista collegata ad un disegno in dwg";
			this.radioShared.UseVisualStyleBackColor = true;
			this.radioShared.CheckedChanged += new System.EventHandler(this.radioShared_CheckedChanged);
			// 
			// radioLocal
			// 
			this.radioLocal.AutoSize = true;
			this.radioLocal.Checked = true;
			this.radioLocal.Location = new System.Drawing.Point(12, 12);
			this.radioLocal.Name = "radioLocal";
			this.radioLocal.Size = new System.Drawing.Size(168, 17);
			this.radioLocal.TabIndex = 21;
			this.radioLocal.TabStop = true;
			this.radioLocal.Text = "vista con sfondo locale in dwg";
			this.radioLocal.UseVisualStyleBackColor = true;
			this.radioLocal.CheckedChanged += new System.EventHandler(this.radioLocal_CheckedChanged);
			// 
			// lblTemplate
			// 
			this.lblTemplate.AutoSize = true;
			this.lblTemplate.Location = new System.Drawing.Point(12, 109);
			this.lblTemplate.Name = "lblTemplate";
			this.lblTemplate.Size = new System.Drawing.Size(16, 13);
			this.lblTemplate.TabIndex = 25;
			this.lblTemplate.Text = "...";
			// 
			// frmBackground
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(457, 159);
			this.Controls.Add(this.lblTemplate);
			this.Controls.Add(this.btnEmpty);
			this.Controls.Add(this.btnSelect);
			this.Controls.Add(this.lblDrawing);
			this.Controls.Add(this.radioShared);
			this.Controls.Add(this.radioLocal);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "frmBackground";
			this.Text = "Impostazione disegno";
			this.Load += new System.EventHandler(this.frmBackground_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnEmpty;
		private System.Windows.Forms.Button btnSelect;
		private System.Windows.Forms.Label lblDrawing;
		private System.Windows.Forms.RadioButton radioShared;
		private System.Windows.Forms.RadioButton radioLocal;
		private System.Windows.Forms.Label lblTemplate;
	}
}
