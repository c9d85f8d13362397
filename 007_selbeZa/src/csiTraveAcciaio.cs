/*
 * Specialises csiTrave with type number 596, so the inherited setDefault copies and names objects
 * by that type. The static add builds one of these beams between two 3D points and registers it
 * with the component. It writes both endpoints, including Z and Z2, directly as variables.
 */
using System;
using System.ComponentModel;
using System.Data;  //used for dataTable

namespace selbeZa
{
    public class csiTraveAcciaio : csiTrave
    {
        public csiTraveAcciaio(csiComponent component) : base(component, 0) { }

        public csiTraveAcciaio(csiComponent component, Int32 index) : base(component, index) { init(); }


        public csiTraveAcciaio(csiComponent component, Int32 index, Boolean bInit) : base(component, index)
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
            return "TraveAcciaio";
        }
        public override string objectListName()
        {
            return "TraviAcciaio";
        }
        public override Int32 csiType()
        {
            return 596; 
        }
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // Copying from any other kind of beam throws here, after the base fields have already
            // been copied.
            csiTraveAcciaio t = (csiTraveAcciaio)csiObj;
        }
        /// <summary>
        /// Hides the base add. Defaults are applied before the coordinates, so the endpoints copied
        /// by setDefault are overwritten, while Piano keeps whatever was copied.
        /// </summary>
        public static new csiTraveAcciaio add(csiComponent component, point3D pt, point3D pt2)
        {
            csiTraveAcciaio t = new csiTraveAcciaio(component);
            t.createDataRow();
            t.setDefault();
            t.setVar("X", pt.x);
            t.setVar("Y", pt.y);
            t.setVar("Z", pt.z);
            t.setVar("X2", pt2.x);
            t.setVar("Y2", pt2.y);
            t.setVar("Z2", pt2.z);
            component.addNewObject(t);
            return t;
        }
        /// <summary>
        /// This drop-down has no values for any property.
        /// </summary>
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

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return null;
            }
        }
    }
}
