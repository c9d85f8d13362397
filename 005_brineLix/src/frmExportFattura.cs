/*
 * Dialog that exports one sales invoice, identified by numero, to an XML file. Before showing it,
 * the caller sets component and numero. Load resolves the holder's csiAnagrafica, from the studio
 * or the impresa record depending on the model extension, and looks up the invoice by number.
 * Export writes the file into FATOUT\export under the path returned by getActiveFileName(3), and
 * needs both lookups to have succeeded.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using selbeZa;
using System.IO;

namespace brineLix
{
    public class frmExportFattura : Form
    {
        public csiComponent component;
        public string numero = "";

        private csiAnagrafica _ana = null;
        private csiFatturaVendita _fatt = null;
        private string _path = "";
        private string _subpath = "";
        /// <summary>
        /// Holds the message of the last failed attempt. It is never cleared, so a later failure
        /// without an exception repeats it.
        /// </summary>
        private string _errMsg = "";

        private IContainer components = null;
        private Button btnClose;
        private Button btnExport;
        private Label lblIntestatario;

        public frmExportFattura()
        {
            InitializeComponent();
        }

        private void frmExportFattura_Load(object sender, EventArgs e)
        {
            // The sub-path is joined to this value by plain string concatenation, with no
            // separator handling.
            _path = component.getActiveFileName(3);
            _subpath = "\\FATOUT\\export\\";

            // "studio" is tested before "impresa". If the model extension contains neither, _ana
            // stays null and export always fails.
            if (component.getModelExt().Contains("studio"))
            {
                csiStudioTecnico ast = (csiStudioTecnico)component.getObject(3091, 1);
                if (ast != null)
                {
                    _ana = (csiAnagrafica)component.getObject(100, "Nominativo", ast.Intestatario);
                }
            }
            else if (component.getModelExt().Contains("impresa"))
            {
                csiImpresa ast = (csiImpresa)component.getObject(382, 1);
                if (ast != null)
                {
                    _ana = (csiAnagrafica)component.getObject(100, "Nominativo", ast.Intestatario);
                }
            }

            // If no invoice matches numero, _fatt is null and export reports failure.
            _fatt = (csiFatturaVendita)component.getObject(306, "Numero", numero);

            if (_ana != null)
            { this.lblIntestatario.Text = _ana.Nominativo; }
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            // If either lookup failed, this falls through to the failure message, with an empty or
            // stale _errMsg.
            if (_ana != null && _fatt != null)
            {
                try
                {
                    Directory.CreateDirectory(_path + _subpath);
                    // For example, numero "12" gives _path + "\FATOUT\export\fatt_12.xml".
                    string ffile = _path + _subpath + "fatt_" + numero +".xml";

                    csiFatturaElettronica.Export(component, _fatt, _ana, ffile);

                    MessageBox.Show("Fattura esporta con successo in: " + ffile);
                    return;
                }
                catch (Exception at)
                {
                    _errMsg = at.Message;
                }
            }
            MessageBox.Show("Impossibile esportare la fattura " + _errMsg);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both buttons carry DialogResult.OK, so in a modal dialog either click closes the form,
        /// after btnExport_Click has run.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnClose = new Button();
            this.btnExport = new Button();
            this.lblIntestatario = new Label();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = DialogResult.OK;
            this.btnClose.Location = new Point(155, 103);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Chiudi";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // btnExport
            // 
            this.btnExport.DialogResult = DialogResult.OK;
            this.btnExport.Location = new Point(12, 102);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new Size(75, 23);
            this.btnExport.TabIndex = 1;
            this.btnExport.Text = "Esporta";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new EventHandler(this.btnExport_Click);
            // 
            // lblIntestatario
            // 
            this.lblIntestatario.AutoSize = true;
            this.lblIntestatario.Location = new Point(12, 21);
            this.lblIntestatario.Name = "lblIntestatario";
            this.lblIntestatario.Size = new Size(59, 13);
            this.lblIntestatario.TabIndex = 2;
            this.lblIntestatario.Text = "Intestatario";
            // 
            // frmExportFattura
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(264, 138);
            this.Controls.Add(this.lblIntestatario);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmExportFattura";
            this.Text = "frmExportFattura";
            this.Load += new EventHandler(this.frmExportFattura_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
