/*
 * Links an element tag to a head-pattern name and copies these links into an EPANET model. Records
 * are created with add and edited in the property grid, where find opens a pattern picker for
 * HeadPattern. save walks every record of type 1115, resolves each element tag to a node ID and
 * sets the pattern on the matching reservoir.
 */
using System.ComponentModel;

namespace selbeZa
{
    public class csiRPCarico : csiObject
    {
        public csiRPCarico(csiComponent component) : base(component, 0)
        {
        }

        public csiRPCarico(csiComponent component, int index) : base(component, index)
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
            return "RPCarico";
        }

        public override string objectListName()
        {
            return "Carichi";
        }

        public override int csiType()
        {
            return 1115;
        }

        public override int getIcon(int mode)
        {
            return 1136;
        }

        /// <summary>
        /// Reports every record as valid without looking at its fields.
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }

        /// <summary>
        /// Element keeps the typed value. HeadPattern opens a list editor over type 1111 and
        /// returns the chosen pattern's Nome, or the original value when nothing is picked.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Element"))
            {
                return value;
            }
            else if (varname.Equals("HeadPattern"))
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
        /// Order matters: the data row must exist before setDefault and the setters write to it,
        /// and the object is registered with the component only after its fields are set.
        /// </summary>
        public static csiRPCarico add(csiComponent component, string Element, string HeadPattern)
        {
            csiRPCarico csirpcarico = (new csiRPCarico(component));
            csirpcarico.createDataRow();
            csirpcarico.setDefault();
            csirpcarico.Element = Element;
            csirpcarico.HeadPattern = HeadPattern;
            component.addNewObject((csiObject)csirpcarico);
            return csirpcarico;
        }

        /// <summary>
        /// Records whose tag resolves to the empty ID, or for which findReservoir returns null, are
        /// skipped without notice. When no objects are returned, nothing changes.
        /// </summary>
        public static void save(csiComponent component, EPANET epanet)
        {
            csiObject[] objects = component.getObjects(1115);
            if (objects != null)
            {
                foreach (csiObject obj in objects)
                {
                    // Every object of type 1115 is cast to csiRPCarico; an object of another class
                    // under that type throws InvalidCastException.
                    csiRPCarico carico = (csiRPCarico)obj;
                    string nodeID = epanet.findIDNodeByTag(carico.Element);
                    if (!nodeID.Equals(""))
                    {
                        EPANET.Reservoir reservoir = epanet.findReservoir(nodeID);
                        if (reservoir != null)
                            reservoir.Pattern = carico.HeadPattern;
                    }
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

        [Category("A) Generale")]
        [Description("Carico Pattern")]
        [DisplayName("Carico Pattern")]
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string HeadPattern
        {
            get
            {
                return this.getVarS("HeadPattern");
            }
            set
            {
                this.setVar("HeadPattern", value);
            }
        }
    }
}
