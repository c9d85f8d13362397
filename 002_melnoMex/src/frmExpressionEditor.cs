/*
 * Each edit of the text box re-evaluates the whole expression with DataTable.Compute on a new,
 * empty table and shows either the result or the error message in the label; OK only closes the
 * dialog with DialogResult.OK.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace melnoMex
{
    /// <summary>
    /// Editor di un'espressione: mostra il valore dell'espressione mentre la si scrive
    /// (operatori e funzioni delle espressioni di DataTable).
    /// </summary>
    public partial class frmExpressionEditor : Form
    {
        public frmExpressionEditor()
        {
            InitializeComponent();
        }

        private void ExpressionTextBox_TextChanged(object sender, EventArgs e)
        {
            // Blank or whitespace-only input just clears the label without evaluating.
            if (ExpressionTextBox.Text.Trim().Equals(""))
            {
                ResultLabel.Text = "";
                return;
            }
            try
            {
                // The table has no columns, so only constant expressions can succeed; e.g. "2*3+1"
                // shows "= 7".
                object v = new DataTable().Compute(ExpressionTextBox.Text, "");
                ResultLabel.Text = "= " + Convert.ToString(v);
            }
            catch (Exception err)
            {
                ResultLabel.Text = err.Message;
            }
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
