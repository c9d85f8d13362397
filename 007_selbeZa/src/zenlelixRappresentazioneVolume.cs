/*
 * Builds the 3D shape for volume objects. The element's stored coordinates for the draw mode are
 * copied and extruded to the element's extrusion height. The colour comes from the style's
 * Colore3D, or the foreground colour when there is none. getVolume returns zero for any input.
 */
using selbeZa;

namespace selbeZa
{
    /// <summary>
    /// classe per la rappresentazione degli oggetti di tipo Volume
    /// </summary>
    public class csiRappresentazioneVolume : csiRappresentazioneArea
    {
        /// <summary>
        /// costruttore
        /// </summary>
        /// <param name="elem">elemento di riferimento</param>
        public csiRappresentazioneVolume(csiObject elem)
            : base(elem)
        {
        }
        #region draw

        public static csiShape3D getShape3D(csiProduct elem, csiDrawMode mode, csiRifInfo rif)
        {
            point3D[] _points = elem.loadCoords(mode.drawmode);
            if (_points == null) return null;
            // The extrusion receives fresh point3D copies rather than the loaded instances; a null
            // load returns no shape.
            point3D[] points = new point3D[_points.Length];
            for (int i = 1; i <= points.Length; i++)
                points[i - 1] = new point3D(_points[i - 1].x, _points[i-1].y,_points[i-1].z);
            csiShape3D shp = new csiShape3D();
            //processa gli stili di rappresentazione
            shp.color = csiColor.foreground;
            csiStile _s = elem.component.getStile(elem.Stile);
            if (_s != null && _s.Colore3D != null)
            {
                shp.color = _s.Colore3D;
            }
            shp.setLink(elem.csiType(), elem.ID);

            double alt = elem.getAltezzaEstrusione();
            shp.makeSolidoEstruso(points, alt, "");

            // The shape is moved only when a reference is given, by the reference origin plus the
            // first point.
            if (rif != null) shp.translate(rif.x + points[0].x, rif.y + points[0].y, rif.z + points[0].z);
            shp.setTooltip(elem.getTooltip(mode));
            shp.setLink(elem.csiType(), elem.ID);

            return shp;
        }

        #endregion

        /// <summary>
        /// Yields 0 for null and non-null input alike.
        /// </summary>
        public static double getVolume(point3D[] points)
        {
            if (points == null) return 0;
            
            return 0;
        }
    }
}
