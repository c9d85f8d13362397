/*
 * Lets the user pick another object of the same ot_type as a source. Its children are copied into
 * the target object identified by objID, then the views are refreshed.
 */
using System;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
    /// <summary>
    /// Copia nell'oggetto (ot_type, objID) gli elementi figli di un altro oggetto della stessa
    /// classe, scelto dall'elenco (copyChildrenFrom).
    /// </summary>
    public partial class frmCopyChildreen : Form
    {
        public csiComponent component = null;
        public int ot_type = 0;
        public int objID = 0;

        private csiObject target = null;

        public frmCopyChildreen()
        {
            InitializeComponent();
        }

        private void frmCopyChildreen_Load(object sender, EventArgs e)
        {
            target = component.getObject(ot_type, "ID", objID.ToString());
            SourceListBox.Items.Clear();
            // With no target the list stays empty, so OK has nothing to act on.
            if (target == null)
                return;
            Text = "Copia elementi in " + target.getName() + " da:";
            csiObject[] objs = component.getObjects(ot_type);
            if (objs != null)
                foreach (csiObject o in objs)
                    if (o.ID != objID)
                        SourceListBox.Items.Add(o);
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            csiObject source = SourceListBox.SelectedItem as csiObject;
            // Pressing OK with nothing selected leaves the dialog open and copies nothing.
            if (source == null || target == null)
                return;
            target.copyChildrenFrom(source);
            component.UpdateViews(target);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
