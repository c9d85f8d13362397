/*
 * Builds the line representation of a product, whose geometry is a pair of endpoints stored in
 * coordinate slot 0, and uses it to create, place, move and draw the element. The static helpers
 * take the product explicitly and work with its reference info (rif) so that positions are stored
 * relative to a reference origin. When drawing, the 2D or 3D shape is built from the element's
 * style and typology and is then drawn on a layer named for the element. The view's previous layer
 * is put back afterwards.
 */
namespace selbeZa
{
    public class csiRappresentazioneLinea : csiRappresentazione
    {
        public csiRappresentazioneLinea(csiObject elem) : base(elem)
        {
        }
        public static void init(csiProduct elem)
        {
            init(elem, null, null);
        }

        /// <summary>
        /// Loads slot 0 and keeps it when it already holds exactly two points. Otherwise, for
        /// example when it is null or holds three points, it is replaced by copies of pt1 and pt2,
        /// and a null argument falls back to the origin.
        /// </summary>
        public static void init(csiProduct elem, point3D pt1, point3D pt2)
        {
            elem.coords = elem.loadCoords((int)0);
            if (elem.coords == null || !(elem.coords.Length == 2))
            {
                elem.coords = new point3D[2];
                if (pt1 != null)
                    elem.coords[0] = new point3D(pt1.x, pt1.y, pt1.z);
                else
                    elem.coords[0] = new point3D(0.0, 0.0, 0.0);
                if (pt2 != null)
                    elem.coords[1] = new point3D(pt2.x, pt2.y, pt2.z);
                else
                    elem.coords[1] = new point3D(0.0, 0.0, 0.0);
                // Saving only happens on this rebuild path, so a valid stored pair is left as it
                // was.
                elem.saveCoords((int)0, elem.coords);
            }
        }

        /// <summary>
        /// Builds an ACTION_NEW command for a fresh object of the element's type and hands it to
        /// switchCommand, with the before and after graph-create hooks run around that call.
        /// </summary>
        public static bool newGraphObject(csiProduct elem, csiObject.csiNewObjectRequest req)
        {
            IEdsCADView view = req.view as IEdsCADView;
            csiObjectLink csiObj = new csiObjectLink(view.getCsiObject());
            csiObject c = csiObj.getCsiObject(elem.component);

            csiActionCommand ac = new csiActionCommand();
            ac.cmd = csiActionCommand.csiAction.ACTION_NEW;
            ac.target = req.view;
            ac.csiObj = elem.component.getObject(elem.csiType(), 0);
            // The data row is created before setDefault runs, so defaults are applied to the new
            // row.
            ac.csiObj.createDataRow();
            ac.csiObj.setDefault();
            ac.ot_type = elem.csiType();
            ac.component = elem.component;
            // Storing the command on the request before onBeforeGraphCreate lets the hooks reach
            // it through req.
            req.ac = ac;

            if (ac != null && ac.csiObj != null)
                ac.csiObj.onBeforeGraphCreate(req);

            // The result is inverted: a non-null return from switchCommand yields false and a null
            // return yields true, and the after hook runs in both cases.
            if (elem.component.switchCommand(req.view, ac) != null)
            {
                if (ac != null && ac.csiObj != null)
                    ac.csiObj.onAfterGraphCreate(req);

                return false;
            }
            else
            {
                if (ac != null && ac.csiObj != null)
                    ac.csiObj.onAfterGraphCreate(req);

                return true;
            }
        }
        /// <summary>
        /// Stores both endpoints relative to the reference origin, and the Z values are not used.
        /// For example, X1 = 10 with rif.x = 4 stores 6.
        /// </summary>
        public static bool setLocation(csiProduct elem, csiDrawMode mode, double X1, double Y1, double Z1, double X2, double Y2, double Z2)
        {
            csiRifInfo rif = elem.getRif();

            elem.setX(mode.drawmode, X1 - rif.x);
            elem.setY(mode.drawmode, Y1 - rif.y);
            elem.setX2(mode.drawmode, X2 - rif.x);
            elem.setY2(mode.drawmode, Y2 - rif.y);
            return true;
        }

        /// <summary>
        /// Only the first point is updated from X[0] and Y[0], made relative to the reference of
        /// the view's draw object. The second point and Z stay as loaded.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z)
        {
            csiObject drawObject = elem.component.getDrawObject(mode.view);
            csiRifInfo rif = elem.getRif(drawObject);

            this.coords = loadCoords(mode);
            this.coords[(int)0].x = X[0] - rif.x;
            this.coords[(int)0].y = Y[0] - rif.y;
            saveCoords(mode, this.coords);
            return true;
        }

        /// <summary>
        /// Shifts the base point by dx and dy with z forced to 0, for example (2,3) with dx = 1 and
        /// dy = -1 becomes (3,2). Both old and new points are then passed to OnChangeBasePoint.
        /// </summary>
        public static void moveLocation(csiProduct elem, csiDrawMode mode, double dx, double dy)
        {
            point3D ptOld = new point3D(
                elem.getX(mode.drawmode),
                elem.getY(mode.drawmode),
                0.0);

            point3D ptNew = new point3D(
                ptOld.x + dx,
                ptOld.y + dy,
                0.0);

            elem.setPoint(mode.drawmode, ptNew);
            elem.OnChangeBasePoint(mode, ptOld, ptNew);
        }

        public static csiShape2D getShape2D(
            csiProduct elem,
            csiDrawMode mode,
            csiRifInfo rif)
        {
            // The default block and a scale of 1 hold unless the style's VistaPianta is "Blocco",
            // in which case the style's plan block and its scale are used.
            csiStile s = elem.component.getStile(
                elem.getVarS("Stile"));

            string block = "puntoCroce.dwg";
            double scale = 1.0;

            if (s != null)
            {

                if (s.VistaPianta.Equals("Blocco"))
                {
                    block = s.BloccoPianta;
                    scale = s.ScalaBloccoPianta;
                }
            }

            csiShape2D shape = new csiShape2D(elem);
            // An empty block name or "(non assegnato)" yields no shape.
            if (block.Equals("") || block.Equals("(non assegnato)"))
                return null;

            string blockPath = elem.component.getBlocksPath() + block;
            // A name without an extension is taken as a folder, so "X" resolves to blocks path +
            // "X\X.xy.dwg". The blocks path is concatenated directly and must already end with a
            // separator.
            if (System.IO.Path.GetExtension(block).Equals(""))
                blockPath = elem.component.getBlocksPath() + block + "\\" +
                                                     block + ".xy.dwg";

            // A missing block file yields null instead of a shape.
            if (!System.IO.File.Exists(blockPath))
                return null;

            shape.setBlock(blockPath, scale, scale, 0.0, "");

            shape.setTooltip(elem.getTooltip(mode));
            shape.setLink(elem.csiType(), elem.ID);

            if (rif == null)
                // Apply translation
                shape.translate(
                        (double)(
                        elem.getX(mode.drawmode)),
                        (double)(elem.getY(mode.drawmode)));
            else
                // Apply translation
                shape.translate(
                        (double)(rif.x +
                        elem.getX(mode.drawmode)),
                        (double)(rif.y +
                        elem.getY(mode.drawmode)));

            if (rif != null)
                // Apply translation
                shape.translate(
                    (double)(rif.x + elem.getX(mode.drawmode)),
                    (double)(rif.y + elem.getY(mode.drawmode)));

            return shape;
        }

        /// <summary>
        /// Returns null when the typology or style is missing. A box is made only when Forma3D is
        /// "Cubo", and in any other case an empty shape is still positioned at the absolute point.
        /// </summary>
        public static csiShape3D getShape3D(
            csiProduct elem,
            csiDrawMode mode,
            csiRifInfo rif)
        {
            point3D absPt = elem.getAbsPoint();
            csiTipologia tipologia = elem.getTipologia();
            csiStile s = elem.component.getStile(elem.Stile);

            if (tipologia == null || s == null)
                return null;

            csiShape3D shape = new csiShape3D();

            shape.setTooltip(elem.getTooltip(mode));
            shape.setLink(elem.csiType(), elem.ID);

            if (tipologia.Forma3D != null &&
                tipologia.Forma3D.Tipo.Equals("Cubo"))
                shape.makeBoxXY(
                    tipologia.Forma3D.Lunghezza,
                    tipologia.Forma3D.Larghezza,
                    tipologia.Forma3D.Altezza);

            shape.translate(
                    //il punto assoluto riferito all'origine assoluta
                    absPt.x,
                    absPt.y,
                    absPt.z);
            return shape;
        }

        /// <summary>
        /// funzione di disegno 2D
        /// </summary>
        public static void draw2D(csiProduct elem, csiDrawMode mode)
        {
            // The layer is created if needed and made current, and the one it replaces is kept so
            // it can be restored once drawing is done.
            csiObject pVistaPianta = elem.component.getDrawObject(mode.view);
            string layer = elem.getLayerName(mode);
            mode.view.addLayer(layer, csiColor.foreground, 0, true);
            string oldLayer = mode.view.changeLayer(layer);

            // gestione riferimenti al volo
            csiRifInfo rif = elem.getRif(pVistaPianta);
            csiShape2D shape =
                elem.getShape2D(mode, rif);
            // A null shape (no block, or the file is missing) simply draws nothing, but the layer
            // is still restored.
            if (!Equals(shape, null))
                shape.draw(mode.cadView());

            mode.view.changeLayer(oldLayer);
        }

        /// <summary>
        /// funzione di disegno 3D
        /// </summary>
        public static void draw3D(csiProduct elem, csiDrawMode mode)
        {
            // Follows the same layer switch-and-restore pattern as draw2D, but draws the 3D shape
            // as a solid.
            csiObject pVistaPianta = elem.component.getDrawObject(mode.view);
            string layer = elem.getLayerName(mode);
            mode.view.addLayer(layer, csiColor.foreground, 0, true);
            string oldLayer = mode.view.changeLayer(layer);

            // gestione riferimenti al volo
            csiRifInfo rif = elem.getRif(pVistaPianta);
            csiShape3D shape =
                getShape3D(elem, mode, elem.getRif(pVistaPianta));
            if (!Equals(shape, null))
                shape.drawSolid(mode.cadView());

            mode.view.changeLayer(oldLayer);
        }
    }
}
