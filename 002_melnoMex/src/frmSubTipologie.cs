/*
 * Looks up an object by ID and reads its "Tipologia" value. It then shows the rows of the
 * tipologie table whose Nome starts with that value followed by a dot. The table comes from
 * component.cmpTipologie when it is set, otherwise from component itself. component, ot_type and
 * objID must be set before the form loads.
 */
using System;
using System.Data;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
    /// <summary>
    /// Sottotipologie della tipologia di un oggetto: le righe dell'archivio tipologie il cui nome
    /// comincia con il nome della tipologia dell'oggetto seguito da un punto.
    /// </summary>
    public partial class frmSubTipologie : Form
    {
        public csiComponent component = null;
        public int ot_type = 0;
        public int objID = 0;

        public frmSubTipologie()
        {
            InitializeComponent();
        }

        private void frmSubTipologie_Load(object sender, EventArgs e)
        {
            csiObject obj = component.getObject(ot_type, "ID", objID.ToString());
            if (obj == null)
                return;
            string tipologia = obj.getVarS("Tipologia");
            Text = "Sottotipologie di " + tipologia;
            csiComponent archivio = component.cmpTipologie != null ? component.cmpTipologie : component;
            DataTable table = archivio.getDataTable((int)csiy.TIPOLOGIA);
            if (table == null)
                return;
            DataView dv = new DataView(table);
            // The single quote is doubled, and [, % and * are wrapped in brackets so that LIKE
            // matches them literally. For example, "A*B" gives Nome LIKE 'A[*]B.%'.
            dv.RowFilter = "Nome LIKE '" + tipologia.Replace("'", "''").Replace("[", "[[]").Replace("%", "[%]").Replace("*", "[*]") + ".%'";
            SubDataGridView.DataSource = dv;
        }

        private void CloseButton__Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
