using System;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
    /// <summary>
    /// Messaggi del modello (component.messages): il doppio clic apre
    /// l'oggetto del messaggio, o il documento se il messaggio ne porta uno.
    /// </summary>
    public partial class frmMessageList : Form
    {
        public csiComponent component = null;

        public frmMessageList()
        {
            InitializeComponent();
        }

        private void frmMessageList_Load(object sender, EventArgs e)
        {
            LinkListBox.Items.Clear();
            if (component != null)
                foreach (csiObjectMsgLink o in component.messages)
                    LinkListBox.Items.Add(o);
            if (LinkListBox.Items.Count == 0)
                LinkListBox.Items.Add("Non ci sono messaggi da segnalare");
        }

        /// <summary>
        /// A link opens its object through action 199, a doc opens in the internal text editor,
        /// as in frmCalculate.
        /// </summary>
        private void LinkListBox_DoubleClick(object sender, EventArgs e)
        {
            csiObjectMsgLink obj = LinkListBox.SelectedItem as csiObjectMsgLink;
            if (obj == null)
                return;
            if (obj.isLink())
            {
                csiObject g = obj.getCsiObject(component);
                if (!Object.Equals(g, null))
                    component.ExecuteAction(this, 199, g.csiType(), g.ID, "");
            }
            else if (obj.isDoc())
                csiActionCommand.ShowInternalTextEditor(component, this, obj.doc);
        }

        private void CloseButton__Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
