using System;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
    /// <summary>
    /// Importazione dei dati dell'albero (pulsante "Importa dati", visibile quando l'oggetto
    /// può caricare dati esterni).
    /// </summary>
    public partial class frmTreeViewObject
    {
        /// <summary>
        /// Asks for a file with the object's import filter and folder, loads it through
        /// loadExternalData and rebuilds the tree, as the wizards import their typologies.
        /// </summary>
        private void LoadToolStripButton_Click(object sender, EventArgs e)
        {
            if (csiObj == null)
                return;
            openFileDialog1.FileName = "";
            openFileDialog1.Filter = csiObj.getFilterImportData((int)edsMatrButt.MTDefault);
            if (!csiObj.getDefaultImportDataFolder((int)edsMatrButt.MTDefault).Equals(""))
                openFileDialog1.InitialDirectory = csiObj.getDefaultImportDataFolder((int)edsMatrButt.MTDefault);
            openFileDialog1.Title = "Selezionare file da cui importare i dati";
            if (openFileDialog1.ShowDialog() != DialogResult.OK)
                return;
            try
            {
                if (csiObj.loadExternalData(openFileDialog1.FileName))
                    createTree();
            }
            catch (Exception ex)
            {
                csiActionCommand ac = new csiActionCommand(component, this);
                ac.ShowError("Impossibile importare i dati: " + ex.Message);
            }
        }
    }
}
