/*
 * Models a water-supply connection that belongs to the territory object (type 515, parent 113) and
 * carries a manhole reference and an inhabitant count. init caches the territory, which getRif and
 * draw then use to resolve coordinate references, so init must run before either is called.
 * newGraphObject creates and defaults a template object and hands it to the component as command
 * 24. draw switches to a layer named after the object, draws only in representation mode, and then
 * restores the previous layer.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;


namespace selbeZa {
    public class csiAllacciamentoAcquedotto : csiProduct {
        /// <summary>
        /// Only assigned in init, so instances built with the single-argument constructor, or with
        /// bInit false, have no territory until init is called.
        /// </summary>
        private csiTerritorio territorio = null;

        public csiAllacciamentoAcquedotto(csiComponent component) : base(component) { }
        public csiAllacciamentoAcquedotto(csiComponent component, int index) : base(component, index) {
            init();
        }
        public csiAllacciamentoAcquedotto(csiComponent component, int index, bool bInit) : base(component, index) {
            if (bInit) init();
        }
        /// <summary>
        /// Takes its values from the component's stored object of this type and then gets the next
        /// free name, so the generated name replaces whatever Nome was copied.
        /// </summary>
        public override void setDefault() {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType());
        }
        public override void init() {
            base.init();
            // Fetches the object of type 113 at index 1 and casts it, so it must be a
            // csiTerritorio.
            territorio = (csiTerritorio)component.getObject(113, 1);
        }
        public override string objectName() { return "AllacciamentoAcquedotto"; }
        public override string objectListName() { return "Allacciamenti"; }
        public override int csiType() { return 515; }
        public override int csiParent() { return 113; }
        public override int getIcon(int mode) { return 377; }
        public override csiRifInfo getRif() {
            return territorio.getChildRif();
        }
        public override csiRifInfo getRif(double x, double y) {
            return territorio.getChildRif(x, y);
        }
        public override csiCheck getCheck(checkMode mode) {
            return csiCheck.getTrue();
        }
        /// <summary>
        /// Returns false when switchCommand returns an object and true when it returns null.
        /// </summary>
        public override bool newGraphObject(csiNewObjectRequest req) {
            csiActionCommand cmd = new csiActionCommand();

            cmd.cmd = 24;
            cmd.target = req.view;
            cmd.csiObj = component.getObject(csiType(), 0);
            cmd.csiObj.createDataRow();
            cmd.csiObj.setDefault();
            // The new object's name starts out as its numeric ID.
            cmd.csiObj.setVar("Nome", cmd.csiObj.getVarI("ID"));
            cmd.ot_type = csiType();
            cmd.component = component;
            if (component.switchCommand(req.view, cmd) != null) {
                return false;
            }
            else
                return true;
        }
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif) {
            // Without a typology no shape is produced, and draw then skips drawing.
            if (getTipologia() == null) return null;

            csiShape2D shape2D = new csiShape2D();
            shape2D.setTooltip(getTooltip(mode));
            shape2D.setLink(csiType(), ID);

            point3D[] c = new point3D[coords.Length];
            // The loop runs 1-based and writes index i-1, so every entry of c gets its own copy of
            // the coordinates.
            for(int i=1;i<= c.Length;i++) {
                c[i-1] = new point3D(coords[i - 1].x, coords[i- 1].y, coords[i - 1].z);
            }
            foreach (point3D p in c.Reverse()) {
                p.x -= c[0].x;
                p.y -= c[0].y;
            }

            return shape2D;
        }

        public override string getTooltip(csiDrawMode drawmode) {
            // The surface is divided by 10000 and shown with no decimals; for example, 12345 gives
            // 1.2345 and the text "S=1".
            double S = getSuperficie() / 10000d;
            return $"Allacciamento {Nome} (S={S.ToString("0")} mq/ab={Abitanti.ToString()})";
        }

        public override void copyFrom(csiObject csiObj) {
            base.copyFrom(csiObj);
            csiAllacciamentoAcquedotto csiCmp = (csiAllacciamentoAcquedotto)csiObj;
        }

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Pozzetto")]
        [Category("A) Generale")]
        public string Pozzetto {
            get { return getVarS("Pozzetto"); }
            set { setVar("Pozzetto", value); }
        }

        [Description("Abitanti")]
        [Category("A) Generale")]
        public int Abitanti {
            get { return getVarI("Abitanti"); }
            set { setVar("Abitanti", value); }
        }

        public override void draw(csiDrawMode mode) {

            csiObject obj = component.getDrawObject(mode.view);
            /// Nuovo Layer
            mode.view.addLayer(objectName(), csiColor.foreground, 0, true);
            // Keeps the layer that was current so it can be restored after drawing.
            string sSavedLayer = mode.view.changeLayer(objectName());
            if (mode.drawmode == drawModes.rappresentazione) {
                csiShape2D shape2d = getShape2D(mode, getRif(obj));
                if (shape2d != null)
                    shape2d.draw(mode.cadView());
            }
            /// Ripristino Layer
            mode.view.changeLayer(sSavedLayer);
        }

        public override string find(object sender, string varname, string value) {
            if (varname.Equals("Pozzetto")) {
                // For Pozzetto, the value is picked from a list of type 143 objects; any other
                // property keeps its current value.
                return component.selectPropertyValueByList(csiType(), varname, 143, 143);
            }
            return value;
        }
    }
}
