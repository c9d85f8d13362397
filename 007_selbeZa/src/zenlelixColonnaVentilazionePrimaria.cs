using System.Data;
using System.ComponentModel;

namespace selbeZa
{
    public class zenlelixColonnaVentilazionePrimaria : zenlelixFlowSegment
    {
        /// <summary>
        /// Static, so every instance reads the floor names left by the most recent init call of any
        /// instance.
        /// </summary>
        internal static string[] _ListofPiani = new string[10];
        public zenlelixColonnaVentilazionePrimaria(zenlelixComponent component) : base(component)
        {
        }

        /// <summary>
        /// Only this constructor runs init, so _ListofPiani is refreshed only when an index is
        /// given.
        /// </summary>
        public zenlelixColonnaVentilazionePrimaria(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }

        public override void init()
        {
            base.init();
            DataTable dt = component.getDataTable(400);
            // Copies the "Nome" column of table 400 in row order, and slots past the row count
            // keep whatever they held before.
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

        public override int zenlelixType()
        {
            return 419;
        }

        public override int zenlelixParent()
        {
            return 400;
        }

        public override string[] zenlelixParentRelation()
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

        /// <summary>
        /// Creates a defaulted object of this type named after its own ID, assigns it to the
        /// current object of type 400 and hands command 8 to the view. Returns false whenever
        /// switchCommand returns a non-null result.
        /// </summary>
        public override bool newGraphObject(zenlelixObject.zenlelixNewObjectRequest req)
        {
            base.newGraphObject(req);
            zenlelixActionCommand ac = new zenlelixActionCommand();
            ac.cmd = 8; //3d block...
            ac.zenlelixObj = component.getObject(zenlelixType(), 0);
            ac.zenlelixObj.createDataRow();
            ac.zenlelixObj.setDefault();
            ac.zenlelixObj.setVar("Nome", ac.zenlelixObj.getVarI("ID"));
            ac.zenlelixObj.setVar("Piano", component.getObject(400, component.getCurrentObject(400)).getVarS("Nome"));
            ac.ot_type = zenlelixType();
            ac.target = req.view;
            ac.component = component;
            if (!Equals(component.switchCommand(req.view, ac), null)) return false;
            return true;
        }

        public override bool setLocation(zenlelixDrawMode mode, double X, double Y, double Z, ref zenlelixObject.zenlelixNewObjectRequest req, int index)
        {
            // Only X and Y are stored, and Z is ignored.
            this.X = X; this.Y = Y;
            return true;
        }

        public override zenlelixShape2D getShape2D(zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            zenlelixShape3D.face3D f2 = new zenlelixShape3D.face3D();
            f2.fill = getBlockRef(0);
            f2.setRectangleXY(X, Y, 0, B, H, rotZ);
            zenlelixShape2D s = new zenlelixShape2D();
            s.tooltip = "Colonna di scarico " + Nome;
            s.ot_type = this.zenlelixType();
            s.objID = this.ID;
            return s;
        }

        public override void draw(zenlelixDrawMode mode)
        {
        }

        [Description("Larghezza")]
        [Category("Geometria")]
        public double B
        {
            get
            {
                // Without a tipologia, both B and H read as 0, so the footprint has zero size.
                // Values come in metres.
                zenlelixTipologia tipo = getTipologia();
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
                zenlelixTipologia tipo = getTipologia();
                if (!Equals(tipo, null)) return tipo.Forma2D.getLarghezza(uSdM_L.m);
                return 0;
            }
        }
    }
}
