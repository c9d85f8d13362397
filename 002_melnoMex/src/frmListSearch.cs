using System;
using System.Windows.Forms;

namespace melnoMex
{
    /// <summary>
    /// Ricerca di un testo nelle celle della lista: ogni ricerca parte dalla cella dopo quella
    /// corrente e ricomincia dall'inizio alla fine della griglia. Chiusa dall'utente si nasconde,
    /// perché la lista la riusa.
    /// </summary>
    public partial class frmListSearch : Form
    {
        public DataGridView grid = null;
        public frmDataGridEditor view = null;

        public frmListSearch()
        {
            InitializeComponent();
        }

        private void SearchButton_Click(object sender, EventArgs e)
        {
            if (grid == null || grid.Rows.Count == 0 || SearchTextBox.Text.Equals(""))
                return;

            string s = SearchTextBox.Text.ToLower();
            int nCols = grid.Columns.Count;
            int nRows = grid.Rows.Count;
            int row = grid.CurrentCell != null ? grid.CurrentCell.RowIndex : 0;
            int col = grid.CurrentCell != null ? grid.CurrentCell.ColumnIndex : -1;
            bool bColumn = ColumnCheckBox.Checked && grid.CurrentCell != null;

            // Cells are visited row by row after the current one, wrapping once around the grid.
            for (int k = 1; k <= nRows * nCols; k++)
            {
                if (bColumn)
                {
                    row = (row + 1) % nRows;
                }
                else
                {
                    col++;
                    if (col >= nCols)
                    {
                        col = 0;
                        row = (row + 1) % nRows;
                    }
                }
                DataGridViewCell cell = grid.Rows[row].Cells[col];
                if (!cell.Visible || cell.Value == null)
                    continue;
                if (cell.Value.ToString().ToLower().Contains(s))
                {
                    grid.ClearSelection();
                    grid.CurrentCell = cell;
                    grid.Rows[row].Selected = true;
                    return;
                }
            }
            MessageBox.Show("Testo non trovato: " + SearchTextBox.Text, Text);
        }

        private void frmListSearch_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                Hide();
                e.Cancel = true;
            }
        }
    }
}
