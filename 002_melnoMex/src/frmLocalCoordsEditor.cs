/*
 * Shows an array of 3D points in a three-column grid, converting each coordinate from unit uIn to
 * uEdit, and on OK parses every row back, converts it from uEdit to uIn and replaces coordinate.
 * Callers set coordinate, bCoord2D and the units before showing the form, since Load reads them
 * once.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
    /// <summary>
    /// Coordinate locali di una serie di punti: i punti arrivano nell'unità uIn e si scrivono
    /// nell'unità uEdit; su OK coordinate torna in uIn. Con bCoord2D la Z non si mostra.
    /// </summary>
    public partial class frmLocalCoordsEditor : Form
    {
        /// <summary>
        /// Static, so the chosen units are shared by every instance and persist between openings.
        /// </summary>
        public static uSdM_L uIn = uSdM_L.m;
        public static uSdM_L uEdit = uSdM_L.m;

        public point3D[] coordinate = null;
        public bool bCoord2D = false;

        public frmLocalCoordsEditor()
        {
            InitializeComponent();
        }

        private void frmLocalCoordsEditor_Load(object sender, EventArgs e)
        {
            XColumn.HeaderText = "X [" + uEdit.ToString() + "]";
            YColumn.HeaderText = "Y [" + uEdit.ToString() + "]";
            ZColumn.HeaderText = "Z [" + uEdit.ToString() + "]";
            // Hidden only; Load still fills the Z cells from p.z.
            ZColumn.Visible = !bCoord2D;
            CoordsDataGridView.Rows.Clear();
            if (coordinate != null)
                foreach (point3D p in coordinate)
                    CoordsDataGridView.Rows.Add(SdM.Convert(uIn, uEdit, p.x), SdM.Convert(uIn, uEdit, p.y), SdM.Convert(uIn, uEdit, p.z));
        }

        private static bool read(DataGridViewCell c, out double v)
        {
            v = 0;
            // False on a null or unparsable cell; parsing follows the user's culture, so "1,5" is
            // accepted where the comma is the decimal separator.
            return c.Value != null && double.TryParse(c.Value.ToString(), NumberStyles.Float, CultureInfo.CurrentCulture, out v);
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            List<point3D> pts = new List<point3D>();
            foreach (DataGridViewRow row in CoordsDataGridView.Rows)
            {
                if (row.IsNewRow)
                    continue;
                // z starts at 0 so that in 2D, where the third cell is never read, each point gets
                // z 0 before conversion.
                double x, y, z = 0;
                if (!read(row.Cells[0], out x) || !read(row.Cells[1], out y) || (!bCoord2D && !read(row.Cells[2], out z)))
                {
                    MessageBox.Show("Coordinate non valide alla riga " + (row.Index + 1).ToString(), Text);
                    return;
                }
                pts.Add(new point3D(SdM.Convert(uEdit, uIn, x), SdM.Convert(uEdit, uIn, y), SdM.Convert(uEdit, uIn, z)));
            }
            // Reached only when every row parsed, so one bad cell leaves coordinate unchanged.
            coordinate = pts.ToArray();
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
