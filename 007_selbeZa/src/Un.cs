using System;
using System.Xml.Linq;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Element category, object type 105. It carries only a description.
    /// </summary>
    public class csiCategoriaElemento : csiObject
    {
        public csiCategoriaElemento(csiComponent component) : base(component, 0)
        {
        }

        public csiCategoriaElemento(csiComponent component, int index) : base(component, index)
        {
        }

        /// <summary>
        /// Singular name and list name shown for this object type.
        /// </summary>
        public override string objectName()
        {
            return "CategoriaElemento";
        }

        public override string objectListName()
        {
            return "Categorie Elemento";
        }

        public override int csiType()
        {
            return 105;
        }


        [Description("Descrizione")]
        public string Descrizione
        {
            get => getVarS("Descrizione");
            set => setVar("Descrizione", value);
        }
    }

    /// <summary>
    /// Chamber element. It adds nothing to csiDistributionFlowElement.
    /// </summary>
    public class csiDistributionChamberElement : csiDistributionFlowElement
    {
        public csiDistributionChamberElement(csiComponent component) : base(component, 0)
        {
        }

        public csiDistributionChamberElement(csiComponent component, int index) : base(component, index)
        {
        }

        public csiDistributionChamberElement(csiComponent component, int index, bool bInit) : base(component, index)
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
    }

    /// <summary>
    /// Plant element tied to a floor by name. It implements ICsiElementoImpianto with neutral
    /// defaults: every property is 0, and there is no next or previous element.
    /// </summary>
    public class csiDistributionElement : csiElement, ICsiElementoImpianto
    {
        public csiDistributionElement(csiComponent component) : base(component, 0)
        {
        }

        public csiDistributionElement(csiComponent component, int index) : base(component, index)
        {
        }

        public csiDistributionElement(csiComponent component, int index, bool bInit) : base(component, index)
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

        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Piano su cui è posizionato l'elemento")]
        [Category("B) Posizione")]
        public string Piano
        {
            get => getVarS("Piano");
            set => setVar("Piano", value);
        }
        public override string getPiano()
        {
            return Piano;
        }

        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Piano"))
            {
                csiObject obj = csiActionCommand.SelectByListEditor(component, this, "Seleziona elemento", 400, "", true);
                return !object.Equals(obj, null) ? obj.getVarS("Nome") : "";
            }
            else
                return base.find(sender, varname, value);
        }

        /// <summary>
        /// The source must be a csiDistributionElement. Any other type throws
        /// InvalidCastException after base.copyFrom has run.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);

            csiDistributionElement obj = (csiDistributionElement)csiObj;
            Piano = obj.Piano;
        }

        /// <summary>
        /// Membership is an ordinal, case-sensitive match of the floor's Nome with Piano.
        /// </summary>
        public override bool isInPiano(csiObject piano)
        {
            return piano.getVarS("Nome").Equals(Piano);
        }

        public csiObject getObjPiano()
        {
            return component.getObject(400, "Nome", Piano);
        }
        public csiObject getObjVano()
        {
            return null;
        }

        public virtual string getNomePiano()
        {
            return Piano;
        }

        /// <summary>
        /// The base value is 0, whatever name, direction or end is asked for.
        /// </summary>
        public virtual double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            return 0;
        }

        /// <summary>
        /// Adds the floor's quota_pc to the stored height. For example, z 0.5 on a floor at 3.0
        /// gives 3.5. With no floor found, z is unchanged.
        /// </summary>
        public virtual point3D getImpiantoPoint(int drawmode)
        {
            point3D p = getPoint(drawmode);
            csiObject _piano = getObjPiano();
            if (_piano != null) p.z += _piano.getVarD("quota_pc");

            return p;
        }

        /// <summary>
        /// null means there is no connected element in that direction.
        /// </summary>
        public virtual ICsiElementoImpianto getImpiantoNext()
        {
            return null;
        }

        public virtual ICsiElementoImpianto getImpiantoPrevious()
        {
            return null;
        }

        /// <summary>
        /// Stores X and Y for the current mode. In plan, only a type 400 view object sets Piano; in
        /// a plant schematic, Y is matched against Z. Always returns true.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiObject.csiNewObjectRequest req, int index)
        {
            csiObject drawobject = component.getDrawObject(mode.view);
            csiRifInfo rif = getRif(drawobject);

            setX(mode.drawmode, X);
            setY(mode.drawmode, Y);

            if (mode.drawmode == csiDrawMode.DRAW_PIANTA)
            {
                if (drawobject.csiType() == 400) Piano = drawobject.getVarS("Nome");
            }
            else if (mode.drawmode == csiDrawMode.DRAW_SCHEMA)
            {

                if (drawobject.isSubClassOf("selbeZa.csiImpianto"))
                {
                    csiObject _impianti = component.getObject(400);
                    if (_impianti != null)
                    {
                        csiObject obj = _impianti.selectObject("Z", Y);
                        if (obj != null) Piano = obj.getVarS("Nome");
                    }
                }
                else if (drawobject.csiType() == 400)
                {
                    Piano = drawobject.getVarS("Nome");
                }

            }

            return true;
        }


        /// <summary>
        /// Points are made relative to the view object's base point and always stored as an area.
        /// Piano changes only when that succeeds.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiObject.csiNewObjectRequest req, int index)
        {
            csiObjectLink olink = new csiObjectLink(mode.view.getCsiObject());
            csiObject drawobject = olink.getCsiObject(component);
            if (drawobject != null)
            {
                point3D basep = drawobject.getBasePoint();
                for (int i = 0; i < X.Length; i++)
                {
                    X[i] -= basep.x;
                    Y[i] -= basep.y;
                }

                bool b = csiRappresentazioneArea.setLocation(this, mode, X, Y, Z, false);
                if (b)
                {
                    csiObject obj = component.getDrawObject(mode.view);
                    if (mode.drawmode == csiDrawMode.DRAW_PIANTA)
                    {
                        if (obj.csiType() == 400) Piano = obj.getVarS("Nome");
                    }
                    else if (mode.drawmode == csiDrawMode.DRAW_SCHEMA)
                    {
                        //posiziona elemento su piano
                        if (obj.isSubClassOf("selbeZa.csiImpianto"))
                        {
                            csiObject _impianti = component.getObject(400);
                            if (_impianti != null)
                            {
                                csiObject _piano = _impianti.selectObject("Z", Y[0]);
                                if (_piano != null) Piano = _piano.getVarS("Nome");
                            }
                        }
                        else if (obj.csiType() == 400)
                        {
                            Piano = obj.getVarS("Nome");
                        }
                    }

                    return b;
                }
            }
            return false;
        }
    }

    public class csiDistributionFlowElement : csiDistributionElement
    {
        /// <summary>
        /// Static, so every flow element in the process shares one counter for automatic schematic
        /// placement. Nothing here resets it.
        /// </summary>
        public static double posLogX = 0;
        public static double posLogY = 0;
        /// <summary>
        /// Choice list for Tipo, shared by all instances. Its first entry is the fallback passed to
        /// getCheckString.
        /// </summary>
        public static string[] _ListofTipo = { "(non assegnato)" };

        public const string _CAT_B_POSIZIONE = "B) Posizione";
        public const string _CAT_D_CALCOLO = "D) Calcolo";

        public csiComponent getComponent() { return component; }

        public csiDistributionFlowElement(csiComponent component) : base(component, 0)
        {
        }

        public csiDistributionFlowElement(csiComponent component, int index) : base(component, index)
        {
        }

        public csiDistributionFlowElement(csiComponent component, int index, bool bInit) : base(component, index)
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

        [Description("Tipo")]
        [Category("A) Generale")]
        [TypeConverterAttribute(typeof(objStringConverter))]
        public string Tipo
        {
            get => getCheckString("Tipo", _ListofTipo[0]);
            set => setVar("Tipo", value);
        }

        /// <summary>
        /// The values are exclusive, so the property grid offers only entries of _ListofTipo and no
        /// free text.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Only Tipo has a list. Any other property gets null.
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                {
                    return new StandardValuesCollection(_ListofTipo);
                }
                else return null;
            }
        }

        /// <summary>
        /// End coordinates default to 0 in the base class.
        /// </summary>
        public virtual double getXe()
        {
            return 0;
        }

        public virtual double getYe()
        {
            return 0;
        }
        /// <summary>
        /// Hooks for subclasses that do nothing here. draw calls createConnessioni with bForce
        /// false.
        /// </summary>
        public virtual void updateConnessioni(csiDrawMode mode)
        {
        }
        public virtual void createConnessioni(csiDrawMode mode, bool bForce)
        {
        }

        /// <summary>
        /// Every view moves the element as a point. In the schematic, the floor is then derived
        /// again from the new position.
        /// </summary>
        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            //Move point
            csiRappresentazionePunto.moveLocation(this, mode, dx, dy);

            if (mode.drawmode == csiDrawMode.DRAW_SCHEMA)
            {
                //posiziona elemento su piano
                csiObject drawobject = component.getDrawObject(mode.view);
                if (drawobject.isSubClassOf("selbeZa.csiImpianto"))
                {
                    csiObject impianti = component.getObject(400);
                    if (impianti != null)
                    {
                        // Uses Y after the move, so a vertical drag in a plant schematic can
                        // change the floor.
                        csiObject piano = impianti.selectObject("Z", getY(mode.drawmode));
                        if (piano != null)
                        {
                            Piano = piano.getVarS("Nome");
                        }
                    }
                }
                else if (drawobject.csiType() == 400)
                {
                    Piano = drawobject.getVarS("Nome");
                }
            }
        }

        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            string graphType = "pianta";
            IEdsCADView view = req.view as IEdsCADView;
            if (view.getDrawMode() == csiDrawMode.DRAW_SCHEMA)
                graphType = "schema";

            if (getGeometryType(graphType).Equals("puntuale"))
            {
                return csiRappresentazionePunto.newGraphObject(this, req);
            }
            else if (getGeometryType(graphType).Equals("lineare"))
            {
                return csiRappresentazioneMultiLinea.newGraphObject(this, req);
            }
            else if (getGeometryType(graphType).Equals("areale"))
            {
                return csiRappresentazioneArea.newGraphObject(this, req);
            }
            return false;
        }

        public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiObject.csiNewObjectRequest req, int index)
        {
            csiObject drawobject = component.getDrawObject(mode.view);
            csiRifInfo rif = getRif(drawobject);

            setX(mode.drawmode, X);
            setY(mode.drawmode, Y);

            if (mode.drawmode == csiDrawMode.DRAW_SCHEMA)

            {
                //posiziona elemento su piano
                drawobject.isSubClassOf("selbeZa.csiImpianto");
                // In the schematic, the floor is looked up from Y whatever object is drawn. In
                // plan, only a type 400 view object sets it.
                csiObject _impianti = component.getObject(400);
                if (_impianti != null)
                {
                    csiObject _piano = _impianti.selectObject("Z", Y);
                    if (_piano != null) Piano = _piano.getVarS("Nome");
                }

            }
            else if (mode.drawmode == csiDrawMode.DRAW_PIANTA)
            {
                if (drawobject.csiType() == 400) Piano = drawobject.getVarS("Nome");
            }

            return true;
        }

        /// <summary>
        /// Always a point shape in 3D, whatever the geometry type.
        /// </summary>
        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            return csiRappresentazionePunto.getShape3D(this, mode, rif);
        }

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            string graphType = csiObject.getGraphType(mode.drawmode);

            if (getGeometryType(graphType).Equals("puntuale"))
            {
                return csiRappresentazionePunto.getShape2D(this, mode, rif);
            }
            else if (getGeometryType(graphType).Equals("lineare"))
            {
                return csiRappresentazioneMultiLinea.getShape2D(this, mode, rif);
            }
            else if (getGeometryType(graphType).Equals("areale"))
            {
                return csiRappresentazioneArea.getShape2D(this, mode, rif);
            }
            return null;
        }

        public override void draw(csiDrawMode mode)
        {
            csiObject drawobject = component.getDrawObject(mode.view);
            string Name = getLayerName(mode);

            mode.view.addLayer(Name, csiColor.foreground, 0, true);
            string savelayer = mode.view.changeLayer(Name);

            if (mode.drawmode == csiDrawMode.DRAW_PIANTA)
            {
                csiRifInfo rif = getRif(drawobject);
                csiShape2D shape = getShape2D(mode, rif);
                if (shape != null) shape.draw(mode.cadView());
            }
            else if (mode.drawmode == csiDrawMode.DRAW_3D_VIEW)
            {
                csiRifInfo rif = getRif(drawobject);
                // The height is raised by the floor's quota_pc. With no floor found, the shape
                // stays at the reference height.
                csiObject _piano = getObjPiano();
                if (_piano != null)
                    rif.z += _piano.getVarD("quota_pc");

                csiShape3D shape = getShape3D(mode, rif);
                if (shape != null) shape.drawSolid(mode.cadView());
            }
            else if (mode.drawmode == csiDrawMode.DRAW_VERTICAL_SECTION_VIEW)
            {
                csiRifInfo rif = getRif(drawobject);

                csiShape2D shape = getShape2D(mode, rif);
                if (shape != null) shape.draw(mode.cadView());
            }
            else if (mode.drawmode == csiDrawMode.DRAW_SCHEMA)
            {
                if (getGeometryType("schema").Equals("puntuale"))
                {
                    // Automatic placement runs only when both X and Y are exactly 0, so an element
                    // placed at the origin is repositioned too. X takes the next shared counter
                    // value, e.g. 1, 2, 3 for successive elements. Y becomes quota_pc + 1, e.g. 4
                    // for a floor at 3. Y stays 0 when Piano names no existing floor.
                    if (getX(mode.drawmode) == 0 && getY(mode.drawmode) == 0)
                    {
                        setX(mode.drawmode, ++posLogX);
                        if (!Piano.Equals(""))
                        {
                            csiObject _piano = getObjPiano();
                            if (_piano != null)
                            {
                                double quota = _piano.getVarD("quota_pc") + 1;
                                setY(mode.drawmode, quota);
                            }
                        }
                    }
                }
                else if (getGeometryType("schema").Equals("lineare"))
                {
                    // A line with fewer than two stored points has no path, so connections are
                    // created before drawing, without forcing.
                    coords = loadCoords(mode.drawmode);
                    if (coords == null || coords.Length < 2)
                    {
                        createConnessioni(mode, false);
                    }
                }

                csiRifInfo rif = getRif(drawobject);
                csiShape2D shape = getShape2D(mode, rif);

                if (shape != null) shape.draw(mode.cadView());
            }
            mode.view.changeLayer(savelayer);
        }
    }

    /// <summary>
    /// Distribution system. It adds nothing to csiSystem.
    /// </summary>
    public class csiDistributionSystem : csiSystem
    {
        public csiDistributionSystem(csiComponent component) : base(component, 0)
        {
        }

        public csiDistributionSystem(csiComponent component, int index) : base(component, index)
        {
        }

        public csiDistributionSystem(csiComponent component, int index, bool bInit) : base(component, index)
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
    }
}
