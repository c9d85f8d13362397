using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace melnoMex
{
    /// <summary>
    /// Sceglie gli elementi in cui duplicare le righe selezionate di una lista: elements entra con
    /// tutti gli elementi e, su OK, resta con quelli spuntati.
    /// </summary>
    public partial class frmDuplicateElements : Form
    {
        public string[] elements = new string[0];

        public frmDuplicateElements()
        {
            InitializeComponent();
        }

        private void frmDuplicateElements_Load(object sender, EventArgs e)
        {
            ElementsCheckedListBox.Items.Clear();
            foreach (string s in elements)
                ElementsCheckedListBox.Items.Add(s, false);
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            List<string> list = new List<string>();
            foreach (object o in ElementsCheckedListBox.CheckedItems)
                list.Add(o.ToString());
            elements = list.ToArray();
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
