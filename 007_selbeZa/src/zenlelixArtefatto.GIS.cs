/*
 * Builds the CAD representations of point-like elements and extruded-volume elements. Point
 * elements pick a drawing block from their style and draw mode, then place it at the element's
 * coordinates plus the reference offset that getRif returns for the view's draw object. Drawing
 * switches to the element's layer and then restores the previous one. Volume elements extrude
 * their stored outline into a solid. Creation requests become action commands passed to the
 * component's switchCommand, and moves update the stored point before a mode-specific sync.
 * trasformShape turns single transform operations into text entries.
 */
namespace selbeZa
{
    using System;
    using System.Collections.Generic;
    using selbeZa;
    using selbeZa.Utility;
    using selbeZa.platform;
    using selbeZa.teleRiscaldamento;
    using selbeZa.platform.reteCongiunzione;
    using System.IO;

    /// <summary>
    /// The static helpers take the product as an argument, while the overrides act on the wrapped
    /// element.
    /// </summary>
    public class csiRappresentazionePunto : csiRappresentazione
    {
        /// <summary>
        /// Block file used when the style assigns no block for the current view. Because it has an
        /// extension, it is taken as a file directly under the blocks path rather than as a block
        /// folder.
        /// </summary>
        public static string defaultBlock = "nodo.dwg";

        public csiRappresentazionePunto(csiObject elem)
            : base(elem) { }

        /// <summary>
        /// A point has no extent, so the X offset is zero for every draw mode.
        /// </summary>
        public override double getDx(csiDrawMode mode)
        {
            return 0d;
        }

        /// <summary>
        /// As with getDx, the Y offset is zero for every mode.
        /// </summary>
        public override double getDy(csiDrawMode mode)
        {
            return 0d;
        }

        /// <summary>
        /// Chooses the command from the request's query text: "Crea da entità" builds command 123
        /// and "Crea da layer" builds command 135, both without an object. Any other query builds
        /// command 8 with a fresh object of the product's type. Returns false when switchCommand
        /// returns a non-null value and true when it returns null.
        /// </summary>
        public static bool newGraphObject(csiProduct elem, csiObject.csiNewObjectRequest req)
        {
            if (req != null && req.query.Equals("Crea da entità"))
            {
                req.ac = new csiActionCommand();
                req.ac.cmd = 123;
                req.ac.target = req.view;
                req.ac.ot_type = elem.csiType();
                req.ac.component = elem.component;
                req.ac.ot_type = elem.csiType();
                req.ac.req = req;
                // The pre-create hook runs only if the new command already carries a csiObj,
                // because this branch does not assign one.
                if (req.ac != null && req.ac.csiObj != null) req.ac.csiObj.onBeforeGraphCreate(req);
                if (!Object.Equals(elem.component.switchCommand(req.view, req.ac), null))
                    return false;
                return true;
            }
            else if (req != null && req.query.Equals("Crea da layer"))
            {
                req.ac = new csiActionCommand();
                req.ac.cmd = 135;
                req.ac.target = req.view;
                req.ac.ot_type = elem.csiType();
                req.ac.component = elem.component;
                req.ac.ot_type = elem.csiType();
                req.ac.req = req;
                if (req.ac != null && req.ac.csiObj != null) req.ac.csiObj.onBeforeGraphCreate(req);
                if (!Object.Equals(elem.component.switchCommand(req.view, req.ac), null))
                    return false;
                return true;
            }
            else
            {
                req.ac = new csiActionCommand();
                req.ac.cmd = 8;
                req.ac.target = req.view;
                // The object gets a data row and its default values before the pre-create hook and
                // switchCommand see it.
                req.ac.csiObj = elem.component.getObject(elem.csiType(), 0);
                req.ac.csiObj.createDataRow();
                req.ac.csiObj.setDefault();
                req.ac.ot_type = elem.csiType();
                req.ac.req = req;
                req.ac.component = elem.component;
                if (req.ac != null && req.ac.csiObj != null) req.ac.csiObj.onBeforeGraphCreate(req);
                if (!Object.Equals(elem.component.switchCommand(req.view, req.ac), null))
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Stores absolute X and Y as offsets from the reference point of the view's draw object.
        /// For example, a reference at (100, 50) and input (130, 80) store (30, 30). Z is stored
        /// unchanged.
        /// </summary>
        public static bool setLocation(csiProduct elem, csiDrawMode mode, double X, double Y, double Z)
        {
            double scale = 1;
            double zscale = 1;
            X = X / scale;
            Y = Y / scale;
            Z = Z / zscale;
            csiObject obj = (csiObject) elem.component.getDrawObject(mode.view);
            csiRifInfo rif = elem.getRif(obj);
            elem.setX(mode.drawmode, X - rif.x / scale);
            elem.setY(mode.drawmode, Y - rif.y / scale);
            elem.setZ(mode.drawmode, Z);
            return true;
        }

        /// <summary>
        /// Uses the same relative storage as the static overload, but through the coordinate array.
        /// Only the first point's X and Y are rewritten, then the array is saved back for the draw
        /// mode. Z and any further points keep their loaded values.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z)
        {
            csiObject obj = (csiObject) elem.component.getDrawObject(mode.view);
            csiRifInfo rif = elem.getRif(obj);
            coords = loadCoords(mode);
            coords[0].x = X[0] - rif.x;
            coords[0].y = Y[0] - rif.y;
            this.saveCoords(mode, coords);
            return true;
        }

        /// <summary>
        /// Shifts the point in the XY plane by (dx, dy), building both points with Z = 0. For
        /// example, (10, 20) moved by (5, -2) becomes (15, 18).
        /// </summary>
        public static void moveLocation(csiProduct elem, csiDrawMode mode, double dx, double dy)
        {
            point3D precPoint = new point3D(elem.getX(mode.drawmode), elem.getY(mode.drawmode), 0d);
            point3D point = new point3D(precPoint.x + dx, precPoint.y + dy, 0d);
            elem.setPoint(mode.drawmode, point);
            // In GISDWG mode updateObjByGIS receives the new point. In CAD2D, updateObjByCAD is
            // called only when isGis() is true. Other modes skip both calls.
            if (mode.drawmode == csiDrawMode.GISDWG)
            {
                elem.updateObjByGIS(point);
            }
            else if (mode.drawmode == csiDrawMode.CAD2D && elem.isGis())
            {
                elem.updateObjByCAD(point);
            }

            // Receives the old and new base points after the mode-specific update.
            elem.OnChangeBasePoint(mode, precPoint, point);
        }

        /// <summary>
        /// Resolves the block file. CAD2D uses the style's plan block and scale, and CAD2DSCH uses
        /// the schema block and scale, each only when the matching view type is "Blocco". Otherwise
        /// the default block is used at scale 1. Returns null for an empty or "(non assegnato)"
        /// name, or for a path that does not exist on disk.
        /// </summary>
        public static csiShape2D getShape2D(csiProduct elem, csiDrawMode mode, csiRifInfo rif)
        {
            csiStile stile = elem.component.getStile(elem.getVarS("Stile"), elem.objectName());
            string blockname = defaultBlock;
            double scale = 1d;

            if (stile != null)
            {
                if (mode.drawmode == csiDrawMode.CAD2D)
                {
                    if (stile.VistaPianta.Equals("Blocco"))
                    {
                        blockname = stile.BloccoPianta;
                        scale = stile.ScalaBloccoPianta;
                    }
                }
                else if (mode.drawmode == csiDrawMode.CAD2DSCH)
                {
                    if (stile.VistaSchema.Equals("Blocco"))
                    {
                        blockname = stile.BloccoSchema;
                        scale = stile.ScalaBloccoSchema;
                    }
                }
            }

            csiShape2D shape = new csiShape2D(elem);
            if (blockname.Equals("") || blockname.Equals("(non assegnato)"))
            {
                return null;
            }
            string blockpath = elem.component.getBlocksPath() + blockname;
            // A name without an extension is a folder of variants. For example, "V" in CAD2D
            // becomes blocks path + V\V.xy.dwg, or V\V.xy.inactive.dwg when the element is
            // disabled. In other modes it becomes V\V.symbol.dwg.
            if (System.IO.Path.GetExtension(blockname).Equals(""))
            {
                if (mode.drawmode == csiDrawMode.CAD2D)
                {
                    if (!elem.Disabilitato)
                        blockpath = elem.component.getBlocksPath() + blockname + "\\" + blockname + ".xy.dwg";
                    else
                        blockpath = elem.component.getBlocksPath() + blockname + "\\" + blockname + ".xy.inactive.dwg";
                }
                else
                {
                    blockpath = elem.component.getBlocksPath() + blockname + "\\" + blockname + ".symbol.dwg";
                }
            }
            if (!File.Exists(blockpath)) return null;
            shape.setBlock(blockpath, scale, scale, 0d, "");
            shape.setTooltip(elem.getTooltip(mode));
            shape.setLink(elem.csiType(), elem.ID);
            if (mode.drawmode == csiDrawMode.CAD2D)
            {
                // Rotation applies only in CAD2D, only when rotation is enabled for "pianta" and
                // the angle is nonzero. It is applied before any translation, so it acts on the
                // untranslated block.
                if (elem.isRotation("pianta") && elem.getRotZ() != 0d) shape.rotate(elem.getRotZ());
            }
            // Placement is the element's position for this draw mode, added to the reference
            // offset when one is given.
            if (rif == null)
            {
                shape.translate(elem.getX(mode.drawmode), elem.getY(mode.drawmode));
            }
            else
            {
                shape.translate(rif.x + elem.getX(mode.drawmode), rif.y + elem.getY(mode.drawmode));
            }
            if (rif != null)
            {
                shape.translate(rif.x + elem.getX(mode.drawmode),
                    rif.y + elem.getY(mode.drawmode));
            }
            return shape;
        }

        /// <summary>
        /// Returns null unless both the typology and the style are found. Box dimensions come from
        /// the style's Forma3D when its Vista3D is "Forma3D". Only the "Cubo" type adds geometry
        /// via makeBoxXY, so any other type returns a shape without a box.
        /// </summary>
        public static csiShape3D getShape3D(csiProduct elem, csiDrawMode mode, csiRifInfo rif)
        {
            csiTipologia tip = elem.getTipologia();
            csiStile stile = elem.component.getStile(elem.Stile);
            if (tip == null || stile == null) return null;
            csiShape3D shape = new csiShape3D();
            shape.setTooltip(elem.getTooltip(mode));
            shape.setLink(elem.csiType(), elem.ID);
            string shape_type = "";
            double len = 0;
            double width = 0;
            double heigth = 0;

            if (stile != null)
            {
                if (stile.Vista3D.Equals("Forma3D") && stile.Forma3D != null)
                {
                    shape_type = stile.Forma3D.Tipo;
                    len = stile.Forma3D.Lunghezza;
                    width = stile.Forma3D.Larghezza;
                    heigth = stile.Forma3D.Altezza;
                }
                // The style's 3D colour is applied whether or not a 3D form was set.
                shape.setColor(stile.Colore3D.Red, stile.Colore3D.Green, stile.Colore3D.Blue);
            }
            else if (tip != null && tip.Forma3D != null)
            {
                shape_type = tip.Forma3D.Tipo;
                len = tip.Forma3D.Lunghezza;
                width = tip.Forma3D.Larghezza;
                heigth = tip.Forma3D.Altezza;
            }
            if (shape_type.Equals("Cubo"))
            {
                shape.makeBoxXY(len, width, heigth);
            }
            shape.translate(rif.x + elem.getX(mode.drawmode),
                        rif.y + elem.getY(mode.drawmode),
                        rif.z + elem.getZ(mode.drawmode));
            return shape;
        }

        /// <summary>
        /// Registers the element's layer and makes it current, then draws the shape if one was
        /// built. Finally it restores the layer that changeLayer returned, so later drawing does
        /// not stay on this element's layer.
        /// </summary>
        public static void draw2D(csiProduct elem, csiDrawMode mode)
        {
            csiObject obj = (csiObject) elem.component.getDrawObject(mode.view);
            string layer = elem.getLayerName(mode);
            mode.view.addLayer(layer, csiColor.foreground, 0, true);
            string slayer = mode.view.changeLayer(layer);
            csiRifInfo rif = elem.getRif(obj);
            csiShape2D shape = elem.getShape2D(mode, rif);
            if (shape != null) shape.draw(mode.cadView());
            mode.view.changeLayer(slayer);
        }

        /// <summary>
        /// Uses the same layer switching as draw2D, but draws the 3D shape as a solid.
        /// </summary>
        public static void draw3D(csiProduct elem, csiDrawMode mode)
        {
            csiObject obj = (csiObject) elem.component.getDrawObject(mode.view);
            string layer = elem.getLayerName(mode);
            mode.view.addLayer(layer, csiColor.foreground, 0, true);
            string slayer = mode.view.changeLayer(layer);
            elem.getRif(obj);
            csiShape3D shape = getShape3D(elem, mode, elem.getRif(obj));
            if (shape != null) shape.drawSolid(mode.cadView());
            mode.view.changeLayer(slayer);
        }

    }

    public class csiRappresentazioneVolume : csiRappresentazioneArea
    {
        #region Costructors
        public csiRappresentazioneVolume(csiObject elem)
            : base(elem) { }
        #endregion

        #region Metodi pubblici
        /// <summary>
        /// Copies the stored outline and extrudes it by getAltezzaEstrusione. When a reference is
        /// given, the solid is moved by the reference plus the first outline point. Returns null
        /// when no coordinates are stored for the mode. The colour is the style's Colore3D if
        /// present, otherwise the foreground colour.
        /// </summary>
        public static csiShape3D getShape3D(csiProduct elem, csiDrawMode mode, csiRifInfo rif)
        {
            point3D[] apoints = elem.loadCoords(mode.drawmode);
            if (apoints == null) return null;
            point3D[] points = new point3D[apoints.Length];
            // The loop counter is one-based and each index is shifted down by one. Building new
            // points keeps the extrusion input separate from the loaded array.
            for (int i = 1; i <= points.Length; i++)
            {
                points[i - 1] = new point3D(apoints[i - 1].x, apoints[i - 1].y, apoints[i - 1].z);
            }
            csiShape3D shape = new csiShape3D();
            shape.color = csiColor.foreground;
            csiStile stile = elem.component.getStile(elem.Stile);
            if (stile != null && stile.Colore3D != null) shape.color = stile.Colore3D;
            shape.setLink(elem.csiType(), elem.ID);
            double heigth = elem.getAltezzaEstrusione();
            shape.makeSolidoEstruso(points, heigth, "");
            if (rif != null)
                shape.translate(rif.x + apoints[0].x, rif.y + apoints[0].y, rif.z + apoints[0].z);
            shape.setTooltip(elem.getTooltip(mode));
            shape.setLink(elem.csiType(), elem.ID);
            return shape;
        }

        public static double getVolume(point3D[] points)
        {
            return 0;
        }

        #endregion

    }

    /// <summary>
    /// Holds one transform. Translate and scale use x, y and z, while the three rotations use
    /// angle. The constructor used decides which fields are set, and the rest stay 0.
    /// </summary>
    public class trasformShape
    {
        private trasformOp op;
        private double x, y, z;
        private double angle;
        public trasformShape(trasformOp op, double x, double y, double z)
        {
            this.op = op;
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public trasformShape(trasformOp op, double angle)
        {
            this.op = op;
            this.angle = angle;
        }

        /// <summary>
        /// Formats the transform as KEY=value. For example, a translate by (1, 2, 3) gives
        /// "TRANSLATE=1;2;3" and rotateZ by 90 gives "ROTATE_Z=90". Numbers use the current
        /// culture's format, and an unmatched op falls back to the type name.
        /// </summary>
        public override string ToString()
        {
            if (this.op == trasformOp.rotateX) return "ROTATE_X=" + this.angle.ToString();
            if (this.op == trasformOp.rotateY) return "ROTATE_Y=" + this.angle.ToString();
            if (this.op == trasformOp.rotateZ) return "ROTATE_Z=" + this.angle.ToString();
            if (this.op == trasformOp.translate) return "TRANSLATE=" + x.ToString() + ";" + y.ToString() + ";" + z.ToString();
            if (this.op == trasformOp.scale) return "SCALE=" + x.ToString() + ";" + y.ToString() + ";" + z.ToString();
            return base.ToString();
        }

        /// <summary>
        /// Maps each transform to its string in list order. An empty list yields null rather than
        /// an empty array.
        /// </summary>
        public static string[] ToStrings(List<trasformShape> _list)
        {
            string[] res = null;
            if (_list.Count > 0)
            {
                res = new string[_list.Count];
                for (int i = 1; i <= _list.Count; i++)
                {
                    res[i - 1] = _list[i - 1].ToString();
                }
            }
            return res;

        }

    }

}
