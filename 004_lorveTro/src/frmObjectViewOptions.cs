/*
 * Edits one flag, whether the drawn object's container is shown. The caller puts the current value
 * in bShowContainer, Load copies it to the checkbox, and on close bModified tells the caller
 * whether anything changed.
 */
using System;
using System.Windows.Forms;
using selbeZa;

namespace lorveTro
{
    /// <summary>
    /// Opzioni di visualizzazione dell'oggetto disegnato: mostra o nasconde il contenitore
    /// </summary>
    public class frmObjectViewOptions : Form
    {
        public csiComponent component;
        public csiObject csiObj;
        public bool bDraw3D;
        public bool bShowContainer;
        public bool bModified;

        private CheckBox chkContainer;

        public frmObjectViewOptions()
        {
            chkContainer = new CheckBox();
            chkContainer.Text = "Mostra il contenitore";
            chkContainer.SetBounds(12, 12, 260, 24);
            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.SetBounds(112, 48, 75, 25);
            Button cancel = new Button();
            cancel.Text = "Annulla";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.SetBounds(197, 48, 75, 25);
            Controls.Add(chkContainer);
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new System.Drawing.Size(284, 85);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            Load += new EventHandler(frmObjectViewOptions_Load);
            FormClosed += new FormClosedEventHandler(frmObjectViewOptions_FormClosed);
        }

        void frmObjectViewOptions_Load(object sender, EventArgs e)
        {
            // Copying at Load, rather than in the constructor, picks up the value the caller set
            // after creating the form.
            chkContainer.Checked = bShowContainer;
        }

        void frmObjectViewOptions_FormClosed(object sender, FormClosedEventArgs e)
        {
            // bModified is true only after OK with a changed checkbox. Cancel, Esc or the close
            // box leave bShowContainer as it was and bModified false.
            bModified = DialogResult == DialogResult.OK && chkContainer.Checked != bShowContainer;
            if (bModified) bShowContainer = chkContainer.Checked;
        }
    }
}
