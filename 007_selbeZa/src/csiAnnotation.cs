/*
 * Represents an annotation placed on a floor, drawn as a point, polyline or area depending on the
 * draw mode and the configured geometry type. The setLocation overloads store the coordinates and
 * then infer the owning floor name (Piano) from the object the view is drawing. Later, draw uses
 * Piano to look up floor heights. Floors are objects of type 400 matched by their Nome variable,
 * so Piano must equal a floor's Nome for getObjPiano and the height lookups to find it. Rendering
 * goes through the shared csiRappresentazione helpers, except getShape3D, which builds a flat
 * polyline itself.
 */
using System;
using System.Linq;


namespace selbeZa
{
    /// ANNOTATION

    public class csiAnnotation : csiProduct
    {
        public csiAnnotation(csiComponent component) : base(component, 0) { }
        public csiAnnotation(csiComponent component, int index) : base(component, index) { }
        public csiAnnotation(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        [System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Description("Piano su cui è posizionato l'elemento"), System.ComponentModel.Category("B) Posizione")]
        public string Piano
        {
            get { return getVarS("Piano"); }
            set { setVar("Piano", value); }
        }


        /// <summary>
        /// Returns the floor (type 400) whose Nome equals Piano; draw in mode 1 adds that floor's
        /// quota_pc and h to the reference height.
        /// </summary>
        public csiObject getObjPiano()
        {
            return component.getObject(400, "Nome", Piano);
        }

        /// <summary>
        /// Grid lookup: for Piano it opens a selection list of floors and returns the chosen
        /// floor's Nome, or an empty string when nothing is picked; every other variable goes to
        /// the base implementation.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Piano"))
            {
                csiObject obj = csiActionCommand.SelectByListEditor(component, this, "Seleziona elemento", 400, "", true);
                if (!object.Equals(obj, null))
                {
                    return obj.getVarS("Nome");
                }
                return "";
            }
            return base.find(sender, varname, value);
        }
       
        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            if (mode.drawmode == 4)
            {
                csiRappresentazionePunto.moveLocation(this, mode, dx, dy);
                return;
            }
            base.moveLocation(mode,dx, dy);
        }

        /// <summary>
        /// The geometry type is read under the key "schema" in draw mode 4 and "pianta" otherwise,
        /// so the same annotation can be a point in the schema and an area in plan. Returns false
        /// for any type other than puntuale, lineare or areale.
        /// </summary>
        public override bool newGraphObject(csiNewObjectRequest req)
        {
            IEdsCADView cad = req.view as IEdsCADView;
            string k = "pianta";
            if (cad.getDrawMode() == 4)
                k = "schema";
            if(getGeometryType(k).Equals("puntuale"))
                return csiRappresentazionePunto.newGraphObject(this, req);
            if (getGeometryType(k).Equals("lineare"))
                return csiRappresentazioneMultiLinea.newGraphObject(this, req);
            if (getGeometryType(k).Equals("areale"))
                return csiRappresentazioneArea.newGraphObject(this, req);
            return false;
        }

        /// <summary>
        /// Multi-point placement shifts the picked coordinates into the frame of the view's linked
        /// object before storing them as an area: with base point (10, 5), vertex (12, 7) becomes
        /// (2, 2). The arrays are changed in place, so the caller sees the shifted values.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiNewObjectRequest req, int index)
        {
            csiObjectLink link = new csiObjectLink(mode.view.getCsiObject());
            csiObject obj = link.getCsiObject(component);
            if (!object.Equals(obj, null))
            {
                point3D bp = obj.getBasePoint();
                for (int i = 1; i <= X.Length; i++)
                {
                    X[i - 1] -= bp.x;
                    Y[i - 1] -= bp.y;
                }
                bool res = csiRappresentazioneArea.setLocation(this, mode, X, Y, Z, false);
                if (res)
                {
                    // Floor inference: in plan (drawmode 0) a drawn floor supplies Piano directly;
                    // in schema (drawmode 4) a drawing of a csiImpianto subclass is mapped to a
                    // floor by matching a vertical coordinate against the floors' Z values.
                    csiObject drawobj = component.getDrawObject(mode.view);
                    if (mode.drawmode == 0)
                    {
                        if (drawobj.csiType() == 400)
                            Piano = drawobj.getVarS("Nome");
                    }
                    else
                        if (mode.drawmode == 4)
                    {
                        if (drawobj.isSubClassOf("selbeZa.csiImpianto"))
                        {
                            csiObject piano = component.getObject(400);
                            if (!object.Equals(piano, null))
                            {
                                // Matches the first vertex's Y, already shifted by the base point,
                                // against the floors' Z variable.
                                csiObject objpiano = piano.selectObject("Z", Y[0]);
                                if (!object.Equals(objpiano, null))
                                    Piano = objpiano.getVarS("Nome");
                            }
                        }
                        else if (drawobj.csiType() == 400)
                            Piano = drawobj.getVarS("Nome");
                    }
                    return res;
                }
            }
            return false;
        }

        /// <summary>
        /// Single-point placement stores X and Y for the current draw mode without any base-point
        /// shift, applies the same floor inference as the array overload, and always returns true.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiNewObjectRequest req, int index)
        {
            csiObject drawobj = component.getDrawObject(mode.view);
            csiRifInfo rif = getRif(drawobj);
            setX(mode.drawmode, X);
            setY(mode.drawmode, Y);
            if (mode.drawmode == 0)
            {
                if (drawobj.csiType() == 400)
                    Piano = drawobj.getVarS("Nome");
            }
            else
                 if (mode.drawmode == 4)
            {
                if (drawobj.isSubClassOf("selbeZa.csiImpianto"))
                {
                    csiObject piano = component.getObject(400);
                    if (!object.Equals(piano, null))
                    {
                        csiObject objpiano = piano.selectObject("Z", Y);
                        if (!object.Equals(objpiano, null))
                            Piano = objpiano.getVarS("Nome");
                    }
                }
                else if (drawobj.csiType() == 400)
                    Piano = drawobj.getVarS("Nome");
            }
            return true;
        }

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            if (mode.drawmode == 4)
                return csiRappresentazionePunto.getShape2D(this, mode, rif);
            return csiRappresentazioneArea.getShape2D(this, mode, rif);
        }
        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            csiTipologia tipologia = getTipologia();
            if (object.Equals(tipologia, null))
                return null;
            csiShape3D shape = new csiShape3D();
            // New point objects are created so that making them relative below leaves coords
            // untouched.
            point3D[] c = new point3D[coords.Length];
            for (int i = 1; i <= c.Length; i++)
                c[i - 1] = new point3D(coords[i - 1].x, coords[i - 1].y, coords[i - 1].z);
            // Points are made relative to the first one in reverse order so c[0] is zeroed last;
            // zeroing it first would leave every other point unchanged. With coords (5, 5) and (8,
            // 9) the result is (0, 0) and (3, 4).
            foreach (point3D pt in c.Reverse())
            {
                pt.x -= c[0].x;
                pt.y -= c[0].y;
            }
            double height = 0;
            shape.makePolylineXY(c, height, true, true, true);
            // Adds back the reference point plus the annotation's own X, Y, Z for this mode;
            // without rif the shape stays relative to its first vertex.
            if (!object.Equals(rif, null))
                shape.translate(rif.x + getX(mode.drawmode), rif.y + getY(mode.drawmode), rif.z + getZ(mode.drawmode));
            shape.setTooltip(getTooltip(mode));
            shape.setLink(csiType(), ID);
            return shape;
        }
        /// <summary>
        /// Draws on the annotation's own layer and switches back to the previous one at the end. In
        /// modes 0 and 1 coordinates are loaded on first use, and nothing is drawn if none can be
        /// loaded.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            csiObject drawObj = component.getDrawObject(mode.view);
            mode.view.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            string oldName = mode.view.changeLayer(getLayerName(mode));
            csiRifInfo rif = null;
            if (mode.drawmode == 0)
            {
                if (coords == null)
                    coords = loadCoords(mode.drawmode);
                if (coords == null)
                    return;
                // In plan the reference comes from the last floor object, with its height replaced
                // by the RifZCopertura value of the floor named by Piano.
                csiObject p = component.getObject(400);
                if (!object.Equals(p, null))
                {
                    csiObject obj = p.selectLastObject();
                    rif = getRif(obj);
                    rif.z = p.selectValueObjectByName("RifZCopertura", Piano);
                }
                csiShape2D obj2d = getShape2D(mode, rif);
                if (!object.Equals(obj2d, null))
                    obj2d.draw(mode.cadView());

            }
            else
                if (mode.drawmode == 1)
            {
                if (coords == null)
                    coords = loadCoords(mode.drawmode);
                if (coords == null)
                    return;
                rif = getRif(drawObj);
                // When the view draws a floor, the reference height is raised by that floor's
                // quota_pc plus h: for 3.0 and 0.3, rif.z grows by 3.3.
                if (drawObj.GetType().Name.Equals("csiPiano"))
                {
                    csiObject piano = getObjPiano();
                    if (!object.Equals(piano, null))
                        rif.z += piano.getVarD("quota_pc") + piano.getVarD("h");
                }
                csiShape3D obj3d = getShape3D(mode, rif);
                if (!object.Equals(obj3d, null))
                    obj3d.drawSolid(mode.cadView());
            }
            else
                if (mode.drawmode == 4)
            {
                rif = getRif();
                csiShape2D obj2d = getShape2D(mode, rif);
                if (!object.Equals(obj2d, null))
                    obj2d.draw(mode.cadView());
            }

            mode.view.changeLayer(oldName);
        }
    }
}
