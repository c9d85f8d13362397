/*
 * Tool window that shows an image file whose path the caller stores in urlResource before calling
 * showImage. Clicking the picture toggles between stretched and actual-size display. A close by
 * the user only hides the window, so the same instance can be shown again with another file.
 */
using System;
using System.Windows.Forms;

namespace melnoMex
{
    public class frmViewMedia : Form
    {
        private PictureBox pictureBox1;
        public String urlResource="";

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public frmViewMedia()
        {
            InitializeComponent();
        }

        public void showImage()
        {
            // A missing path leaves the window unchanged; otherwise the title becomes the file
            // name.
            if (System.IO.File.Exists(urlResource))
            {
                this.pictureBox1.Load(urlResource);
                this.Text = System.IO.Path.GetFileName(urlResource);
                this.Size = pictureBox1.Size;
                this.Refresh();
            }
        }

        private void frmViewMedia_Load(object sender, EventArgs e)
        {

        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            // Any mode other than StretchImage, including the initial one, switches to
            // StretchImage.
            if (this.pictureBox1.SizeMode == PictureBoxSizeMode.StretchImage)
                this.pictureBox1.SizeMode = PictureBoxSizeMode.Normal;
            else
                this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
        }

        private void frmViewMedia_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Other close reasons, such as application exit or the owner closing, let the form
            // close normally.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                Hide();
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(313, 294);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // frmViewMedia
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(313, 294);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MinimizeBox = false;
            this.Name = "frmViewMedia";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Visualizzatore";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmViewMedia_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
