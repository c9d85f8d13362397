using System;
using System.Drawing;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
    /// <summary>
    /// Piccole finestre di servizio usate dagli editor: input di un testo e conferma di
    /// eliminazione di un oggetto.
    /// </summary>
    public static class edsUtility
    {
        /// <summary>
        /// Asks for one line of text. value is the starting text and, on OK, the text typed.
        /// </summary>
        public static DialogResult InputBox(string title, string promptText, ref string value)
        {
            Form form = new Form();
            Label label = new Label();
            TextBox textBox = new TextBox();
            Button buttonOk = new Button();
            Button buttonCancel = new Button();

            form.Text = title;
            label.Text = promptText;
            textBox.Text = value;

            buttonOk.Text = "OK";
            buttonCancel.Text = "Annulla";
            buttonOk.DialogResult = DialogResult.OK;
            buttonCancel.DialogResult = DialogResult.Cancel;

            label.SetBounds(9, 12, 372, 13);
            textBox.SetBounds(12, 32, 372, 20);
            buttonOk.SetBounds(228, 64, 75, 23);
            buttonCancel.SetBounds(309, 64, 75, 23);

            label.AutoSize = true;
            textBox.Anchor = textBox.Anchor | AnchorStyles.Right;
            buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            form.ClientSize = new Size(396, 99);
            form.Controls.AddRange(new Control[] { label, textBox, buttonOk, buttonCancel });
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.AcceptButton = buttonOk;
            form.CancelButton = buttonCancel;

            DialogResult dialogResult = form.ShowDialog();
            if (dialogResult == DialogResult.OK)
                value = textBox.Text;
            return dialogResult;
        }

        /// <summary>
        /// True when csiObj may be deleted: the object's own check and the component's must both
        /// allow it. A check that asks (bQuery) shows its text as a yes/no question; a plain
        /// allowed deletion is confirmed once; a refused one shows why and gives false.
        /// </summary>
        public static bool canRemove(csiComponent component, csiObject csiObj)
        {
            csiCheck check = csiObj.canRemove();
            if (check != null && check.bResult)
                check = component.canRemove(csiObj);

            if (check == null || check.bResult)
                return MessageBox.Show("Sei sicuro di voler eliminare " + csiObj.objectName() + " <" + csiObj.getName() + ">?",
                    "Conferma eliminazione", MessageBoxButtons.YesNo) == DialogResult.Yes;
            if (check.bQuery)
                return MessageBox.Show(check.status, "Conferma eliminazione", MessageBoxButtons.YesNo) == DialogResult.Yes;

            MessageBox.Show("Impossibile eliminare l'oggetto: " + check.status, "Avvertenza");
            return false;
        }
    }
}
