/*
 * Keeps a named river record of type 1204, whose own field is Name and whose text form is that
 * name. add creates the data row, applies defaults, sets the name and registers the object with
 * the component. getCheck rejects an empty name and, on insert, a name already used by another
 * record of this type.
 */
using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;

namespace selbeZa
{
    public class csiHECRASRiver : csiObject
    {
        

        public csiHECRASRiver(csiComponent component)
            : base(component, 0)
        {

        }

        public csiHECRASRiver(csiComponent component, int index)
            : base(component, index)
        {

        }
        public csiHECRASRiver(csiComponent component, int index, bool bInit)
            : base(component, index)
        {

        }

        public override string objectName()
        {
            return "HECRASRiver";
        }

        public override string objectListName()
        {
            return "csiHECRASRivers";
        }

        public override int csiType()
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
        /// Copies only Name, without calling base.copyFrom.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            csiHECRASRiver pari = (csiHECRASRiver)csiObj;
            this.Name = pari.Name; 
        }

        public override csiCheck getCheck(checkMode mode)
        {
            // On insert, the duplicate-name count is checked first, so a duplicate is reported
            // before an empty name.
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Name", Name) > 0)
            {
                return csiCheck.getFalse("Name already exists");
            }
            if (Name.Equals(""))
            {
                return csiCheck.getFalse("Name non valid");
            }
            return csiCheck.getTrue();
        }
        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// The row is created before defaults and Name are written, then the object is registered.
        /// </summary>
        public static csiHECRASRiver add(csiComponent component, string Name)
        {
            csiHECRASRiver pari = new csiHECRASRiver(component);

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
