using System;
using System.Linq;
using System.Xml.Linq;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Annotation tied to a floor by the name stored in Piano. In schematic views it behaves as a
    /// single point; in other views its 2D shape is always an area.
    /// </summary>
    public class zenlelixAnnotation : zenlelixProduct
    {
        public zenlelixAnnotation(zenlelixComponent component) : base(component, 0)
        {
        }

        public zenlelixAnnotation(zenlelixComponent component, int index) : base(component, index)
        {
        }

        /// <summary>
        /// init runs only when bInit is true. The other two constructors never call it.
        /// </summary>
        public zenlelixAnnotation(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        /// <summary>
        /// Holds the floor's Nome, not a reference. getObjPiano resolves it by name each time it is
        /// called.
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Piano su cui è posizionato l'elemento")]
        [Category("B) Posizione")]
        public string Piano
        {
            get => getVarS("Piano");
            set => setVar("Piano", value);
        }
        public zenlelixObject getObjPiano()
        {
            return component.getObject(400,"Nome", Piano);
        }

        public override string find(object sender,string varname,string value)
        {
            // Picking returns the chosen object's Nome, or an empty string when the list editor
            // returns nothing.
            if (varname.Equals("Piano"))
            {
                zenlelixObject obj = zenlelixActionCommand.SelectByListEditor(component,this, "Seleziona elemento", 400, "", true);
                return !object.Equals(obj, null) ? obj.getVarS("Nome") : "";
            }
            else
                return base.find(sender, varname, value);
        }

        /// <summary>
        /// Only the schematic view moves the element as a single point. Every other view keeps the
        /// base behaviour.
        /// </summary>
        public override void moveLocation(zenlelixDrawMode mode, double dx, double dy)
        {
            if (mode.drawmode != zenlelixDrawMode.DRAW_SCHEMA)
            {
                base.moveLocation(mode, dx, dy);

                return;
            }
            //Move point
            zenlelixRappresentazionePunto.moveLocation(this, mode, dx, dy);
        }

        /// <summary>
        /// The geometry kind is read for "schema" in schematic views and for "pianta" in all
        /// others. An unknown kind returns false and nothing is created.
        /// </summary>
        public override bool newGraphObject(zenlelixObject.zenlelixNewObjectRequest req)
        {
            IEdsCADView view = req.view as IEdsCADView;
            string graphType = "pianta";
            if (view.getDrawMode()==zenlelixDrawMode.DRAW_SCHEMA)
                graphType= "schema";

            if (getGeometryType(graphType).Equals("puntuale"))
            {
                return zenlelixRappresentazionePunto.newGraphObject(this, req);
            }
            else if (getGeometryType(graphType).Equals("lineare"))
            {
                return zenlelixRappresentazioneMultiLinea.newGraphObject(this, req);
            }
            else if (getGeometryType(graphType).Equals("areale"))
            {
                return zenlelixRappresentazioneArea.newGraphObject(this, req);
            }
            return false;
        }

        public override bool setLocation(zenlelixDrawMode mode, double[] X, double[] Y, double[] Z, ref zenlelixObject.zenlelixNewObjectRequest req, int index)
        {
            // Points arrive in view coordinates. The base point of the view's object is subtracted
            // from X and Y so they are stored relative to it. Z passes through unchanged, and Y
            // must be at least as long as X.
            zenlelixObjectLink olink = new zenlelixObjectLink(mode.view.getZenlelixObject());
            zenlelixObject obj = olink.getZenlelixObject(component);
            if (obj != null)
            {
                point3D basep = obj.getBasePoint();
                for (int i = 1; i <= X.Length; i++)
                {
                    X[i - 1] = X[i - 1] - basep.x;
                    Y[i - 1] = Y[i - 1] - basep.y;
                }

                bool b = zenlelixRappresentazioneArea.setLocation(this, mode, X, Y, Z, false);
                // Piano is updated only after the area is accepted. On failure it keeps its
                // previous value.
                if (b)
                {
                    zenlelixObject drawobject = component.getDrawObject(mode.view);
                    if (mode.drawmode == zenlelixDrawMode.DRAW_PIANTA)
                    {
                        if (drawobject.zenlelixType() == 400) Piano = drawobject.getVarS("Nome");
                    }
                    else if (mode.drawmode == zenlelixDrawMode.DRAW_SCHEMA)
                    {
                        // In a plant schematic, the first point's Y is matched against the Z field
                        // of the type 400 list. If nothing matches, Piano keeps its value.
                        if (drawobject.isSubClassOf("selbeZa.zenlelixImpianto"))
                        {
                            zenlelixObject _impianti = component.getObject(400);
                            if (_impianti != null)
                            {
                                zenlelixObject obj2 = _impianti.selectObject("Z", Y[0]);
                                if (obj2 != null) Piano = obj2.getVarS("Nome");
                            }
                        }
                        else if (drawobject.zenlelixType() == 400)
                        {
                            Piano = drawobject.getVarS("Nome");
                        }
                    }

                    return b;
                }
            }
            return false;
        }

        /// <summary>
        /// Single-point placement stores X and Y for the current draw mode only, and it always
        /// reports success.
        /// </summary>
        public override bool setLocation(zenlelixDrawMode mode, double X, double Y, double Z, ref zenlelixObject.zenlelixNewObjectRequest req, int index)
        {
            zenlelixObject obj = component.getDrawObject(mode.view);
            zenlelixRifInfo rif = getRif(obj);
            setX(mode.drawmode, X);
            setY(mode.drawmode, Y);

            if (mode.drawmode == zenlelixDrawMode.DRAW_PIANTA)
            {
                if (obj.zenlelixType() == 400) Piano = obj.getVarS("Nome");
            }
            else if (mode.drawmode == zenlelixDrawMode.DRAW_SCHEMA)
            {

                if (obj.isSubClassOf("selbeZa.zenlelixImpianto"))
                {
                    zenlelixObject _impianti = component.getObject(400);
                    if (_impianti != null)
                    {
                        zenlelixObject obj2 = _impianti.selectObject("Z", Y);
                        if (obj2 != null) Piano = obj2.getVarS("Nome");
                    }
                }
                else if (obj.zenlelixType() == 400)
                {
                    Piano = obj.getVarS("Nome");
                }

            }

            return true;
        }

        public override zenlelixShape2D getShape2D(zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            if (mode.drawmode != zenlelixDrawMode.DRAW_SCHEMA)
            {
                return zenlelixRappresentazioneArea.getShape2D(this, mode, rif);
            }
            else
            {
                return zenlelixRappresentazionePunto.getShape2D(this, mode, rif);
            }
        }

        public override zenlelixShape3D getShape3D(zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            // Without a tipologia there is no 3D shape. draw skips a null shape.
            if (object.Equals(getTipologia(), null)) return null;

            zenlelixShape3D shape = new zenlelixShape3D();

            // The points are copied so that the offsets below leave coords untouched.
            point3D[] sorg = new point3D[coords.Length];
            for (int i = 1; i <= sorg.Length; i++) sorg[i - 1] = new point3D(coords[i - 1].x, coords[i - 1].y, coords[i - 1].z);

            // Iterating in reverse shifts sorg[0] last, so every other point is offset by the
            // original first point. For example, (5,2),(8,2),(8,6) become (0,0),(3,0),(3,4).
            foreach (point3D p in sorg.Reverse())
            {
                p.x -= sorg[0].x;
                p.y -= sorg[0].y;
            }
            

            double z = 0;
            shape.makePolylineXY(sorg, z, true, true, true);


            // The final position is the reference plus the element's own X, Y and Z in this mode.
            // With no reference, the shape stays relative to its first point.
            if (!object.Equals(rif, null)) shape.translate(rif.x + getX(mode.drawmode), rif.y + getY(mode.drawmode), rif.z + getZ(mode.drawmode));
            shape.setTooltip(this.getTooltip(mode));
            shape.setLink(zenlelixType(), ID);

            return shape;
        }

        public override void draw(zenlelixDrawMode mode)
        {
            zenlelixObject obj = component.getDrawObject(mode.view);

            // The layer is created if needed and made current. The previous layer is restored at
            // the end.
            mode.view.addLayer(getLayerName(mode), zenlelixColor.foreground, 0, true);
            string savelayer = mode.view.changeLayer(getLayerName(mode));

            zenlelixRifInfo rifInfo = null;
            if (mode.drawmode == zenlelixDrawMode.DRAW_PIANTA)
            {
                // coords is loaded on the first draw and reused on later draws.
                if (coords == null) coords = loadCoords(mode.drawmode);
                if (coords == null) return;

                zenlelixObject _piani = component.getObject(400);
                if (_piani != null)
                {
                    // The reference x and y come from the last object in the type 400 list. Only z
                    // is taken from the RifZCopertura of the floor named by Piano.
                    zenlelixObject piano = _piani.selectLastObject();
                    rifInfo = getRif(piano);
                    rifInfo.z = _piani.selectValueObjectByName("RifZCopertura", Piano);
                }
                zenlelixShape2D shape = getShape2D(mode, rifInfo);
                if (!object.Equals(shape, null)) shape.draw(mode.cadView());
            }
            else if (mode.drawmode == zenlelixDrawMode.DRAW_3D_VIEW)
            {
                if (coords == null) coords = loadCoords(mode.drawmode);
                if (coords == null) return;

                rifInfo = getRif(obj);
                // The check is an exact type-name match, so only a view showing a zenlelixPiano
                // raises z. The rise is the element floor's quota_pc plus h; for example, 3.0 +
                // 0.3 adds 3.3.
                if (obj.GetType().Name.Equals("zenlelixPiano"))
                {
                    zenlelixObject objPiano = getObjPiano();
                    if (!object.Equals(objPiano, null))
                    {
                        rifInfo.z += objPiano.getVarD("quota_pc") + objPiano.getVarD("h");
                    }
                }

                zenlelixShape3D shape = getShape3D(mode, rifInfo);
                if (!object.Equals(shape, null)) shape.drawSolid(mode.cadView());
            }
            else if (mode.drawmode == zenlelixDrawMode.DRAW_SCHEMA)
            {
                rifInfo = getRif();

                zenlelixShape2D shape = getShape2D(mode, rifInfo);
                if (!object.Equals(shape, null)) shape.draw(mode.cadView());
            }

            mode.view.changeLayer(savelayer);
        }
    }
}
