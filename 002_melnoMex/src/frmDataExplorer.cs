using System;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
    /// <summary>
    /// Esplora i dati del modello: a sinistra le classi che il modello espone
    /// (getDataTypesExplore) con il numero di oggetti, a destra la tabella della classe scelta
    /// in sola lettura.
    /// </summary>
    public partial class frmDataExplorer : Form
    {
        public csiComponent component = null;

        private class TypeItem
        {
            public int ot_type;
            public string text;
            public override string ToString() { return text; }
        }

        public frmDataExplorer()
        {
            InitializeComponent();
        }

        private void frmDataExplorer_Load(object sender, EventArgs e)
        {
            Text = "Esplora dati - " + component.getActiveFileName(2);
            TypesListBox.Items.Clear();
            int[] types = component.getDataTypesExplore();
            if (types == null)
                return;
            foreach (int ot_type in types)
            {
                csiObject obj = component.getObject(ot_type);
                if (obj == null)
                    continue;
                TypeItem item = new TypeItem();
                item.ot_type = ot_type;
                item.text = obj.objectName() + " (" + component.getDataCount(ot_type).ToString() + ")";
                TypesListBox.Items.Add(item);
            }
        }

        private void TypesListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            TypeItem item = TypesListBox.SelectedItem as TypeItem;
            dataGridView.DataSource = item != null ? component.getDataTable(item.ot_type) : null;
        }
    }
}
