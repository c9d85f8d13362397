/*
 * Static helpers here build and place a point element on a csiProduct. They route creation
 * requests into action commands, store coordinates relative to the view's reference origin, and
 * move the point by a delta. They also pick a 2D block file or a 3D box from the element's style
 * and draw the result on the element's layer. Behaviour branches on drawmode 0, 4 and 10, which
 * the code's own comments label plan, schema and GIS. getShape2D and getShape3D take the reference
 * from getRif, and draw2D and draw3D then render the shape they return.
 */
using System;
using selbeZa;
using System.IO;

namespace selbeZa
{
    public class csiRappresentazionePunto : csiRappresentazione
    {
        /// <summary>
        /// Used when no style supplies a block. Because it already has an extension, getShape2D
        /// appends it directly to the blocks path.
        /// </summary>
        public static string defaultBlock = "nodo.dwg";

        public csiRappresentazionePunto(csiObject elem) : base(elem)
        {
        }

        /// <summary>
        /// A point has no extent, so it reports no offset in any mode; getDy does the same.
        /// </summary>
        public override double getDx(csiDrawMode mode)
        {
            return 0;
        }

        public override double getDy(csiDrawMode mode)
        {
            return 0;
        }

        /// <summary>
        /// The query text picks one of three commands. "Crea da entità" and "Crea da layer" set up
        /// commands without attaching an object. Any other query fetches an object of the element's
        /// type, creates its data row and applies defaults before the command starts. The result is
        /// false when switchCommand returns a non-null value and true when it returns null.
        /// </summary>
        public static bool newGraphObject(csiProduct elem, csiObject.csiNewObjectRequest req)
        {
            if (req!=null&&req.query.Equals("Crea da entità"))
            {
                req.ac = new csiActionCommand();
                req.ac.cmd = (int)csiActionCommand.csiActionCommandType.CmdAddPointFromObj; /* punto da oggetto */
                req.ac.target = req.view;
                req.ac.ot_type = elem.csiType();
                req.ac.component = elem.component;
                req.ac.ot_type = elem.csiType();
                req.ac.req = req;
                // In these two branches csiObj is never set here, so the onBeforeGraphCreate
                // hook runs only if the new command's constructor supplies an object.
                if (req.ac != null && req.ac.csiObj != null)
                    req.ac.csiObj.onBeforeGraphCreate(req);
                if (!object.Equals(elem.component.switchCommand(req.view, req.ac), null))
                    return false;
                else
                    return true;
            }
            else if (req != null && req.query.Equals("Crea da layer"))
            {
                req.ac = new csiActionCommand();
                req.ac.cmd = (int)csiActionCommand.csiActionCommandType.CmdAddPointFromLayer;
                req.ac.target = req.view;
                req.ac.ot_type = elem.csiType();
                req.ac.component = elem.component;
                req.ac.ot_type = elem.csiType();
                req.ac.req = req;
                if (req.ac != null && req.ac.csiObj != null)
                    req.ac.csiObj.onBeforeGraphCreate(req);
                if (!object.Equals(elem.component.switchCommand(req.view, req.ac), null))
                    return false;
                else
                    return true;
            }            

            else
            {
                req.ac = new csiActionCommand();
                req.ac.cmd = (int)csiActionCommand.csiActionCommandType.CmdAdd; /* punto da query */
                req.ac.target = req.view;
                // The object comes from the component by type with id 0. Its data row is created
                // before setDefault, and onBeforeGraphCreate then sees the prepared object.
                req.ac.csiObj = elem.component.getObject(elem.csiType(), 0);
                req.ac.csiObj.createDataRow();
                req.ac.csiObj.setDefault();
                req.ac.ot_type = elem.csiType();
                req.ac.req = req;
                req.ac.component = elem.component;
                if (req.ac != null && req.ac.csiObj != null)
                    req.ac.csiObj.onBeforeGraphCreate(req);
                if (!object.Equals(elem.component.switchCommand(req.view, req.ac), null))
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// Both scale factors are 1, so the divisions leave the values unchanged. X and Y are
        /// stored relative to the reference origin, and Z is stored as given. Example: X=105 with
        /// rif.x=100 stores 5.
        /// </summary>
        public static bool setLocation(csiProduct elem, csiDrawMode mode, double X, double Y, double Z)
        {
            double SFX = 1;
            double SFY = 1;
            X = X / SFX;
            Y = Y / SFX;
            Z = Z / SFY;
            
            csiObject obj = elem.component.getDrawObject(mode.view);
            csiRifInfo rif = elem.getRif(obj);
            elem.setX(mode.drawmode, (X - rif.x/SFX));
            
            elem.setY(mode.drawmode, (Y -rif.y/SFX));
            elem.setZ(mode.drawmode, (Z));
            return true;
        }
        /// <summary>
        /// Only the first coordinate's x and y are rebased on the reference origin. Z is ignored,
        /// and every other loaded coordinate is saved back unchanged.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z)
        {
            /* CAMBIAMENTO DEL SISTEMA DI RIFERIMENTO DEL PUNTO  */
            csiObject obj = elem.component.getDrawObject(mode.view);
            csiRifInfo rif = elem.getRif(obj);
            coords = loadCoords(mode);
            coords[0].x = X[0] - rif.x;
            coords[0].y = Y[0] - rif.y;
            saveCoords(mode, coords);
            return true;
        }

        #region draw
        /// <summary>
        /// The current X and Y plus the deltas give the new point, with Z forced to 0. Example:
        /// (2,3) moved by dx=1, dy=-1 becomes (3,2,0). In drawmode 10 the GIS update runs; in
        /// drawmode 0 the CAD update runs only for GIS elements. The base-point change hook always
        /// gets both the old and new points.
        /// </summary>
        public static void moveLocation(csiProduct elem, csiDrawMode mode, double dx, double dy)
        {
            point3D original_p = new point3D(elem.getX(mode.drawmode), elem.getY(mode.drawmode),0);
            point3D new_p = new point3D(original_p.x + dx, original_p.y + dy,0);
            elem.setPoint(mode.drawmode, new_p);
            if (mode.drawmode == 10)
            {
                elem.updateObjByGIS(new_p);
            }
            else if (mode.drawmode == 0 && elem.isGis() == true)
            {
                elem.updateObjByCAD(new_p);
            }
          
            elem.OnChangeBasePoint(mode, original_p, new_p);
        }

        public static csiShape2D getShape2D(csiProduct elem, csiDrawMode mode, csiRifInfo rif)
        {
            // The style is looked up by the element's "Stile" variable and object name. Only a
            // style view set to "Blocco" replaces the default block and scale, and drawmode 10
            // keeps the defaults.
            csiStile _s = elem.component.getStile(elem.getVarS("Stile"), elem.objectName());
            string block = defaultBlock;
            double ScalaBlocco = 1;
            if (_s != null)
            {
                // mode pianta
                if (mode.drawmode == 0)
                {
                    if (_s.VistaPianta.Equals("Blocco"))
                    {
                        block = _s.BloccoPianta;
                        ScalaBlocco = _s.ScalaBloccoPianta;
                    }
                }
                // mode schema
                else if (mode.drawmode == 4)
                {
                    if (_s.VistaSchema.Equals("Blocco"))
                    {
                        block = _s.BloccoSchema;
                        ScalaBlocco = _s.ScalaBloccoSchema;
                    }
                }
                // mode gis
                else if (mode.drawmode == 10)
                {
                }
            }
            csiShape2D shp = new csiShape2D(elem);

            // An empty block name or "(non assegnato)" means nothing is drawn.
            if (block.Equals("") || block.Equals("(non assegnato)"))
                return null;
            string path = elem.component.getBlocksPath() + block;
            // A name without an extension is treated as a folder holding variants. Drawmode 0 uses
            // the .xy.dwg file, or .xy.inactive.dwg when the element is disabled; every other mode
            // uses .symbol.dwg. Example: block "valve" in drawmode 0 resolves to blocksPath +
            // "valve\valve.xy.dwg".
            if (Path.GetExtension(block).Equals(""))
            {
                if (mode.drawmode == 0)
                {
                    if (!elem.Disabilitato)
                    {                        
                        path = elem.component.getBlocksPath() + block + "\\" + block + ".xy.dwg";
                    }
                    else
                    {
                        path = elem.component.getBlocksPath() + block + "\\" + block + ".xy.inactive.dwg";
                    }
                }
                else
                {
                    path = elem.component.getBlocksPath() + block + "\\" + block + ".symbol.dwg";
                }
            }
            // A missing file yields null instead of a shape with no block.
            if (!File.Exists(path)) return null;
            shp.setBlock(path, ScalaBlocco, ScalaBlocco, 0, "");

            shp.setTooltip(elem.getTooltip(mode));
            shp.setLink(elem.csiType(), elem.ID);

            // Rotation applies only in drawmode 0, when the element enables rotation for "pianta"
            // and its Z rotation is non-zero.
            if (mode.drawmode == 0 && elem.isRotation("pianta") && !elem.getRotZ().Equals(0))
                shp.rotate(elem.getRotZ());

            // Without a reference the shape goes to the element's own X and Y; with one, the
            // reference origin is added to them.
            if (rif == null) shp.translate(elem.getX(mode.drawmode), elem.getY(mode.drawmode));
            else shp.translate(rif.x + elem.getX(mode.drawmode), rif.y + elem.getY(mode.drawmode));

            if (rif != null)
                shp.translate(rif.x + elem.getX(mode.drawmode), rif.y + elem.getY(mode.drawmode));
            return shp;
        }
        /// <summary>
        /// The result is null unless the element has both a tipologia and a style. The style then
        /// supplies the form, its dimensions and the colour.
        /// </summary>
        public static csiShape3D getShape3D(csiProduct elem, csiDrawMode mode, csiRifInfo rif)
        {
            // verifica che il tipo di prodotto abbia tutti campi di rappresentazione 3d
            csiTipologia _tip = elem.getTipologia();
            csiStile _sty = elem.component.getStile(elem.Stile);
            if (_tip == null || _sty == null) return null;
            csiShape3D shp = new csiShape3D();
            shp.setTooltip(elem.getTooltip(mode));
            shp.setLink(elem.csiType(), elem.ID);

            string sForma = "";
            double dLung = 0.0;
            double dLarg = 0.0;
            double dAlt = 0.0;
            if (_sty != null)
            {
                if (_sty.Vista3D.Equals("Forma3D") && _sty.Forma3D != null)
                {
                    sForma = _sty.Forma3D.Tipo;
                    dLung = _sty.Forma3D.Lunghezza;
                    dLarg = _sty.Forma3D.Larghezza;
                    dAlt = _sty.Forma3D.Altezza;
                }
                shp.setColor(_sty.Colore3D.Red, _sty.Colore3D.Green, _sty.Colore3D.Blue);
            }
            else
                if (_tip != null && _tip.Forma3D != null)
            {
                sForma = _tip.Forma3D.Tipo;
                dLung = _tip.Forma3D.Lunghezza;
                dLarg = _tip.Forma3D.Larghezza;
                dAlt = _tip.Forma3D.Altezza;
            }
            // Only the "Cubo" form builds a box of length, width and height. Any other form makes
            // no geometry call but is still positioned and returned.
            if (sForma.Equals("Cubo"))
                shp.makeBoxXY(dLung, dLarg, dAlt);
            // rif is dereferenced here without a null check, so this path needs a reference.
            shp.translate(rif.x + elem.getX(mode.drawmode), rif.y + elem.getY(mode.drawmode), rif.z + elem.getZ(mode.drawmode));
            return shp;
        }
        /// <summary>
        /// The layer is created if needed and made current, and the shape is drawn on it. The layer
        /// that changeLayer returned is restored afterwards, so later drawing stays on the caller's
        /// layer. A null shape draws nothing.
        /// </summary>
        public static void draw2D(csiProduct elem, csiDrawMode mode)
        {
            csiObject obj = elem.component.getDrawObject(mode.view);
            string lay = elem.getLayerName(mode);
            mode.view.addLayer(lay, csiColor.foreground, 0, true);
            string lay_old = mode.view.changeLayer(lay);
            csiRifInfo rif = elem.getRif(obj);
            csiShape2D shp = elem.getShape2D(mode, rif);
            if (shp != null)
                shp.draw(mode.cadView());
            mode.view.changeLayer(lay_old);
        }
        public static void draw3D(csiProduct elem, csiDrawMode mode)
        {
            csiObject obj = elem.component.getDrawObject(mode.view);
            string lay = elem.getLayerName(mode);
            mode.view.addLayer(lay, csiColor.foreground, 0, true);
            string lay_old = mode.view.changeLayer(lay);
            
           csiRifInfo rif = elem.getRif(obj);
            // The 3D shape is built by this class's static getShape3D, with the reference fetched
            // again from getRif.
            csiShape3D shp = getShape3D(elem,mode,elem.getRif(obj));
            if(shp != null)
            shp.drawSolid(mode.cadView());
            mode.view.changeLayer(lay_old);
        }
        #endregion
    }
}
