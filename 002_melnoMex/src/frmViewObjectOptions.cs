using System;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
    /// <summary>
    /// Opzioni di visualizzazione di un oggetto: le proprietà di viewObjectOptions (o, senza
    /// opzioni, dell'oggetto stesso); su OK la vista (o il modello) ridisegna l'oggetto.
    /// </summary>
    public partial class frmViewObjectOptions : Form
    {
        public csiObject csiObj = null;
        public object viewObjectOptions = null;
        public IEdsView view = null;

        public frmViewObjectOptions()
        {
            InitializeComponent();
        }

        private void frmViewObjectOptions_Load(object sender, EventArgs e)
        {
            if (csiObj != null)
                Text = "Opzioni " + csiObj.objectName() + " <" + csiObj.getName() + ">";
            DataPropertyGrid.SelectedObject = viewObjectOptions != null ? viewObjectOptions : csiObj;
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            if (view != null)
                view.RefreshView(csiObj);
            else if (csiObj != null)
                csiObj.component.UpdateViews(csiObj);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
