/*
 * Specialises csiTrave with type number 581 and two extra stored fields. Posizione is chosen from
 * the three positions defined in csiTrave, and Ripartitore is a boolean flag. copyFrom carries
 * both across. The static add creates a named beam on a given floor between two points.
 */
using System;
using System.ComponentModel;
using System.Data;  //used for dataTable

namespace selbeZa
{
    public class csiTraveCA : csiTrave
    {
        public csiTraveCA(csiComponent component) : base(component, 0) { }

        public csiTraveCA(csiComponent component, Int32 index) : base(component, index) { init(); }


        public csiTraveCA(csiComponent component, Int32 index, Boolean bInit) : base(component, index)
{
            if (bInit)
                init();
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
            return "TraveCA";
        }
        public override string objectListName()
        {
            return "TraviCA";
        }
        public override Int32 csiType()
        {
            return 581; 
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // Copying from a beam of another subclass throws here, after the base fields have been
            // copied.
            csiTraveCA t = (csiTraveCA)csiObj;
            Posizione = t.Posizione;
            Ripartitore = t.Ripartitore;
        }
        /// <summary>
        /// Creates the row and applies defaults, which already name the beam by type 581. Nome is
        /// then set again from type 581. The floor and coordinates come after setDefault, so they
        /// override the copied values. The end point goes through setX2 and setY2 in mode 0, and no
        /// Z is written.
        /// </summary>
        public static csiTraveCA add(csiComponent component,String Piano, point3D from, point3D to)
        {
            csiTraveCA trave = new csiTraveCA(component);
            trave.createDataRow();
            trave.setDefault();
            trave.Nome = component.getNextName(581, "");
            trave.Piano = Piano;
            trave.setVar("X", from.x);
            trave.setVar("Y", from.y);
            trave.setX2(0,to.x);
            trave.setY2(0,to.y);
     
            component.addNewObject(trave);
            return trave;
        }

        [Description("Posizione")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(objStringConverter))]
        public String Posizione
        {
            get
            {
                // Falls back to the first position in the list, estradossata.
                return this.getCheckString("Posizione", _ListofTipoPosizione[0]);
            }
            set
            {
                setVar("Posizione", value);
            }
        }

        [Description("Travetto di ripartizione")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public Boolean Ripartitore
        {
            get
            {
                // An empty or "0" value reads as false before getVarB is consulted, so a beam with
                // nothing stored is not flagged.
                String s = getVarS("Ripartitore");
                if (s.Equals("0") || s.Equals(""))
                    return false;
                return getVarB("Ripartitore");
            }
            set
            {
                setVar("Ripartitore", value);
            }
        }

        private class objStringConverter : StringConverter
        {
            public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// Only Posizione gets the three positions; any other property gets null.
            /// </summary>
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Posizione"))
                    return new TypeConverter.StandardValuesCollection(csiTrave._ListofTipoPosizione);
                return null;
            }
        }
    }
}
