/*
 * A dialog that picks a hydraulic cross-section shape and its height, width and bank slope, then
 * writes them to sezIdrObj. On load it preselects the object's current shape and fills the fields
 * from its parameter array by position. Selecting a shape shows only the fields that shape uses.
 * On OK the three values are sent back as a parameter array.
 */
using System;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex {
    public partial class frmSezIdrEditor : Form {

        public ICsiSezIdr sezIdrObj;

        public frmSezIdrEditor() {
            InitializeComponent();
        }

        private void frmSezIdrEditor_Load(object sender, EventArgs e) {
            if (txtH.Text == "") txtH.Text = "0";
            if (txtW.Text == "") txtW.Text = "0";
            if (txtPend.Text == "") txtPend.Text = "0";

            // Selecting the item raises listView1_SelectedIndexChanged, which updates which fields
            // are visible.
            if (sezIdrObj != null) {
                var sezIdr = sezIdrObj.getSezIdrForma();
                ListViewItem item = find(sezIdr);
                if (item != null) {
                    item.Selected = true;
                    double[] p = sezIdrObj.getSezIdrParameters();

                    // Parameters map by position: 0 is height, 1 is width, 2 is slope. Extra
                    // values are ignored.
                    if (p != null && p.Length != 0) {
                        txtH.Text = Convert.ToString(p[0]);
                        if (p.Length > 1) txtW.Text = Convert.ToString(p[1]);
                        if (p.Length > 2) txtPend.Text = Convert.ToString(p[2]);
                    }
                }
            }
        }

        /// <summary>
        /// Exact, case-sensitive text match. Returns null when no shape matches.
        /// </summary>
        private ListViewItem find(string text) {
            foreach (ListViewItem item in listView1.Items)
                if (item.Text == text)
                    return item;
            return null;
        }

        private void btnOK_Click(object sender, EventArgs e) {
            if (sezIdrObj != null) {
                if (listView1.SelectedItems.Count > 0) {
                    string sezIdr = listView1.SelectedItems[0].Text;
                    double[] p = new double[3];
                    p[0] = Convert.ToDouble(txtH.Text);
                    p[1] = Convert.ToDouble(txtW.Text);
                    p[2] = Convert.ToDouble(txtPend.Text);
                    sezIdrObj.setSezIdr(sezIdr, p);
                }
            }
            // The form closes even when nothing is selected, and in that case nothing is stored.
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e) {
            this.Close();
        }

        private void listView1_SelectedIndexChanged(object sender, EventArgs e) {
            if (listView1.SelectedItems.Count > 0) {
                var txt = listView1.SelectedItems[0].Text;
                // Width is hidden when existsString finds the name in the listed names. Slope is
                // shown only for "Trapezia". Deselecting keeps the current visibility.
                lblW.Visible = txtW.Visible = ExtStrings.existsString(txt, "Circolare;Ovoidale;Svizzera") == false;
                lblPend.Visible = txtPend.Visible = txt == "Trapezia";
            }
        }
    }
}
