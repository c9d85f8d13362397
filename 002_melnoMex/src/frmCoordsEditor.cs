/*
 * Shows the vertex coordinates of one object, found in component by ot_type and objID, in a grid
 * scaled for display. On OK the grid is parsed back, unscaled, stored with saveCoords and the
 * views are refreshed. The caller must set component and the public fields before the form loads,
 * and csiObj, set in Load, links the two handlers.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
    /// <summary>
    /// Coordinate dei vertici di un oggetto (loadCoords / saveCoords del disegno 0): le distanze
    /// sono mostrate per scala_distanze e le quote per scala_quote, nelle unità dim_distanze e
    /// dim_quote; su OK tornano divise per le stesse scale.
    /// </summary>
    public partial class frmCoordsEditor : Form
    {
        public csiComponent component = null;
        public int ot_type = 0;
        public int objID = 0;
        public bool b3D = false;
        public double scala_distanze = 1;
        public double scala_quote = 1;
        public string dim_distanze = "";
        public string dim_quote = "";

        private csiObject csiObj = null;

        public frmCoordsEditor()
        {
            InitializeComponent();
        }

        private void frmCoordsEditor_Load(object sender, EventArgs e)
        {
            csiObj = component.getObject(ot_type, "ID", objID.ToString());
            // With no matching object the grid stays empty, the title and headers keep their
            // designer text, and OK returns without closing.
            if (csiObj == null)
                return;
            Text = "Coordinate " + csiObj.objectName() + " <" + csiObj.getName() + ">";
            XColumn.HeaderText = "X [" + dim_distanze + "]";
            YColumn.HeaderText = "Y [" + dim_distanze + "]";
            ZColumn.HeaderText = "Z [" + dim_quote + "]";
            // In 2D the Z column is only hidden, and its values are still filled in.
            ZColumn.Visible = b3D;
            CoordsDataGridView.Rows.Clear();
            point3D[] pts = csiObj.loadCoords(0);
            if (pts != null)
                foreach (point3D p in pts)
                    CoordsDataGridView.Rows.Add(p.x * scala_distanze, p.y * scala_distanze, p.z * scala_quote);
        }

        private static bool read(DataGridViewCell c, out double v)
        {
            v = 0;
            // Parsing follows the current culture's decimal separator, and an empty cell gives
            // false.
            return c.Value != null && double.TryParse(c.Value.ToString(), NumberStyles.Float, CultureInfo.CurrentCulture, out v);
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            if (csiObj == null)
                return;
            System.Collections.Generic.List<point3D> pts = new System.Collections.Generic.List<point3D>();
            foreach (DataGridViewRow row in CoordsDataGridView.Rows)
            {
                if (row.IsNewRow)
                    continue;
                // z starts at 0 because in 2D its read is never attempted, so 2D points are saved
                // with z equal to 0.
                double x, y, z = 0;
                if (!read(row.Cells[0], out x) || !read(row.Cells[1], out y) || (b3D && !read(row.Cells[2], out z)))
                {
                    // The first bad row stops everything: nothing is saved, the form stays open,
                    // and the row number shown starts at 1.
                    MessageBox.Show("Coordinate non valide alla riga " + (row.Index + 1).ToString(), Text);
                    return;
                }
                // Dividing reverses the display scaling, so 1500 with scala_distanze 1000 gives
                // back 1.5.
                pts.Add(new point3D(x / scala_distanze, y / scala_distanze, z / scala_quote));
            }
            csiObj.saveCoords(0, pts.ToArray());
            component.UpdateViews(csiObj);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
