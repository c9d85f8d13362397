/*
 * Specialises csiTrave with type number 582 and adds no fields of its own. The static add sets the
 * first point through the X, Y and Z properties and the second through setX2 and setY2 in mode 0,
 * then registers the beam.
 */
using System;
using System.ComponentModel;
using System.Data;  //used for dataTable

namespace selbeZa
{
    public class csiTraveLegno : csiTrave
    {
        public csiTraveLegno(csiComponent component) : base(component, 0) { }

        public csiTraveLegno(csiComponent component, Int32 index) : base(component, index) { init(); }


        public csiTraveLegno(csiComponent component, Int32 index, Boolean bInit) : base(component, index)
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
            return "TraveLegno";
        }
        public override string objectListName()
        {
            return "TraviLegno";
        }
        public override Int32 csiType()
        {
            return 582; 
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // Copying from a beam of another subclass throws here, after the base fields have been
            // copied.
            csiTraveLegno t = (csiTraveLegno)csiObj;
        }
        /// <summary>
        /// Hides the base add. Defaults come before the coordinates, so the endpoints copied by
        /// setDefault are overwritten, while Piano keeps its copied value.
        /// </summary>
        public static new csiTraveLegno add(csiComponent component, point3D pt, point3D pt2)
        {
            csiTraveLegno trave = new csiTraveLegno(component);
            trave.createDataRow();
            trave.setDefault();
            trave.X=pt.x;
            trave.Y = pt.y;
            trave.Z = pt.z;
            trave.setX2(0,pt2.x);
            trave.setY2(0, pt2.y);
            component.addNewObject(trave);
            return trave;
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
            /// Returns no standard values for any property.
            /// </summary>
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                
                return null;
            }
        }
    }
}
