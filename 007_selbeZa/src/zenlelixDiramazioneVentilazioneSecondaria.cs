/*
 * Describes a secondary ventilation branch (type 421, parent type 400) drawn as a 3D polyline on a
 * floor. newGraphObject prepares a template object and starts a line command. getShape2D rebuilds
 * the polyline points from the stored coordinates for the current draw mode, and draw places a
 * scaled block at X, Y. Piano, X, Y and Lunghezza are stored fields: Piano is picked from the
 * floor list the nested converter offers, and Lunghezza follows the measured geometry whenever
 * that is nonzero.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class zenlelixDiramazioneVentilazioneSecondaria : zenlelixFlowSegment
    {
        /// <summary>
        /// Drop-down for Piano and Vano. Exclusive values mean only entries in the current
        /// zenlelixEdificio lists are accepted, and any other property gets null.
        /// </summary>
        public class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            public override TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                // The arrays are read from zenlelixEdificio each time the drop-down opens, so it
                // shows whatever those static lists hold at that moment.
                if (context.PropertyDescriptor.Name.Equals("Piano")) return new TypeConverter.StandardValuesCollection(zenlelixEdificio._ListofPiani);
                else if (context.PropertyDescriptor.Name.Equals("Vano")) return new TypeConverter.StandardValuesCollection(zenlelixEdificio._ListofVani);
                else return null;
            }
        }

        public zenlelixDiramazioneVentilazioneSecondaria(zenlelixComponent component) : base(component)
        {
        }

        public zenlelixDiramazioneVentilazioneSecondaria(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }

        public override void init()
        {
            base.init();
            DataTable dt = component.getDataTable(400);
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName()
        {
            return "DiramazioneVentilazioneSecondaria";
        }

        public override string objectListName()
        {
            return "Diramazioni di Ventilazioni Secondarie";
        }

        public override int zenlelixType()
        {
            return 421;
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
            // Mode -1 gives the fixed name VUOTO, used as the fill in getShape2D; mode 0 gives the
            // tubaz.dwg path under the component's block folder; any other mode gives an empty
            // string.
            if (mode == -1) return "VUOTO";
            if (mode == 0) return component.getBlocksPath() + "tubaz.dwg";
            return "";
        }

        public override int getIcon(int mode)
        {
            return 1020;
        }

        public override zenlelixShape2D getShape2D(zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            zenlelixShape3D.face3D f2 = new zenlelixShape3D.face3D();
            f2.fill = getBlockRef(-1);
            // Reloads and overwrites this.coords for the requested draw mode. Each point is copied
            // with z fixed at 1, and an empty coordinate array adds no points.
            this.coords = this.loadCoords(mode.drawmode);
            for (int k = 1; k <= this.coords.Length; k++)
            {
                f2.points.Add(new point3D(this.coords[k - 1].x, this.coords[k - 1].y, 1));
            }
            zenlelixShape2D s = new zenlelixShape2D();
            s.tooltip = "Tubazione " + Nome;
            s.ot_type = this.zenlelixType();
            s.objID = this.ID;
            return s;
        }

        public override void draw(zenlelixDrawMode mode)
        {
            // The tooltip text has no space before the ID. The block is added at X, Y, z 0 with
            // scale 0.1 in X and Y, and the layer is set back to 0 afterwards.
            mode.view.setTooltip("Tubazione" + ID.ToString());
            mode.view.setLink(this.zenlelixType(), index);
            mode.cadView().addBlock3d(X, Y, 0, this.getBlockRef(0), 0.1, 0.1, 0, "", false);
            mode.view.changeLayer("0");
        }

        public override bool newGraphObject(zenlelixObject.zenlelixNewObjectRequest req)
        {
            base.newGraphObject(req);
            zenlelixActionCommand ac = new zenlelixActionCommand();
            // Prepares a template of type 421 at index 0 with defaults, Nome taken from its ID and
            // Piano from the current type 400 object. The method returns true only when
            // switchCommand returns null.
            ac.cmd = 16; //line 3d...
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

        #region variabili & formule
        [Description("Piano")]
        [Category("Posizione")]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(2, "Piano.Nome")]
        public string Piano
        {
            get
            {
                string s = getVarS("Piano");
                string s2 = "";
                // A missing value is reported as an empty string rather than null.
                if (s != null) s2 = s;
                return s2;
            }
            set { setVar("Piano", value); }
        }

        [Description("Coordinata X")]
            [Category("Posizione")]
        public Double X
        {
            get
            {
                return this.getVarD("X");
            }
            set { this.setVar("X", value); }
        }

        [Description("Coordinata Y")]
        [Category("Posizione")]
        public Double Y
        {
            get
            {
                return this.getVarD("Y");
            }
            set { this.setVar("Y", value); }
        }
        
        [Description("Lunghezza")]
        [Category("Geometria")]
        public Double Lunghezza
        {
            get
            {
                // A nonzero measured length from getLunghezza(0) takes priority over the stored
                // value, and the setter follows the same rule. With a measured 3.2 m, assigning 5
                // stores 3.2; the assigned value is kept only when the measurement is 0.
                double l_calc = getLunghezza(0);
                if (l_calc != 0) return l_calc;
                return this.getVarD("Lunghezza"); 
            }
            set {
                double l_calc = getLunghezza(0);
                if (l_calc != 0) 
                    this.setVar("Lunghezza", l_calc);
                else
                    this.setVar("Lunghezza", value); 
            }
        }
        #endregion

    }
}
