/*
 * Represents a demand entry with an element tag, base demand, pattern name and category, and
 * rebuilds the EPANET demand list from all such records. add creates and registers one record, and
 * in the property grid find opens a pattern picker for DemandPattern. save clears epanet.demands,
 * then adds one EPANET.Demand for each record whose element tag resolves to a node ID.
 */
using System.ComponentModel;

namespace selbeZa
{
    public class csiRPDomanda : csiObject
    {
        public csiRPDomanda(csiComponent component) : base(component, 0)
        {
        }

        public csiRPDomanda(csiComponent component, int index) : base(component, index)
        {
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName()
        {
            return "RPDomanda";
        }

        public override string objectListName()
        {
            return "Domande";
        }

        public override int csiType()
        {
            return 1109;
        }

        public override int getIcon(int mode)
        {
            return 1204;
        }

        /// <summary>
        /// Reports every record as valid without looking at its fields.
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }

        /// <summary>
        /// Element keeps the typed value. DemandPattern opens a list editor over type 1111 and
        /// returns the chosen pattern's Nome, or the original value when nothing is picked.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Element"))
            {
                return value;
            }
            else if (varname.Equals("DemandPattern"))
            {
                csiRPPattern csirppattern = (csiRPPattern)csiActionCommand.SelectByListEditor(this.component, this, "Seleziona pattern", 1111, "", true);
                if (!object.Equals(csirppattern, null))
                    return csirppattern.Nome;
                else
                    return value;
            }
            else
                return value;
        }

        /// <summary>
        /// The data row is created before setDefault and the setters write to it, and the object is
        /// registered with the component only after all four fields are set.
        /// </summary>
        public static csiRPDomanda add(csiComponent component, string Element, double BaseDemand, string DemandPattern, string Category)
        {
            csiRPDomanda csirpdomanda = (new csiRPDomanda(component));
            csirpdomanda.createDataRow();
            csirpdomanda.setDefault();
            csirpdomanda.Element = Element;
            csirpdomanda.BaseDemand = BaseDemand;
            csirpdomanda.DemandPattern = DemandPattern;
            csirpdomanda.Category = Category;
            component.addNewObject((csiObject)csirpdomanda);
            return csirpdomanda;
        }

        public static void save(csiComponent component, EPANET epanet)
        {
            // Clearing first keeps repeated saves from adding the same demands again. With no
            // records the list ends up empty.
            epanet.demands.Clear();
            csiObject[] objects = component.getObjects(1109);
            if (objects != null)
            {
                foreach (csiObject obj in objects)
                {
                    csiRPDomanda domanda = (csiRPDomanda)obj;
                    // The empty string means the tag was not found; such records are dropped, so
                    // the list can be shorter than the number of records.
                    string nodeID = epanet.findIDNodeByTag(domanda.Element);
                    // Several records on the same node each add their own demand entry.
                    if (!nodeID.Equals(""))
                        epanet.demands.Add(new EPANET.Demand(nodeID, domanda.BaseDemand, domanda.DemandPattern, domanda.Category));
                }
            }
        }

        [Category("A) Generale")]
        [Description("Elemento")]
        [DisplayName("Elemento")]
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Element
        {
            get
            {
                return this.getVarS("Element");
            }
            set
            {
                this.setVar("Element", value);
            }
        }

        /// <summary>
        /// Stored as a double and passed unchanged to EPANET.Demand in save.
        /// </summary>
        [Category("A) Generale")]
        [Description("Domanda base")]
        [DisplayName("Domanda base")]
        public double BaseDemand
        {
            get
            {
                return this.getVarD("BaseDemand");
            }
            set
            {
                this.setVar("BaseDemand", value);
            }
        }

        [Category("A) Generale")]
        [Description("Domanda pattern")]
        [DisplayName("Domanda pattern")]
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string DemandPattern
        {
            get
            {
                return this.getVarS("DemandPattern");
            }
            set
            {
                this.setVar("DemandPattern", value);
            }
        }

        /// <summary>
        /// A free string, not checked against any list, passed unchanged to EPANET.Demand.
        /// </summary>
        [Category("A) Generale")]
        [Description("Categoria")]
        [DisplayName("Categoria")]
        public string Category
        {
            get
            {
                return this.getVarS("Category");
            }
            set
            {
                this.setVar("Category", value);
            }
        }
    }
}
