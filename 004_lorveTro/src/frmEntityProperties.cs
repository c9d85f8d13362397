/*
 * Shows an object's public properties in a PropertyGrid that fills the window and edits them in
 * place. Callers assign SelectedObject, which reads and writes the grid's own property. The
 * fixed-size window opens centred on its parent and has no taskbar button.
 */
using System.Windows.Forms;

namespace lorveTro
{
    /// <summary>
    /// Proprieta' delle entita' del disegno (o del documento) in una griglia modificabile
    /// </summary>
    public class frmEntityProperties : Form
    {
        private PropertyGrid grid;

        public frmEntityProperties()
        {
            grid = new PropertyGrid();
            grid.Dock = DockStyle.Fill;
            Controls.Add(grid);
            Text = "Proprietà";
            Width = 360;
            Height = 480;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
        }

        public object SelectedObject
        {
            get { return grid.SelectedObject; }
            set { grid.SelectedObject = value; }
        }
    }
}
