namespace melnoMex
{
    partial class frmSimulPlayer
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
            this.NavigatorPanel = new System.Windows.Forms.Panel();
            this.RewindButton = new System.Windows.Forms.Button();
            this.NextButton = new System.Windows.Forms.Button();
            this.StopButton = new System.Windows.Forms.Button();
            this.StartButton = new System.Windows.Forms.Button();
            this.DataPanel = new System.Windows.Forms.Panel();
            this.CURDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.FineDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.InizioDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.btnPrevious = new System.Windows.Forms.Button();
            this.NavigatorPanel.SuspendLayout();
            this.DataPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // NavigatorPanel
            // 
            this.NavigatorPanel.Controls.Add(this.btnPrevious);
            this.NavigatorPanel.Controls.Add(this.RewindButton);
            this.NavigatorPanel.Controls.Add(this.NextButton);
            this.NavigatorPanel.Controls.Add(this.StopButton);
            this.NavigatorPanel.Controls.Add(this.StartButton);
            this.NavigatorPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.NavigatorPanel.Location = new System.Drawing.Point(0, 53);
            this.NavigatorPanel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.NavigatorPanel.Name = "NavigatorPanel";
            this.NavigatorPanel.Size = new System.Drawing.Size(444, 34);
            this.NavigatorPanel.TabIndex = 0;
            this.NavigatorPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.NavigatorPanel_Paint);
            // 
            // RewindButton
            // 
            this.RewindButton.Location = new System.Drawing.Point(197, 2);
            this.RewindButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.RewindButton.Name = "RewindButton";
            this.RewindButton.Size = new System.Drawing.Size(68, 32);
            this.RewindButton.TabIndex = 3;
            this.RewindButton.Text = "|<";
            this.RewindButton.UseVisualStyleBackColor = true;
            this.RewindButton.Click += new System.EventHandler(this.RewindButton_Click);
            // 
            // NextButton
            // 
            this.NextButton.Location = new System.Drawing.Point(357, 1);
            this.NextButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.NextButton.Name = "NextButton";
            this.NextButton.Size = new System.Drawing.Size(74, 32);
            this.NextButton.TabIndex = 2;
            this.NextButton.Text = ">";
            this.NextButton.UseVisualStyleBackColor = true;
            this.NextButton.Click += new System.EventHandler(this.NextButton_Click);
            // 
            // StopButton
            // 
            this.StopButton.Location = new System.Drawing.Point(94, 4);
            this.StopButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.StopButton.Name = "StopButton";
            this.StopButton.Size = new System.Drawing.Size(83, 28);
            this.StopButton.TabIndex = 1;
            this.StopButton.Text = "Ferma";
            this.StopButton.UseVisualStyleBackColor = true;
            this.StopButton.Click += new System.EventHandler(this.StopButton_Click);
            // 
            // StartButton
            // 
            this.StartButton.Location = new System.Drawing.Point(9, 4);
            this.StartButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.StartButton.Name = "StartButton";
            this.StartButton.Size = new System.Drawing.Size(77, 28);
            this.StartButton.TabIndex = 0;
            this.StartButton.Text = "Avvia";
            this.StartButton.UseVisualStyleBackColor = true;
            this.StartButton.Click += new System.EventHandler(this.StartButton_Click);
            // 
            // DataPanel
            // 
            this.DataPanel.Controls.Add(this.CURDateTimePicker);
            this.DataPanel.Controls.Add(this.FineDateTimePicker);
            this.DataPanel.Controls.Add(this.InizioDateTimePicker);
            this.DataPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DataPanel.Location = new System.Drawing.Point(0, 0);
            this.DataPanel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.DataPanel.Name = "DataPanel";
            this.DataPanel.Size = new System.Drawing.Size(444, 53);
            this.DataPanel.TabIndex = 1;
            // 
            // CURDateTimePicker
            // 
            this.CURDateTimePicker.CustomFormat = "dd-MM-yy HH:mm:ss";
            this.CURDateTimePicker.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CURDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.CURDateTimePicker.Location = new System.Drawing.Point(16, 15);
            this.CURDateTimePicker.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.CURDateTimePicker.Name = "CURDateTimePicker";
            this.CURDateTimePicker.Size = new System.Drawing.Size(415, 23);
            this.CURDateTimePicker.TabIndex = 2;
            this.CURDateTimePicker.Value = new System.DateTime(2017, 5, 13, 0, 0, 0, 0);
            // 
            // FineDateTimePicker
            // 
            this.FineDateTimePicker.Location = new System.Drawing.Point(273, 110);
            this.FineDateTimePicker.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.FineDateTimePicker.Name = "FineDateTimePicker";
            this.FineDateTimePicker.Size = new System.Drawing.Size(245, 22);
            this.FineDateTimePicker.TabIndex = 1;
            this.FineDateTimePicker.Visible = false;
            // 
            // InizioDateTimePicker
            // 
            this.InizioDateTimePicker.Location = new System.Drawing.Point(16, 110);
            this.InizioDateTimePicker.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.InizioDateTimePicker.Name = "InizioDateTimePicker";
            this.InizioDateTimePicker.Size = new System.Drawing.Size(245, 22);
            this.InizioDateTimePicker.TabIndex = 0;
            this.InizioDateTimePicker.Visible = false;
            // 
            // btnPrevious
            // 
            this.btnPrevious.Location = new System.Drawing.Point(292, 1);
            this.btnPrevious.Margin = new System.Windows.Forms.Padding(4);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new System.Drawing.Size(62, 32);
            this.btnPrevious.TabIndex = 4;
            this.btnPrevious.Text = "<";
            this.btnPrevious.UseVisualStyleBackColor = true;
            this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
            // 
            // frmSimulPlayer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(444, 87);
            this.Controls.Add(this.DataPanel);
            this.Controls.Add(this.NavigatorPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSimulPlayer";
            this.ShowIcon = false;
            this.Text = "SimulPlayer";
            this.Load += new System.EventHandler(this.frmSimulPlayer_Load);
            this.NavigatorPanel.ResumeLayout(false);
            this.DataPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel NavigatorPanel;
        private System.Windows.Forms.Panel DataPanel;
        private System.Windows.Forms.Button StopButton;
        private System.Windows.Forms.Button StartButton;
        private System.Windows.Forms.DateTimePicker InizioDateTimePicker;
        private System.Windows.Forms.DateTimePicker FineDateTimePicker;
        private System.Windows.Forms.DateTimePicker CURDateTimePicker;
        private System.Windows.Forms.Button NextButton;
        private System.Windows.Forms.Button RewindButton;
        private System.Windows.Forms.Button btnPrevious;
    }
}
