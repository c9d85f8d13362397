/*
 * Collects the settings for placing a view of a model object: the link text, the draw and view
 * modes, whether to pick the point, the position, the scales and the rotation. The caller sets
 * component before showing the dialog. When the dialog returns OK, the caller reads the public
 * fields, which ok_Click fills from the text boxes. Until OK succeeds, the fields keep their
 * initial values: point picking on and both scales 1.
 */
using System;
using System.Windows.Forms;
using selbeZa;

namespace lorveTro
{
    /// <summary>
    /// Scelta della vista di un oggetto del modello da inserire nel disegno: oggetto (tipo.id),
    /// modo di disegno e di vista, posizione (o punto da scegliere), scale e rotazione
    /// </summary>
    public class frmInsertView : Form
    {
        public csiComponent component;
        public csiObject csiObj;
        public int drawmode;
        public int viewmode;
        public bool bInsertion = true;
        public double X;
        public double Y;
        public double scalaX = 1;
        public double scalaY = 1;
        public double rotation;

        private TextBox txtLink, txtDrawMode, txtViewMode, txtX, txtY, txtScalaX, txtScalaY, txtRotation;
        private CheckBox chkInsertion;

        public frmInsertView()
        {
            // y is the running top edge of each row: each addField adds 28 pixels and the checkbox
            // adds 30. So y ends at 12 + 3*28 + 30 + 5*28 = 266, which puts the buttons at 272 and
            // makes the client height 309.
            int y = 12;
            txtLink = addField("Oggetto (tipo.id)", "", ref y);
            txtDrawMode = addField("Modo di disegno", "0", ref y);
            txtViewMode = addField("Modo di vista", "0", ref y);
            chkInsertion = new CheckBox();
            chkInsertion.Text = "Scegli il punto di inserimento nel disegno";
            chkInsertion.Checked = true;
            chkInsertion.SetBounds(12, y, 300, 24);
            Controls.Add(chkInsertion);
            y += 30;
            txtX = addField("X", "0", ref y);
            txtY = addField("Y", "0", ref y);
            txtScalaX = addField("Scala X", "1", ref y);
            txtScalaY = addField("Scala Y", "1", ref y);
            txtRotation = addField("Rotazione", "0", ref y);
            Button ok = new Button();
            ok.Text = "OK";
            // OK has no DialogResult of its own, so the dialog closes only when ok_Click sets one
            // after every value has passed validation.
            ok.SetBounds(152, y + 6, 75, 25);
            ok.Click += new EventHandler(ok_Click);
            Button cancel = new Button();
            cancel.Text = "Annulla";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.SetBounds(237, y + 6, 75, 25);
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new System.Drawing.Size(324, y + 43);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            Text = "Inserisci vista";
        }

        /// <summary>
        /// Places a label and a text box on the row at height y, then moves y down by one row.
        /// </summary>
        private TextBox addField(string label, string value, ref int y)
        {
            Label l = new Label();
            l.Text = label;
            l.SetBounds(12, y + 3, 130, 20);
            TextBox t = new TextBox();
            t.Text = value;
            t.SetBounds(152, y, 160, 20);
            Controls.Add(l);
            Controls.Add(t);
            y += 28;
            return t;
        }

        void ok_Click(object sender, EventArgs e)
        {
            try
            {
                // The object is resolved from text in the type.id form; a null result is reported
                // only after all the numbers have been parsed.
                csiObj = csiObjectLink.getCsiObject(component, txtLink.Text.Trim());
                drawmode = Convert.ToInt32(txtDrawMode.Text);
                viewmode = Convert.ToInt32(txtViewMode.Text);
                bInsertion = chkInsertion.Checked;
                X = Convert.ToDouble(txtX.Text);
                Y = Convert.ToDouble(txtY.Text);
                scalaX = Convert.ToDouble(txtScalaX.Text);
                scalaY = Convert.ToDouble(txtScalaY.Text);
                rotation = Convert.ToDouble(txtRotation.Text);
            }
            catch (FormatException)
            {
                // A value that does not parse shows a message and keeps the dialog open for
                // correction.
                MessageBox.Show("Valore non valido");
                return;
            }
            // An unknown object also keeps the dialog open, so the user can correct the link.
            if (csiObj == null)
            {
                MessageBox.Show("Oggetto non trovato: " + txtLink.Text);
                return;
            }
            // Setting DialogResult on a modal form closes it and makes ShowDialog return OK.
            DialogResult = DialogResult.OK;
        }
    }
}
