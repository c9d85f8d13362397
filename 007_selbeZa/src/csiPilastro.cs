/*
 * Column element tied to a floor by the floor's name (Piano), with X and Y relative to that
 * floor's reference point, a Z rotation, and a Tipologia that gives its section shape. Height and
 * volume come from the floor height. setDefault copies the previous column, offsets it and gives
 * it a fresh name. draw builds a 2D or 3D shape from the section, moved to the floor reference, on
 * a layer named after the object. newGraphObject prepares a default column on the parent floor and
 * hands it to the component as an insert command.
 */
using System;
using csiParameter;
using System.ComponentModel;
using NTC18;

namespace selbeZa
{
    public class csiPilastro : csiElement
    {
        public csiPilastro(csiComponent component) : base(component) { }

        public csiPilastro(csiComponent component, int index) : base(component, index) { init(); }

        public csiPilastro(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        public override void setDefault()
        {
            base.setDefault();
            // copyFrom casts its argument to csiPilastro, so the object returned here must be a
            // column. Nome is set again on the next line because copyFrom fills it with the ID.
            copyFrom(component.getObject(csiType())); // da quello precendente
            Nome = component.getNextName(csiType(), "");
        }

        public override void init()
        {
            base.init();

            csiEdificio.checkPiani(this.component);
        }

        /// <summary>
        /// Moves the copy 1 along X and 1 along Y so it does not sit on the source; a source at (3,
        /// 4) gives (4, 5). Any other object type makes the cast throw InvalidCastException.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            csiPilastro src = (csiPilastro)csiObj;
            Nome = this.ID.ToString();
            Piano = src.Piano;
            X = src.X + 1;
            Y = src.Y + 1;
            setRotZ(src.getRotZ());
            Tipologia = src.Tipologia;
        }

        public override string objectName() { return "Pilastro"; }
        public override string objectListName() { return "Pilastri"; }
        public override int csiType() { return 402; }
        /// <summary>
        /// The parent type and the relation pair, Piano with Nome, link a column to the floor whose
        /// Nome equals this column's Piano; getPiano uses the same lookup.
        /// </summary>
        public override int csiParent() { return 400; }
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

        public override string getTooltip(csiDrawMode mode)
        {
            return "Pilastro " + Nome;
        }

        public csiPiano getPiano()
        {
            return (csiPiano)component.getObject(csiParent(), "Nome", Piano);
        }

        /// <summary>
        /// The column's reference point is the child reference of its floor, so moving the floor
        /// moves its columns.
        /// </summary>
        public override csiRifInfo getRif()
        {
            return getPiano().getChildRif();
        }

        public override csiCheck getCheck(checkMode mode)
        {
            // A duplicate name is rejected only when inserting; an empty name is rejected in every
            // mode.
            if (mode == csiObject.checkMode.insert && component.getDataCount(this.csiType(), "Nome", Nome) > 0)
                return csiCheck.getFalse("Nome già utilizzato");
            if (Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");

            return csiCheck.getTrue();
        }

        public override double getVolume()
        {
            // Volume is floor height × section length × section width, all in metres; h = 3, 0.3 ×
            // 0.5 gives 0.45 m^3.
            double h = getPiano().h;
            return h * getTipologia().Forma2D.getLunghezza(uSdM_L.m) * getTipologia().Forma2D.getLarghezza(uSdM_L.m);
        }

        public override double getLunghezza(int drawmode)
        {
            return getPiano().h;
        }

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiTipologia tip = getTipologia();
            // Without a Tipologia there is no shape, and draw then skips the column.
            if (tip == null)
                return null;

            csiShape2D p = tip.getShape2D(mode, null);
            p.setTooltip(getTooltip(mode));
            p.setLink(csiType(), ID);
            if (rif != null)
                p.translate(rif.x + X, rif.y + Y); // già in m
            if (getRotZ() != 0)
                p.rotate(component.getAlfaTXT(getRotZ())); // rotazione

            return p;
        }

        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            csiPiano pi = getPiano();

            csiTipologia tip = getTipologia();
            double h = pi.h;
            csiShape3D p = tip.getShape3D(mode, null);
            p.setTooltip(getTooltip(mode));
            p.setLink(csiType(), ID);
            // Unlike the 2D shape, Z is also added to the reference point here.
            if (rif != null)
                p.translate(rif.x + X, rif.y + Y, rif.z + Z); // già in m

            return p;
        }

        public override void draw(csiDrawMode mode)
        {
            csiObject el = component.getDrawObject(mode.view);
            // Drawing goes on a layer named after the object; the previous layer is saved here and
            // restored at the end.
            mode.view.addLayer(objectName(), csiColor.foreground, 0, true);
            string curLayer = mode.view.changeLayer(objectName());

            // drawmode 0 draws the 2D shape and 1 the 3D solid; any other value draws nothing.
            if (mode.drawmode == 0)
            {
                csiRifInfo rif = getRif(el);
                csiShape2D p = getShape2D(mode, rif);
                if (p != null)
                    p.draw(mode.cadView());
            }
            else if (mode.drawmode == 1)
            {
                csiShape3D p = getShape3D(mode, getRif(el));
                if (p != null)
                    p.drawSolid(mode.cadView());
            }

            mode.view.changeLayer(curLayer);
        }

        // Inserimento di un oggetto NUOVO (che non esiste)
        public override bool newGraphObject(csiNewObjectRequest req)
        {
            // With no parent given, the object being drawn in the view is used, and its Nome
            // becomes the new column's Piano.
            if (req.objParent == null)
                req.objParent = component.getDrawObject(req.view as IEdsCADView);
            csiActionCommand cmd = new csiActionCommand();
            cmd.cmd = 8;
            cmd.target = req.view;
            // The object for type and index 0 is given a new data row and defaults before it is
            // used as the command's object.
            cmd.csiObj = component.getObject(csiType(), 0);
            cmd.csiObj.createDataRow();
            cmd.csiObj.setDefault();
            cmd.csiObj.setVar("Piano", req.objParent.getVarS("Nome"));
            cmd.ot_type = csiType();
            cmd.component = component;
            // Returns true only when switchCommand returns null.
            if (component.switchCommand(req.view, cmd) != null)
                return false;

            return true;
        }

        [Description("Piano")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(2, "Piano.Nome")]
        public string Piano
        {
            get
            {
                // With no floors the getter returns an empty string, which avoids indexing an
                // empty list.
                if (csiEdificio._ListofPiani == null || csiEdificio._ListofPiani.Length == 0)
                    return "";

                return getCheckString("Piano", csiEdificio._ListofPiani[0]);
            }

            set { setVar("Piano", value); }
        }

        class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }

            /// <summary>
            /// The Piano drop-down lists the same floor names as csiEdificio._ListofPiani; any
            /// other property gets no list.
            /// </summary>
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Piano"))
                    return new TypeConverter.StandardValuesCollection(csiEdificio._ListofPiani);
                return null;
            }
        }
    }
}
