using System;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
    /// <summary>
    /// Procedura guidata dell'oggetto: i dati del wizard (getWizardData) si impostano nella
    /// griglia delle proprietà e su OK tornano all'oggetto con setWizardData.
    /// </summary>
    public partial class frmWizardTerrain : Form
    {
        public csiObject csiObj = null;
        private object data = null;

        public frmWizardTerrain()
        {
            InitializeComponent();
        }

        private void frmWizardTerrain_Load(object sender, EventArgs e)
        {
            if (csiObj == null)
                return;
            Text = "Procedura guidata " + csiObj.objectName() + " <" + csiObj.getName() + ">";
            data = csiObj.getWizardData();
            DataPropertyGrid.SelectedObject = new edsWizardFields(data);
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            if (csiObj != null && data != null)
                csiObj.setWizardData(data);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
