/*
 * Defines a column that belongs to a storey (Piano) and takes its cross-section from a Tipologia.
 * Its height and elevation come from that storey, and its plan position and rotation are offsets
 * relative to the storey's reference frame. setDefault seeds a new column by copying another
 * stored column of the same type and naming it, and newGraphObject starts the interactive insert
 * command for it. The drawing code builds a 2D or 3D shape from the section, then places it on a
 * layer named after the object.
 */
using System;

using System.ComponentModel;

namespace selbeZa
{
    public class csiPilastro : csiElement
    {
        /// <summary>
        /// Offers the building's storey names as a closed drop-down for Piano.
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
                if (context.PropertyDescriptor.Name.Equals("Piano")) return new StandardValuesCollection(csiEdificio._ListofPiani);
                else
                    return null;
            }
        }

        public csiPilastro(csiComponent component)
            : base(component, 0)
        {
        }

        public csiPilastro(csiComponent component, int index)
            : base(component, index)
        {
            // init also calls csiEdificio.checkPiani, which refreshes the storey list behind the
            // Piano drop-down.
            init();
        }

        public csiPilastro(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // Copies values from the object the component returns for this type, then replaces the
            // name copied there with the component's next free name. This order matters, because
            // copyFrom sets Nome to the ID.
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
        }

        public override void init()
        {
            base.init();
            csiEdificio.checkPiani(component);                       
        }

        public override void copyFrom(csiObject csiObj)
        {
            // The cast throws InvalidCastException when the source is not a csiPilastro.
            csiPilastro csiRef = (csiPilastro)csiObj;

            Nome = ID.ToString();
            Piano = csiRef.Piano;
            // The copy is shifted by 1 in X and Y so it is not drawn exactly on top of its source.
            X = csiRef.X + 1;
            Y = csiRef.Y + 1;
            setRotZ(csiRef.getRotZ());

            Tipologia = csiRef.Tipologia;
        }

        public override string objectName() { return "Pilastro"; }
        public override string objectListName() { return "Pilastri"; }
        public override int csiType() { return 402; }
        public override int csiParent() { return 400; }
        /// <summary>
        /// Links a column to its parent storey by matching this object's Piano to the storey's
        /// Nome.
        /// </summary>
        public override string[] csiParentRelation() { return new string[] { "Piano", "Nome" }; }
        public override string getBlockRef(int drawnum)
        {
            return component.getBlocksPath() + "PilastroR.dwg";
        }

        public override int getIcon(int mode)
        {
            if (mode == 1)
                return 509;
            else
                return 527;
        }

        public override string getTooltip(csiDrawMode mode) { return "Pilastro " + Nome; }

        public csiPiano getPiano()
        {
            // Looks up the storey whose Nome equals Piano. getRif and getVolume dereference the
            // result without a null check.
            return (csiPiano)component.getObject(csiParent(), "Nome", Piano);
        }

        public override csiRifInfo getRif()
        {
            return getPiano().getChildRif();
        }

        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert)
                if (component.getDataCount(csiType(), "Nome", Nome) > 0) return csiCheck.getFalse("Nome già utilizzato");
            // An empty name always fails. The duplicate-name check runs only on insert, so editing
            // an existing column does not flag its own name.
            if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");

            return csiCheck.getTrue();
        }

        public override double getVolume()
        {
            // Storey height times section length times width, both measured in metres. For
            // example, 3 × 0.3 × 0.5 gives 0.45.
            return getPiano().h * getTipologia().Forma2D.getLunghezza(uSdM_L.m) * getTipologia().Forma2D.getLarghezza(uSdM_L.m);
        }

        public override double getLunghezza(int drawmode)
        {
            return getPiano().h;
        }

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiTipologia tip = getTipologia();
            // A column without a tipologia has no 2D shape, and draw then skips it.
            if (tip == null) return null;

            csiShape2D o = tip.getShape2D(mode, null);
            o.setTooltip(getTooltip(mode));
            o.setLink(csiType(), ID);

            // The shape is first moved to the reference origin plus the column's X,Y offset, and
            // then rotated when RotZ is non-zero.
            if (rif != null) o.translate(rif.x + X, rif.y + Y);
            if (getRotZ() != 0.0) o.rotate(component.getAlfaTXT(getRotZ()));
            return o;
        }

        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            csiPiano p = getPiano();
            csiTipologia tip = getTipologia();
            double h3D = p.h;

            csiShape3D o = tip.getShape3D(mode, null);
            o.setTooltip(getTooltip(mode));
            o.setLink(csiType(), ID);

            if (rif != null) o.translate(rif.x + X, rif.y + Y, rif.z + Z);
            return o;
        }

        public override void draw(csiDrawMode mode)
        {
            csiObject p = component.getDrawObject(mode.view);
            mode.view.addLayer(objectName(), csiColor.foreground, 0, true);
            // The previous layer is kept and restored at the end, so drawing a column does not
            // change the view's active layer.
            string old = mode.view.changeLayer(objectName());

            // drawmode 0 draws the plan outline and 1 draws the solid. Other modes draw nothing.
            if (mode.drawmode == 0)
            {
                csiRifInfo rif = getRif(p);
                csiShape2D sh = getShape2D(mode, rif);
                if (sh != null) sh.draw(mode.cadView());
            }
            else if (mode.drawmode == 1)
            {
                csiShape3D sh = getShape3D(mode, getRif(p));
                if (sh != null) sh.drawSolid(mode.cadView());
            }
            mode.view.changeLayer(old);
        }

        public override bool newGraphObject(csiNewObjectRequest req)
        {
            // Without an explicit parent, the storey currently shown in the view becomes the
            // parent.
            if (req.objParent == null) req.objParent = component.getDrawObject(req.view as IEdsCADView);

            csiActionCommand c = new csiActionCommand();
            c.cmd = 8;
            c.target = req.view;
            c.csiObj = component.getObject(csiType(), 0);            
            // Prepares a fresh record with defaults and the parent storey's name before command 8
            // is handed to the view.
            c.csiObj.createDataRow();
            c.csiObj.setDefault();
            c.csiObj.setVar("Piano", req.objParent.getVarS("Nome"));
            c.ot_type = csiType();
            c.component = component;


            // Returns false when switchCommand returns a non-null value, and true otherwise.
            if (component.switchCommand(req.view, c) != null) return false;

            return true;
        }

        [Description("Piano"), Category("B) Posizione"), RefKey(2, "Piano.Nome"), TypeConverterAttribute(typeof(objStringConverter))]
        public string Piano
        {
            // Returns an empty string while the storey list is null or empty. Otherwise it passes
            // the first storey as the default to getCheckString.
            get { if (!ReferenceEquals(csiEdificio._ListofPiani, null) && csiEdificio._ListofPiani.Length>0) return getCheckString("Piano", csiEdificio._ListofPiani[0]); else return ""; }
            set { setVar("Piano", value); }
        }
    }
}
