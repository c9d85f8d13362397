/*
 * Defines an irrigation outlet: a building element that hangs under the first territory object and
 * stores a hydraulic head and a flow. init looks up that territory by type 113 and index 1 and
 * keeps it in a field. The placement methods pass their requests on to the territory, so they need
 * init to have run first. The outlet shows a fixed icon and a short tooltip, and its rotation is
 * always zero.
 */
using System.ComponentModel;
using System.Collections.Generic;

namespace selbeZa
{
    public class csiPresaIrrigua : csiBuildingElement
    {
        /// <summary>
        /// Set only by init; the object built by the single-argument constructor leaves it unset
        /// until init is called.
        /// </summary>
        private csiTerritorio territorio;

        public csiPresaIrrigua(csiComponent component) : base(component)
        {
        }

        public csiPresaIrrigua(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiPresaIrrigua(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
            {
                init();
            }
        }

        public override void setDefault()
        {
            base.setDefault();
            Nome = component.getNextName(csiType(), "");
        }

        public override void init()
        {
            base.init();
            // The cast assumes that the object found at type 113, index 1 is a csiTerritorio;
            // updateLink runs after it, once the territory is known.
            territorio = (csiTerritorio)component.getObject(113, 1);
            updateLink();
        }

        public override string objectName()
        {
            return "PresaIrrigua";
        }

        public override string objectListName()
        {
            return "PreseIrrigue";
        }

        public override int csiType()
        {
            return 659;
        }

        public override int csiParent()
        {
            return 113;
        }

        public override string[] csiParentRelation()
        {
            // This pairs with csiParent: the outlet is attached to territory type 113 through the
            // "$ID" relation with value "1".
            return new string[] { "$ID", "1" }; //primo territorio
        }

        public override int getIcon(int mode)
        {
            return 465;
        }

        public override string getTooltip(csiDrawMode mode)
        {
            return "Presa " + Nome;
        }

        public override string[] getHideProperties()
        {
            List<string> lst = new List<string>(base.getHideProperties());
            lst.AddRange(new string[] { "Coordinate", "Piano" });
            return lst.ToArray();
        }

        public override double getRotZ()
        {
            return 0;
        }


        public override csiRifInfo getRif()
        {
            // Placement is delegated to the territory's child reference, so outlets follow the
            // territory's own coordinate reference.
            return territorio.getChildRif();
        }

        public override csiRifInfo getRif(double x, double y)
        {
            return territorio.getChildRif(x, y);
        }

        public override string getNewObjectName()
        {
            return "Crea presa";
        }

        public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
        {
            if (req.ac.csiObj != null)
            {
            }
        }


        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmd = base.getCommands();
            // Null from the base class becomes an empty dictionary, so callers never receive null.
            if (Equals(cmd, null))
            {
                cmd = new Dictionary<string, csiActionCommand>();
            }

            return cmd;
        }

        /// <summary>
        /// Head is stored in metres, with feet as the alternative unit.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [FilterColor(true)]
        [Description("Altezza piezometrica di carico")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double H
        {
            get
            {
                return getVarD("H");
            }
            set
            {
                setVar("H", value);
            }
        }

        [SdMAttribute(uSdM.litri_min, uSdM.litri_min)]
        [FilterColor(true)]
        [Description("Portata di erogazione")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Q
        {
            get
            {
                return getVarD("Q");
            }
            set
            {
                setVar("Q", value);
            }
        }


    }
}
