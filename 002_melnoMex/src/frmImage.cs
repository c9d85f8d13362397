/*
 * Shows a single image file in a resizable tool window. The caller sets urlResource and calls
 * showImage. When the user closes the window it is hidden instead, so the same instance can be
 * shown again. Double-clicking the picture or the form switches between stretched and natural
 * size.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using selbeZa;

namespace melnoMex
{
	public class frmImage : System.Windows.Forms.Form
	{
		/// <summary>
		/// Path of the image file on disk. showImage reads it each time it is called.
		/// </summary>
		public string urlResource;
		private System.Windows.Forms.PictureBox pictureBox1;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		public frmImage()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		public void showImage()
		{
			// If the file is missing, nothing changes: the previous image and title stay.
			if(File.Exists(this.urlResource))
			{
				this.pictureBox1.Load(this.urlResource);
				this.Text = Path.GetFileName(this.urlResource);
				this.Size = this.pictureBox1.Size;
				this.Refresh();
			}			
		}

		private void frmImage_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Only user closes are cancelled. Closes for other reasons, such as application exit
			// or the owner closing, go ahead and dispose the form.
			if(e.CloseReason == CloseReason.UserClosing)
			{
				this.Hide();
				e.Cancel = true;
			}
		}
		/// <summary>
		/// The form's own double-click handler does the same toggle, so both surfaces behave alike.
		/// </summary>
		private void pictureBox1_DoubleClick(object sender, System.EventArgs e)
		{
			if(this.pictureBox1.SizeMode == PictureBoxSizeMode.StretchImage)
				this.pictureBox1.SizeMode = PictureBoxSizeMode.Normal;
			else
				this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
		}

		private void frmImage_DoubleClick(object sender, System.EventArgs e)
		{
			if(this.pictureBox1.SizeMode == PictureBoxSizeMode.StretchImage)
				this.pictureBox1.SizeMode = PictureBoxSizeMode.Normal;
			else
				this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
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
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(316, 290);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.DoubleClick += new System.EventHandler(this.pictureBox1_DoubleClick);
			// 
			// frmImage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(316, 290);
			this.Controls.Add(this.pictureBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "frmImage";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Immagine";
			this.DoubleClick += new System.EventHandler(this.frmImage_DoubleClick);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmImage_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
