using System;
using System.ComponentModel;
using System.Collections.Generic;

namespace selbeZa
{
    /// <summary>
    /// Construction element tied to a floor by name. Subclasses supply inner elements and section
    /// or profile drawing; the base versions do nothing.
    /// </summary>
    public class zenlelixBuildingElement : zenlelixElement
    {
        public zenlelixBuildingElement(zenlelixComponent component) : base(component, 0)
        {
        }

        public zenlelixBuildingElement(zenlelixComponent component, int index) : base(component, index)
        {
        }

        public zenlelixBuildingElement(zenlelixComponent component, int index, bool bInit) : base(component, index)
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
        /// These are the inner elements drawn after this one, and the base class has none. Every
        /// entry must be a zenlelixElement, or the loop in draw throws InvalidCastException.
        /// </summary>
        public virtual zenlelixObject[] getElementiInterni()
        {
            List<zenlelixObject> lst = new List<zenlelixObject>();
            return lst.ToArray();
        }

        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Piano su cui è posizionato l'elemento")]
        [Category("B) Posizione")]
        public string Piano
        {
            get => getVarS("Piano");
            set => setVar("Piano", value);
        }
        /// <summary>
        /// getPiano and getNomePiano both return the stored floor name.
        /// </summary>
        public override string getPiano()
        {
            return Piano;
        }
        
        public string getNomePiano()
        {
            return Piano;
        }

        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Piano"))
            {
                zenlelixObject obj = zenlelixActionCommand.SelectByListEditor(component, this, "Seleziona elemento", 400, "", true);
                return !object.Equals(obj, null) ? obj.getVarS("Nome") : "";
            }
            else
                return base.find(sender, varname, value);
        }

        /// <summary>
        /// The source must be a zenlelixBuildingElement. Any other type throws InvalidCastException
        /// after base.copyFrom has already run.
        /// </summary>
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);

            zenlelixBuildingElement obj = (zenlelixBuildingElement)zenlelixObj;
            Piano = obj.Piano;
        }
        /// <summary>
        /// Membership is by name only: an ordinal, case-sensitive comparison of the floor's Nome
        /// with Piano.
        /// </summary>
        public override bool isInPiano(zenlelixObject piano)
        {
            return piano.getVarS("Nome").Equals(Piano);
        }

        public virtual zenlelixObject getObjPiano()
        {
            return component.getObject(400, "Nome", Piano);
        }
        /// <summary>
        /// The base class has no vano. Subclasses may override this.
        /// </summary>
        public virtual zenlelixObject getObjVano()
        {
            return null;
        }

        public virtual void drawSezione(zenlelixDrawMode mode)
        {
        }

        public virtual void drawProfilo(zenlelixDrawMode mode)
        {
        }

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
        /// Map views use the "mappa" geometry type. A linear geometry becomes a multi-line or a
        /// single line depending on isMultiline.
        /// </summary>
        public override bool newGraphObject(zenlelixObject.zenlelixNewObjectRequest req)
        {
            string graphType = "pianta";
            IEdsCADView view = req.view as IEdsCADView;
            if (view.getDrawMode() == zenlelixDrawMode.DRAW_SCHEMA)
                graphType = "schema";
            else if (view.getDrawMode() == zenlelixDrawMode.DRAW_MAP_VIEW)
                graphType = "mappa";

            if (getGeometryType(graphType).Equals("puntuale"))
            {
                return zenlelixRappresentazionePunto.newGraphObject(this, req);
            }
            else if (getGeometryType(graphType).Equals("lineare"))
            {
                if (isMultiline())
                    return zenlelixRappresentazioneMultiLinea.newGraphObject(this, req);
                else
                    return zenlelixRappresentazioneLinea.newGraphObject(this, req);
            }
            else if (getGeometryType(graphType).Equals("areale"))
            {
                return zenlelixRappresentazioneArea.newGraphObject(this, req);
            }
            return false;
        }

        /// <summary>
        /// Points are made relative to the view object's base point, as with annotations. Only
        /// areal and linear geometries are accepted; a point geometry returns false and Piano is
        /// left untouched.
        /// </summary>
        public override bool setLocation(zenlelixDrawMode mode, double[] X, double[] Y, double[] Z, ref zenlelixObject.zenlelixNewObjectRequest req, int index)
        {
            zenlelixObjectLink olink = new zenlelixObjectLink(mode.view.getZenlelixObject());
            zenlelixObject drawobject = olink.getZenlelixObject(component);
            if (drawobject != null)
            {
                point3D basep = drawobject.getBasePoint();
                for (int i = 0; i < X.Length; i++)
                {
                    X[i] -= basep.x;
                    Y[i] -= basep.y;
                }

                bool b = false;
                if (getGeometryType(zenlelixObject.getGraphType(mode.drawmode)).Equals("areale"))
                    b = zenlelixRappresentazioneArea.setLocation(this, mode, X, Y, Z, false);
                else if (getGeometryType(zenlelixObject.getGraphType(mode.drawmode)).Equals("lineare"))
                    b = zenlelixRappresentazioneMultiLinea.setLocation(this, mode, X, Y, Z, false);
                // The floor is updated only when the representation accepted the points.
                if (b)
                {
                    zenlelixObject obj = component.getDrawObject(mode.view);
                    if (mode.drawmode == zenlelixDrawMode.DRAW_PIANTA)
                    {
                        if (obj.zenlelixType() == 400) Piano = obj.getVarS("Nome");
                    }
                    else if (mode.drawmode == zenlelixDrawMode.DRAW_SCHEMA)
                    {
                        //posiziona elemento su piano
                        if (obj.isSubClassOf("selbeZa.zenlelixImpianto"))
                        {
                            zenlelixObject _impianti = component.getObject(400);
                            if (_impianti != null)
                            {
                                // The first point's Y is matched against Z in the type 400 list.
                                // No match leaves Piano unchanged.
                                zenlelixObject _piano = _impianti.selectObject("Z", Y[0]);
                                if (_piano != null) Piano = _piano.getVarS("Nome");
                            }
                        }
                        else if (obj.zenlelixType() == 400)
                        {
                            Piano = obj.getVarS("Nome");
                        }
                    }

                    return b;
                }
            }
            return false;
        }

        /// <summary>
        /// Stores X and Y for the current draw mode only and always returns true.
        /// </summary>
        public override bool setLocation(zenlelixDrawMode mode, double X, double Y, double Z, ref zenlelixObject.zenlelixNewObjectRequest req, int index)
        {
            zenlelixObject drawobject = component.getDrawObject(mode.view);
            zenlelixRifInfo rif = getRif(drawobject);

            setX(mode.drawmode, X);
            setY(mode.drawmode, Y);

            if (mode.drawmode == zenlelixDrawMode.DRAW_PIANTA)
            {
                if (drawobject.zenlelixType() == 400) Piano = drawobject.getVarS("Nome");
            }
            else if (mode.drawmode == zenlelixDrawMode.DRAW_SCHEMA)
            {
                //posiziona elemento su piano
                if (drawobject.isSubClassOf("selbeZa.zenlelixImpianto"))
                {
                    zenlelixObject _impianti = component.getObject(400);
                    if (_impianti != null)
                    {
                        zenlelixObject _piano = _impianti.selectObject("Z", Y);
                        if (_piano != null) Piano = _piano.getVarS("Nome");
                    }
                }
                else if (drawobject.zenlelixType() == 400)
                {
                    Piano = drawobject.getVarS("Nome");
                }

            }

            return true;
        }

        /// <summary>
        /// The geometry kind is resolved for the graph type of the draw mode. An unknown kind gives
        /// null, and draw then skips the shape.
        /// </summary>
        public override zenlelixShape2D getShape2D(zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            string graphType = zenlelixObject.getGraphType(mode.drawmode);

            if (getGeometryType(graphType).Equals("puntuale"))
            {
                return zenlelixRappresentazionePunto.getShape2D(this, mode, rif);
            }
            else if (getGeometryType(graphType).Equals("lineare"))
            {
                return zenlelixRappresentazioneMultiLinea.getShape2D(this, mode, rif);
            }
            else if (getGeometryType(graphType).Equals("areale"))
            {
                return zenlelixRappresentazioneArea.getShape2D(this, mode, rif);
            }
            return null;
        }

        /// <summary>
        /// In 3D, an areal element is drawn as a volume rather than a flat area.
        /// </summary>
        public override zenlelixShape3D getShape3D(zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            string graphType = zenlelixObject.getGraphType(mode.drawmode);

            if (getGeometryType(graphType).Equals("puntuale"))
            {
                return zenlelixRappresentazionePunto.getShape3D(this, mode, rif);
            }
            else if (getGeometryType(graphType).Equals("lineare"))
            {
                return zenlelixRappresentazioneMultiLinea.getShape3D(this, mode, rif);
            }
            else if (getGeometryType(graphType).Equals("areale"))
            {
                return zenlelixRappresentazioneVolume.getShape3D(this, mode, rif);
            }
            return null;
        }

        public override void draw(zenlelixDrawMode mode)
        {
            zenlelixObject drawobject = component.getDrawObject(mode.view);

            mode.view.addLayer(getLayerName(mode), zenlelixColor.foreground, 0, true);
            string savelayer = mode.view.changeLayer(getLayerName(mode));

            zenlelixRifInfo rifInfo = null;
            if (mode.drawmode == zenlelixDrawMode.DRAW_PIANTA)
            {
                // Unlike annotations, coordinates are reloaded on every draw, so changes to the
                // stored coordinates appear on the next redraw.
                coords = loadCoords(mode.drawmode);
                if (coords == null) return;

                // When the floor is not found, rifInfo stays null and the shape is built without a
                // reference.
                zenlelixObject _piani = getObjPiano();
                if (_piani != null)
                {
                    zenlelixObject piano = _piani.selectLastObject();
                    rifInfo = getRif(piano);
                    rifInfo.z = _piani.selectValueObjectByName("RifZCopertura", Piano);
                }

                zenlelixShape2D shape = getShape2D(mode, rifInfo);
                if (shape != null) shape.draw(mode.cadView());
            }
            else if (mode.drawmode == zenlelixDrawMode.DRAW_3D_VIEW)
            {
                coords = loadCoords(mode.drawmode);
                if (coords == null) return;

                zenlelixObject _piano = getObjPiano();
                if (_piano != null)
                {
                    zenlelixObject piano = _piano.selectLastObject();
                    rifInfo = getRif(piano);
                    rifInfo.z = _piano.selectValueObjectByName("RifZCopertura", Piano);
                }

                zenlelixShape3D shape = getShape3D(mode, rifInfo);
                if (shape != null) shape.drawSolid(mode.cadView());
            }
            else if (mode.drawmode == zenlelixDrawMode.DRAW_SECTION_VIEW)
            {
                drawProfilo(mode);
            }
            else if (mode.drawmode == zenlelixDrawMode.DRAW_VERTICAL_SECTION_VIEW)
            {
                drawSezione(mode);
            }
            else if (mode.drawmode == zenlelixDrawMode.DRAW_SCHEMA)
            {
                rifInfo = getRif();
                zenlelixShape2D shape = getShape2D(mode, rifInfo);
                if (!object.Equals(shape, null)) shape.draw(mode.cadView());
            }

            // Set before the inner elements draw so they receive this element as parent. Each
            // inner element is drawn only if its canDraw allows the current mode.
            mode.parent = this;
            zenlelixObject[] objs = getElementiInterni();
            if (objs != null)
            {
                foreach (zenlelixElement el in objs)
                {
                    if (el.canDraw(mode))
                        el.draw(mode);
                }
            }

            mode.view.changeLayer(savelayer);
        }
    }
}
