using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;

namespace selbeZa
{
    /// <summary>
    /// A river, identified by its Name. Reaches refer to it by that name in their River field.
    /// </summary>
    public class zenlelixHECRASRiver : zenlelixObject
    {
        

        public zenlelixHECRASRiver(zenlelixComponent component)
            : base(component, 0)
        {

        }

        public zenlelixHECRASRiver(zenlelixComponent component, int index)
            : base(component, index)
        {

        }
        public zenlelixHECRASRiver(zenlelixComponent component, int index, bool bInit)
            : base(component, index)
        {

        }

        public override string objectName()
        {
            return "HECRASRiver";
        }

        public override string objectListName()
        {
            return "zenlelixHECRASRivers";
        }

        public override int zenlelixType()
        {
            return 1204;
        }

        public override string getPropKeyName()
        {
            return "Name";
        }

        public override int getIcon(int mode)
        {
            return 1037;
        }

        /// <summary>
        /// Only Name is copied, and the base copyFrom is not called.
        /// </summary>
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            zenlelixHECRASRiver pari = (zenlelixHECRASRiver)zenlelixObj;
            this.Name = pari.Name; 
        }

        public override zenlelixCheck getCheck(checkMode mode)
        {
            // Duplicate names are rejected only on insert. An empty name is rejected in every
            // mode.
            if (mode == checkMode.insert && component.getDataCount(zenlelixType(), "Name", Name) > 0)
            {
                return zenlelixCheck.getFalse("Name already exists");
            }
            if (Name.Equals(""))
            {
                return zenlelixCheck.getFalse("Name non valid");
            }
            return zenlelixCheck.getTrue();
        }
        public override string ToString()
        {
            return this.Name;
        }

        public static zenlelixHECRASRiver add(zenlelixComponent component, string Name)
        {
            zenlelixHECRASRiver pari = new zenlelixHECRASRiver(component);

            pari.createDataRow();
            pari.setDefault();

            pari.Name = Name;
            component.addNewObject(pari);
            return pari;
        }
        [DescriptionAttribute("Name")]
        public string Name
        {
            get
            {
                return this.getVarS("Name");
            }

            set
            {
                this.setVar("Name", value);
            }
        }
    }

}
