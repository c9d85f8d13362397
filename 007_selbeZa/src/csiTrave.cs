/*
 * Represents a beam that belongs to a floor (Piano) and runs from (X, Y) to (X2, Y2), with its
 * cross-section taken from the tipologia's Forma2D. The rotation derived from the endpoints drives
 * the plan corners, the 3D solid and section checks. The floor supplies the reference frame and
 * the solid's height. draw chooses by drawmode between a plan shape, a solid and a section
 * outline, and can redraw only changed beams. newGraphObject starts interactive placement of a new
 * beam on its parent floor.
 */
using selbeZa;
using System;
using System.ComponentModel;
using System.Data;  //used for dataTable

namespace selbeZa
{
    public class csiTrave : csiBuildingElement
    {
        /// <summary>
        /// Holds three positions. The first is the default that csiTraveCA.Posizione falls back to,
        /// and the same array fills its drop-down.
        /// </summary>
        public static string[] _ListofTipoPosizione = { "estradossata", "a spessore", "intradossata" };

        public csiTrave(csiComponent component) : base(component, 0) { }

        public csiTrave(csiComponent component, Int32 index) : base(component, index) { init(); }

        public csiTrave(csiComponent component, Int32 index, Boolean bInit) : base(component, index)
        {
            if (bInit)
                init();
        }

        /// <summary>
        /// Copies the fields of the object the component returns for this type, then assigns a new
        /// name. The name is set after the copy so the copy cannot overwrite it. csiType is
        /// virtual, so subclasses copy and name by their own type.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
        }

        /// <summary>
        /// After base setup it runs the floor check, since beams are tied to a floor by name.
        /// </summary>
        public override void init()
        {
            base.init();
            csiEdificio.checkPiani(component);
        }
        public override string objectName()
        {
            return "Trave";
        }
        public override string objectListName()
        {
            return "Travi";
        }
        public override Int32 csiType()
        {
            return 403;
        }
        public override Int32 csiParent()
        {
            return 400;
        }
        /// <summary>
        /// The beam's Piano is matched against the parent's Nome, the same pair getPiano uses for
        /// its lookup.
        /// </summary>
        public override String[] csiParentRelation()
        {
            String[] s = { "Piano", "Nome" };
            return s;
        }
        public override String[] getSubLayers()
        {
            String[] s = { "Tipologia" };
            return s;
        }
        public override int getIcon(int mode)
        {
            return 544;
        }
        /// <summary>
        /// The second value is 30 when there is no tipologia, otherwise the section's length in
        /// metres.
        /// </summary>
        public override double[] getBlockInsert(int drawmode)
        {
            Double l = 30;
            csiTipologia t = this.getTipologia();
            if (!Object.Equals(t, null))
                l = t.Forma2D.getLunghezza(uSdM_L.m);
            return new Double[] { 1, l, 0 };
        }
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The source must be a csiTrave or a subclass, or this cast throws.
            csiTrave t = (csiTrave)csiObj;
            Piano = t.Piano;
            X = t.X;
            Y = t.Y;
            X2 = t.X2;
            Y2 = t.Y2;

        }
        public override string getTooltip(csiDrawMode drawmode)
        {
            csiTipologia t = getTipologia();
            String s = Nome;
            s += "\r\n";
            // Width and height are printed with up to two decimals, for example 0.3x0.5.
            s += t.Forma2D.Tipo + " " + Larghezza.ToString("0.##") + "x" + H.ToString("0.##");
            return s;
        }
        public override csiRifInfo getRif()
        {
            csiPiano p = getPiano();
            // Falls back to the inherited reference when the beam's floor name matches no floor.
            if (p != null)
                return getPiano().getChildRif();
            return base.getRif();
        }
        public override bool checkSection(csiSection section)
        {
            // True when the cosine of the rotation difference is below 0.001, that is, when the
            // difference lies between about 89.94° and 270.06°. Example: a beam at 0 and a section
            // at π/2 give cos ≈ 0, so true; equal angles give 1, so false.
            Double d = Math.Abs(getRotZ() - section.rotZ);
            return Math.Cos(d) < 0.001;
        }

        /// <summary>
        /// Returns the four plan corners of the beam. They form a rectangle of beam length by
        /// section depth L, built in local axes, rotated by getRotZ and placed at the first point.
        /// </summary>
        public override point3D[] loadCoords(int drawmode)
        {
            Double Lunghezza = Math.Sqrt(Math.Pow(getX2(drawmode) - getX(drawmode), 2) + Math.Pow(getY2(drawmode) - getY(drawmode), 2));
            Double L = getTipologia().Forma2D.getLunghezza(uSdM_L.m);
            if (L == 0)
                L = 0.4; //altezza trave = 40cm
            Double Rot = getRotZ();
            Double x = 0;
            Double y = 0;
            // The first letter of the alignment sets where the local axis lies within the depth.
            // With "c" the depth runs from -L/2 to L/2, for example -0.2 to 0.2 when L = 0.4. With
            // "d" the depth lies wholly on the negative side, and with "s" wholly on the positive
            // side. Any other letter behaves like "s".
            if (AllineamentoSezione[0] == 'c')
            {
                y = -L / 2;
            }
            else if (AllineamentoSezione[0] == 'd')
            {
                y = -L;
            }
            else if (AllineamentoSezione[0] == 's')
            {
                y = 0;
            }
            point3D pt = getPoint(0);
            point3D[] p = new point3D[4];
            p[0] = geometry.trasformCoords(pt, Rot, new point3D(x, y, 0));
            p[1] = geometry.trasformCoords(pt, Rot, new point3D(x + Lunghezza, y, 0));
            p[2] = geometry.trasformCoords(pt, Rot, new point3D(x + Lunghezza, y + L, 0));
            p[3] = geometry.trasformCoords(pt, Rot, new point3D(x, y + L, 0));
            return p;
        }
        /// <summary>
        /// Returns the angle of the axis from (X, Y) to (X2, Y2) via Atan2, so (0,0) to (3,3) gives
        /// π/4. When X2 equals X it returns π/2 without looking at Y.
        /// </summary>
        public override Double getRotZ()
        {
            if ((X2 - X) != 0)
                return Math.Atan2(Y2 - Y, X2 - X);
            return Math.PI / 2;
        }

        /// <summary>
        /// Any unit other than cm returns the value unchanged, in the metres that Larghezza yields.
        /// </summary>
        public virtual Double getlarghezza(uSdM_L u)
        {
            if (u == uSdM_L.cm)
                return Larghezza * 100;
            return Larghezza;
        }
       
        public csiPiano getPiano()
        {
           return (csiPiano)component.getObject(csiParent(), "Nome", Piano);
        }
        /// <summary>
        /// Computes inclinations from the beam rotation with both slope arguments set to zero.
        /// </summary>
        public Double[] calcInclinazioni()
        {
           Double[] incl= geometry.calcInclinazioniPianoInclinato(this.getRotZ(), 0, 0);

            return incl;
        }
        
        public override csiShape2D getShape2D(csiDrawMode drawmode, csiRifInfo rif)
        {
            return csiRappresentazioneArea.getShape2D(this, drawmode, rif);
        }
        /// <summary>
        /// Returns null when there is no tipologia. The shape is rotated about Z before it is
        /// translated, so it turns about its local origin. It is then raised by floor height minus
        /// section width; for example, h = 3 and width 0.5 give 2.5. Without a reference it is not
        /// moved at all.
        /// </summary>
        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            csiPiano piano = getPiano();
            csiTipologia tipologia = getTipologia();
            if (Object.Equals(tipologia, null))
                return null;
            Double larghezza = tipologia.Forma2D.getLarghezza(uSdM_L.m);
            Double lunghezza = getLunghezza(mode.drawmode);
            Double hTrave = this.getPiano().h - larghezza;
            csiShape3D 
            shape = tipologia.getShape3D(mode, null);
            shape.setTooltip(getTooltip(mode));
            shape.setLink(csiType(), ID);
            if (getRotZ() != 0)
                shape.rotateZ(getRotZ());
            if (!Object.Equals(rif, null))
                shape.translate(rif.x + getX(0), rif.y + getY(0), rif.z + getZ(0) + hTrave);
            return shape;
        }
       
        /// <summary>
        /// A disabled beam draws nothing. In only-modified mode an unchanged beam stops after its
        /// layers are made. A changed beam first removes its old link so it is not drawn twice.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            if (Disabilitato)
                return;
            _tipologia = getTipologia();
            component.makeLayers(mode.view, this);
            if (mode.bOnlyModified && !UpdateDraw)
                return;
            if (mode.bOnlyModified && UpdateDraw)
                mode.view.removeLink(csiType(), ID);
            csiObject drawObject = component.getDrawObject(mode.view);
            if (mode.drawmode == 0)//disegno piano
            {
                csiRifInfo rif = getRif(drawObject);
                csiShape2D shape = getShape2D(mode, rif);
                if (!Object.Equals(shape, null))
                    shape.draw(mode.cadView());
            }
            else if (mode.drawmode == 1)//disegno solido
            {
                csiShape3D shape = getShape3D(mode, getRif(drawObject));
                if (!Object.Equals(shape, null))
                    shape.drawSolid(mode.cadView());
            }
            else if (mode.drawmode == 2)
            {
                // Draws the section outline as a rectangle of section length by width at x = rif.x
                // + X. It uses the floor's reference unless the mode supplies one. The pen width
                // is saved before the polyline and restored after it.
                csiRifInfo rif = getRif(getPiano());
                if (!Object.Equals(mode.rif, null))
                    rif = mode.rif;
                csiTipologia t = getTipologia();
                mode.view.setTooltip(objectName() + Nome);
                mode.view.setLink(csiType(),ID);
                 
                Double penW = mode.cadView().getPenWidth();
                mode.cadView().polyline3DStart(csiColor.byLayer, "//", 4);
                mode.cadView().polyline3DAdd(rif.x + getX(0) + 0, 0, 0);
                mode.cadView().polyline3DAdd(rif.x + getX(0) + t.Forma2D.getLunghezza(uSdM_L.m), 0, 0);
                mode.cadView().polyline3DAdd(rif.x + getX(0) + t.Forma2D.getLunghezza(uSdM_L.m), t.Forma2D.getLarghezza(uSdM_L.m), 0);
                mode.cadView().polyline3DAdd(rif.x + getX(0) + 0, t.Forma2D.getLarghezza(uSdM_L.m), 0);
                mode.cadView().polyline3DEnd(true);
                mode.cadView().setPenWidth(penW);
            }
        }
        /// <summary>
        /// Starts command 9 on the view with a new default beam of this type whose Piano is the
        /// parent's name. The parent defaults to the view's draw object. Returns false when
        /// switchCommand gives back a non-null result, true otherwise.
        /// </summary>
        public override Boolean newGraphObject(csiNewObjectRequest req)
        {
            if (Object.Equals(req.objParent, null))
                req.objParent = component.getDrawObject(req.view as IEdsCADView);
            csiActionCommand cmd;
            cmd = new csiActionCommand();
            cmd.cmd = 9;
            cmd.target = req.view;
            cmd.csiObj = component.getObject(csiType(), 0);
            cmd.csiObj.createDataRow();
            cmd.csiObj.setDefault();
            cmd.csiObj.setVar("Piano", req.objParent.getVarS("Nome"));
            cmd.ot_type = csiType();
            cmd.component = this.component;
            if (!Object.Equals(component.switchCommand(req.view, cmd), null))
                return false;
            return true;
        }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [Description("Larghezza")]
        [Category("C) Geometria")]
        public Double Larghezza
        {
            // With a tipologia it returns the Forma2D length in metres without storing it. Without
            // one it stores 0 in Larghezza and returns what setVarD returns.
            get
            {
                Double d = 0;
                csiTipologia t = getTipologia();
                if (!Object.Equals(t, null))
                    return d = t.Forma2D.getLunghezza(uSdM_L.m);
                return setVarD("Larghezza", d);
            }
        }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [Description("Altezza")]
        [Category("C) Geometria")]
        public Double H
        {
            // Always stores the Forma2D width, or 0 without a tipologia, in H and returns
            // setVarD's result.
            get
            {
                Double d = 0;
                csiTipologia t = getTipologia();
                if (!Object.Equals(t, null))
                    d = t.Forma2D.getLarghezza(uSdM_L.m);
                return setVarD("H", d);
            }
        }

        /// <summary>
        /// The RefKey choices begin with c, d and s, the letters that loadCoords tests.
        /// </summary>
        [Description("Allineamento sezione")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(1, "centro;destra/inferiore;sinistra/superiore")]
        public String AllineamentoSezione
        {
            get
            {
                // Reads the stored value, with the first entry of the shared alignment list as the
                // fallback.
                return this.getCheckString("AllineamentoSezione", lists._ListofTipoAllineamentoLinea[0]);
            }
            set
            {
                setVar("AllineamentoSezione", value);
                // Setting UpdateDraw makes the next only-modified draw rebuild this beam.
                UpdateDraw = true;
            }
        }



        /// <summary>
        /// Provides a closed drop-down: a property named Piano gets the floor list, and any other
        /// property gets null.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Piano"))
                    return new TypeConverter.StandardValuesCollection(csiEdificio._ListofPiani);
                return null;
            }
        }
    }
}
