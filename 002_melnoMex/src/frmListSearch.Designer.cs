namespace melnoMex
{
    partial class frmListSearch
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
            this.SearchLabel = new System.Windows.Forms.Label();
            this.SearchTextBox = new System.Windows.Forms.TextBox();
            this.SearchButton = new System.Windows.Forms.Button();
            this.ColumnCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // SearchLabel
            // 
            this.SearchLabel.Location = new System.Drawing.Point(12, 15);
            this.SearchLabel.Size = new System.Drawing.Size(40, 13);
            this.SearchLabel.Text = "Testo:";
            this.SearchLabel.AutoSize = true;
            this.SearchLabel.Name = "SearchLabel";
            // 
            // SearchTextBox
            // 
            this.SearchTextBox.Location = new System.Drawing.Point(60, 12);
            this.SearchTextBox.Size = new System.Drawing.Size(210, 20);
            this.SearchTextBox.Name = "SearchTextBox";
            // 
            // SearchButton
            // 
            this.SearchButton.Location = new System.Drawing.Point(282, 10);
            this.SearchButton.Size = new System.Drawing.Size(85, 23);
            this.SearchButton.Text = "Trova successivo";
            this.SearchButton.UseVisualStyleBackColor = true;
            this.SearchButton.Click += new System.EventHandler(this.SearchButton_Click);
            this.SearchButton.Name = "SearchButton";
            // 
            // ColumnCheckBox
            // 
            this.ColumnCheckBox.Location = new System.Drawing.Point(60, 40);
            this.ColumnCheckBox.Size = new System.Drawing.Size(250, 20);
            this.ColumnCheckBox.Text = "Solo nella colonna corrente";
            this.ColumnCheckBox.UseVisualStyleBackColor = true;
            this.ColumnCheckBox.Name = "ColumnCheckBox";
            // 
            // frmListSearch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(380, 70);
            this.Controls.Add(this.ColumnCheckBox);
            this.Controls.Add(this.SearchButton);
            this.Controls.Add(this.SearchTextBox);
            this.Controls.Add(this.SearchLabel);
            this.AcceptButton = this.SearchButton;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmListSearch_FormClosing);
            this.Name = "frmListSearch";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Cerca";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label SearchLabel;
        private System.Windows.Forms.TextBox SearchTextBox;
        private System.Windows.Forms.Button SearchButton;
        private System.Windows.Forms.CheckBox ColumnCheckBox;
    }
}
