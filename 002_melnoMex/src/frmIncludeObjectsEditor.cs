/*
 * Lets the user split objects between two list boxes and returns the right-hand list as an array.
 * On load the right list is filled from objectsTo, then the left from objectsFrom without any item
 * whose ToString text matches one already on the right. The arrow buttons move the selected items
 * across, and OK copies the right list into a new objectsTo array.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace melnoMex
{
    /// <summary>
    /// Sceglie gli oggetti da includere: a sinistra quelli disponibili (objectsFrom), a destra
    /// quelli inclusi (objectsTo), che su OK restano in objectsTo.
    /// </summary>
    public partial class frmIncludeObjectsEditor : Form
    {
        public object[] objectsFrom = null;
        public object[] objectsTo = null;

        public frmIncludeObjectsEditor()
        {
            InitializeComponent();
        }

        private void frmIncludeObjectsEditor_Load(object sender, EventArgs e)
        {
            // The right list is filled before the left one because included() checks against these
            // items; null entries are skipped.
            ToListBox.Items.Clear();
            if (objectsTo != null)
                foreach (object o in objectsTo)
                    if (o != null)
                        ToListBox.Items.Add(o);
            FromListBox.Items.Clear();
            if (objectsFrom != null)
                foreach (object o in objectsFrom)
                    if (o != null && !included(o))
                        FromListBox.Items.Add(o);
        }

        /// <summary>
        /// Compares by ToString text, not by reference, so two different objects that show the same
        /// text count as one.
        /// </summary>
        private bool included(object o)
        {
            foreach (object t in ToListBox.Items)
                if (t.ToString().Equals(o.ToString()))
                    return true;
            return false;
        }

        private static void move(ListBox from, ListBox to)
        {
            // The selection is copied first because removing items from from.Items would change
            // SelectedItems while it is being enumerated.
            List<object> sel = new List<object>();
            foreach (object o in from.SelectedItems)
                sel.Add(o);
            foreach (object o in sel)
            {
                from.Items.Remove(o);
                to.Items.Add(o);
            }
        }

        private void AddButton_Click(object sender, EventArgs e)
        {
            move(FromListBox, ToListBox);
        }

        private void RemoveButton_Click(object sender, EventArgs e)
        {
            move(ToListBox, FromListBox);
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            // Replaces objectsTo with a new array in list order; Cancel never reaches this code,
            // so objectsTo stays as it was passed in.
            objectsTo = new object[ToListBox.Items.Count];
            ToListBox.Items.CopyTo(objectsTo, 0);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
