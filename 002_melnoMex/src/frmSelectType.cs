/*
 * Shows the names in ot_types, preselects the first, and on OK or double click stores the chosen
 * name in ot_type and closes with DialogResult.OK. With null or empty ot_types the list stays
 * empty, OK does nothing, and ot_type keeps its earlier value, as it does on Cancel.
 */
using System;
using System.Windows.Forms;

namespace melnoMex
{
    /// <summary>
    /// Sceglie un tipo da una lista di nomi.
    /// </summary>
    public partial class frmSelectType : Form
    {
        public string[] ot_types = null;
        /// <summary>
        /// The chosen entry of ot_types.
        /// </summary>
        public string ot_type = "";

        public frmSelectType()
        {
            InitializeComponent();
        }

        private void frmSelectType_Load(object sender, EventArgs e)
        {
            TypesListBox.Items.Clear();
            if (ot_types != null)
                TypesListBox.Items.AddRange(ot_types);
            if (TypesListBox.Items.Count > 0)
                TypesListBox.SelectedIndex = 0;
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            if (TypesListBox.SelectedItem == null)
                return;
            ot_type = TypesListBox.SelectedItem.ToString();
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// A double click on an item confirms it just like OK.
        /// </summary>
        private void TypesListBox_DoubleClick(object sender, EventArgs e)
        {
            OKButton_Click(sender, e);
        }
    }
}
