/*
 * Represents a primary ventilation column placed on a floor, with fixed type codes (419, parent
 * 400), a block file and an icon. It starts an interactive placement command when a new graphic
 * object is requested. The indexed constructor runs init, which refreshes a floor-name list shared
 * by all instances; the component-only constructor does not. Width and length come from the
 * assigned tipologia's 2D shape.
 */
using System.Data;
using System.ComponentModel;

namespace selbeZa
{
    public class csiColonnaVentilazionePrimaria : csiFlowSegment
    {
        /// <summary>
        /// Static, so every instance uses the same ten slots; init copies the Nome column of table
        /// 400 into them by row position.
        /// </summary>
        internal static string[] _ListofPiani = new string[10];
        public csiColonnaVentilazionePrimaria(csiComponent component) : base(component)
        {
        }

        public csiColonnaVentilazionePrimaria(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public override void init()
        {
            base.init();
            DataTable dt = component.getDataTable(400);
            for (int ctr = 1; ctr <= dt.Rows.Count; ctr++)
            {
                _ListofPiani[ctr - 1] = (string)dt.Rows[ctr - 1]["Nome"];
            }
        }

        public override string objectName()
        {
            return "ColonnaVentilazione";
        }

        public override string objectListName()
        {
            return "Colonne Ventilazione";
        }

        public override int csiType()
        {
            return 419;
        }

        public override int csiParent()
        {
            return 400;
        }

        public override string[] csiParentRelation()
        {
            return new string[] { "Piano", "Nome" };
        }

        public override string getBlockRef(int mode)
        {
            return component.getBlocksPath() + "fecale.dwg";
        }

        public override int getIcon(int mode)
        {
            return 240;
        }

        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            base.newGraphObject(req);
            // Builds a template of type 419 at index 0 with defaults, names it after its own ID,
            // and sets its Piano to the Nome of the current type 400 object. It then hands the
            // template to switchCommand as command 8.
            csiActionCommand ac = new csiActionCommand();
            ac.cmd = 8; //3d block...
            ac.csiObj = component.getObject(csiType(), 0);
            ac.csiObj.createDataRow();
            ac.csiObj.setDefault();
            ac.csiObj.setVar("Nome", ac.csiObj.getVarI("ID"));
            ac.csiObj.setVar("Piano", component.getObject(400, component.getCurrentObject(400)).getVarS("Nome"));
            ac.ot_type = csiType();
            ac.target = req.view;
            ac.component = component;
            // Returns false when switchCommand gives back any non-null result, and true only when
            // it returns null.
            if (!Equals(component.switchCommand(req.view, ac), null)) return false;
            return true;
        }

        public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiObject.csiNewObjectRequest req, int index)
        {
            // Only X and Y are stored; Z, mode, req and index are not used.
            this.X = X; this.Y = Y;
            return true;
        }

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiShape3D.face3D f2 = new csiShape3D.face3D();
            f2.fill = getBlockRef(0);
            f2.setRectangleXY(X, Y, 0, B, H, rotZ);
            csiShape2D s = new csiShape2D();
            s.tooltip = "Colonna di scarico " + Nome;
            s.ot_type = this.csiType();
            s.objID = this.ID;
            return s;
        }

        public override void draw(csiDrawMode mode)
        {
        }

        [Description("Larghezza")]
        [Category("Geometria")]
        public double B
        {
            get
            {
                // Read in metres from the tipologia's 2D form; with no tipologia this reads 0, and
                // H follows the same rule.
                csiTipologia tipo = getTipologia();
                if (!Equals(tipo, null)) return tipo.Forma2D.getLunghezza(uSdM_L.m);
                return 0;
            }
        }

        [Description("Lunghezza")]
        [Category("Geometria")]
        public double H
        {
            get
            {
                csiTipologia tipo = getTipologia();
                if (!Equals(tipo, null)) return tipo.Forma2D.getLarghezza(uSdM_L.m);
                return 0;
            }
        }
    }
}
