/*
 * Represents a water-network service connection belonging to the territory object (type 515,
 * parent 113), whose field values live in a data row read and written through getVarS, getVarI and
 * setVar. init caches the territory fetched from the component, and both getRif overloads delegate
 * to it, so init must have run before any reference lookup. newGraphObject prepares a fresh
 * default object and hands it to the component as command 24. draw places the shape on a layer
 * named after the object and restores the previous layer afterwards. The tooltip shows the name, a
 * scaled surface and the inhabitants, and find offers a list of type-143 objects for the Pozzetto
 * field.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;

namespace selbeZa
{
    public class zenlelixAllacciamentoAcquedotto : zenlelixProduct
    {
        /// <summary>
        /// Cached territory. It stays null until init runs, so both getRif overloads would throw
        /// NullReferenceException on an object built with the one-argument constructor.
        /// </summary>
        private zenlelixTerritorio territorio = null;
        
        /// <summary>
        /// Builds over index 0 and skips init, so territorio is not set.
        /// </summary>
        public zenlelixAllacciamentoAcquedotto(zenlelixComponent component) : base(component, 0)
        {
        }

        public zenlelixAllacciamentoAcquedotto(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// bInit lets a caller defer init to a later call.
        /// </summary>
        public zenlelixAllacciamentoAcquedotto(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // Copies values from the component's object of this type first, and only then assigns
            // a fresh name, so the copied Nome is replaced.
            copyFrom(component.getObject(zenlelixType()));
            Nome = component.getNextName(zenlelixType(), "");
        }

        public override void init()
        {
            base.init();
            // Type 113 is the same value that zenlelixParent returns.
            territorio = (zenlelixTerritorio)component.getObject(113, 1);
        }
        
        public override string objectName()
        {
            return "AllacciamentoAcquedotto";
        }

        public override string objectListName()
        {
            return "Allacciamenti";
        }

        public override int zenlelixType()
        {
            return 515;
        }

        public override int zenlelixParent()
        {
            return 113;
        }

        public override int getIcon(int mode)
        {
            return 377;
        }

        public override zenlelixRifInfo getRif()
        {
            return territorio.getChildRif();
        }

        public override zenlelixRifInfo getRif(double x, double y)
        {
            return territorio.getChildRif(x, y);
        }

        public override zenlelixCheck getCheck(zenlelixObject.checkMode mode)
        {
            return zenlelixCheck.getTrue();
        }

        /// <summary>
        /// Returns false when switchCommand yields a non-null result and true when it yields null.
        /// </summary>
        public override bool newGraphObject(zenlelixObject.zenlelixNewObjectRequest req)
        {
            zenlelixActionCommand ac = new zenlelixActionCommand();
            ac.cmd = 24;
            ac.target = req.view;
            ac.zenlelixObj = component.getObject(zenlelixType(), 0);
            // The new object gets its own data row and defaults before being named. Nome is set
            // from its integer ID, so ID 42 gives the name "42".
            ac.zenlelixObj.createDataRow();
            ac.zenlelixObj.setDefault();
            ac.zenlelixObj.setVar("Nome", ac.zenlelixObj.getVarI("ID"));
            ac.ot_type = zenlelixType();
            ac.component = component;
            if (!object.Equals(component.switchCommand(req.view, ac), null))
                return false;
            return true;
        }

        public override zenlelixShape2D getShape2D(zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            zenlelixTipologia t = getTipologia();
            // Without a typology no shape is built, and draw then skips drawing.
            if (object.Equals(t, null))
                return null;
            zenlelixShape2D sh = new zenlelixShape2D();          
            sh.setTooltip(getTooltip(mode));
            sh.setLink(this.zenlelixType(), this.ID);
            point3D[] tmp = new point3D[this.coords.Length];
            for (int i = 1; i <= tmp.Length; i++)
                tmp[i - 1] = new point3D(this.coords[i - 1].x, this.coords[i - 1].y, this.coords[i - 1].z);
            // Iterates in reverse so tmp[0] is shifted last. Going forward would zero tmp[0]
            // first, and every other point would then have zero subtracted and stay unchanged.
            foreach (point3D pt in tmp.Reverse<point3D>())
            {
                pt.x -= tmp[0].x;
                pt.y -= tmp[0].y;
            }
            return sh;
        }
        public override string getTooltip(zenlelixDrawMode drawmode)
        {
            // The surface is divided by 10000 and printed without decimals, so 123456 gives
            // "S=12".
            double S = getSuperficie()/10000;
            string msg = "Allacciamento " +Nome+ " (S=" + S.ToString("0")+ " mq/ab=" + Abitanti + ")";
            return msg;
        }

        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);
            // The cast throws InvalidCastException when the source is a different object type.
            zenlelixAllacciamentoAcquedotto Q = (zenlelixAllacciamentoAcquedotto)zenlelixObj;
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Pozzetto")]
        [Category("A) Generale")]
        public string Pozzetto
        {
            get { return getVarS("Pozzetto"); }
            set { setVar("Pozzetto", value); }
        }

        [Description("Abitanti")]
        [Category("A) Generale")]
        public int Abitanti
        {
            get { return getVarI("Abitanti"); }
            set { setVar("Abitanti", value); }
        }

        public override void draw(zenlelixDrawMode mode)
        {
            zenlelixObject o = component.getDrawObject(mode.view);
            mode.view.addLayer(objectName(), zenlelixColor.foreground, 0, true);
            string layer = mode.view.changeLayer(objectName());
            // The shape is built only in the init draw pass. Other modes just switch layers and
            // back.
            if (mode.drawmode == zenlelixDrawMode.zenlelixDrawInit)
            {
                zenlelixShape2D sh = getShape2D(mode, getRif(o));
                if (!object.Equals(sh, null))
                    sh.draw(mode.cadView());
            }

            // Restores the layer that was active before this draw, so later drawing does not land
            // on this object's layer.
            mode.view.changeLayer(layer);
        }

        public override string find(object sender, string varname, string value)
        {
            // For "Pozzetto" this opens a selection list over type 143 objects. Any other field
            // keeps its current value.
            if (varname.Equals("Pozzetto"))
                return component.selectPropertyValueByList(zenlelixType(), varname, 143, 143);
            return value;
        }
    }
}
