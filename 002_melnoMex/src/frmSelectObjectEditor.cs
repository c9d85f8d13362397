/*
 * Lets the user pick a class from classObjects and then one object of that class, returning the
 * object in retObj on OK. The caller fills classObjects, selClassObj, objects, selObj and mode
 * before showing the form. On load, the combo box lists the non-null classes and preselects the
 * one whose text matches selClassObj, and the list shows the given objects. Changing the class
 * asks selObj.getObjects for that class's objects and refills the list. OK or a double click
 * stores the selected object and closes with DialogResult.OK.
 */
using System;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
    /// <summary>
    /// Sceglie l'oggetto (per esempio la tipologia) da assegnare a selObjParent: la classe tra
    /// classObjects, poi l'oggetto tra quelli della classe (selObj.getObjects). Su OK retObj è
    /// l'oggetto scelto.
    /// </summary>
    public partial class frmSelectObjectEditor : Form
    {
        public csiObject selObj = null;
        public csiObject selObjParent = null;
        public object[] classObjects = null;
        public object selClassObj = null;
        public object[] objects = null;
        /// <summary>
        /// Archive mode of the property (getArchivioMode): not 0 reads the objects from the
        /// archive.
        /// </summary>
        public int mode = 0;
        public object retObj = null;

        /// <summary>
        /// True while Load fills and preselects the combo box, so
        /// ClassComboBox_SelectedIndexChanged ignores those changes and the caller's objects are
        /// shown instead of being reloaded.
        /// </summary>
        private bool bLoading = false;

        public frmSelectObjectEditor()
        {
            InitializeComponent();
        }

        private void frmSelectObjectEditor_Load(object sender, EventArgs e)
        {
            bLoading = true;
            ClassComboBox.Items.Clear();
            if (classObjects != null)
                foreach (object c in classObjects)
                    if (c != null)
                        ClassComboBox.Items.Add(c);
            if (selClassObj != null)
                for (int i = 0; i < ClassComboBox.Items.Count; i++)
                    if (ClassComboBox.Items[i].ToString().Equals(selClassObj.ToString()))
                        ClassComboBox.SelectedIndex = i;
            bLoading = false;
            fillObjects();
        }

        private void fillObjects()
        {
            ObjectsListBox.Items.Clear();
            if (objects != null)
                foreach (object o in objects)
                    if (o != null)
                        ObjectsListBox.Items.Add(o);
            // The first object is preselected so OK works at once; with an empty list nothing is
            // selected and OK does nothing.
            if (ObjectsListBox.Items.Count > 0)
                ObjectsListBox.SelectedIndex = 0;
        }

        private void ClassComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (bLoading || ClassComboBox.SelectedItem == null)
                return;
            selClassObj = ClassComboBox.SelectedItem;
            // selObj must be set by the time the user changes class; mode other than 0 passes
            // true, so the objects come from the archive.
            objects = selObj.getObjects(selObj, selClassObj.ToString(), mode != 0);
            fillObjects();
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            if (ObjectsListBox.SelectedItem == null)
                return;
            retObj = ObjectsListBox.SelectedItem;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void ObjectsListBox_DoubleClick(object sender, EventArgs e)
        {
            OKButton_Click(sender, e);
        }
    }
}
