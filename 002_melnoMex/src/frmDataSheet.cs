using System;
using System.Data;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
    /// <summary>
    /// Tabella di dati da modificare: si lavora su una copia di dataTable, che su OK torna nella
    /// tabella del chiamante (bExit true); Annulla la lascia com'era.
    /// </summary>
    public partial class frmDataSheet : Form
    {
        public DataTable dataTable = null;
        /// <summary>
        /// Options of the sheet; the callers pass null and the sheet reads none.
        /// </summary>
        public string[] options = null;
        public csiObject csiObj = null;
        /// <summary>
        /// True when the sheet was closed with OK.
        /// </summary>
        public bool bExit = false;

        private DataTable copy = null;

        public frmDataSheet()
        {
            InitializeComponent();
        }

        private void frmDataSheet_Load(object sender, EventArgs e)
        {
            if (dataTable == null)
                return;
            copy = dataTable.Copy();
            SheetDataGridView.DataSource = copy;
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            SheetDataGridView.EndEdit();
            if (dataTable != null)
            {
                dataTable.Rows.Clear();
                foreach (DataRow r in copy.Rows)
                    if (r.RowState != DataRowState.Deleted)
                        dataTable.Rows.Add(r.ItemArray);
            }
            bExit = true;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
