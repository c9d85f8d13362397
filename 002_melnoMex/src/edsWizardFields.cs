/*
 * Wraps an object whose values live in public fields and exposes each field as an editable
 * property through reflection. GetProperties builds one Campo descriptor per eligible field. Each
 * Campo reads and writes that field directly on the wrapped object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace melnoMex
{
    /// <summary>
    /// I dati di un wizard tengono i valori in campi pubblici, non in proprietà: questa vista li
    /// presenta alla griglia delle proprietà (testi, numeri e scelte sì/no) e vi scrive i valori
    /// modificati.
    /// </summary>
    public class edsWizardFields : CustomTypeDescriptor
    {
        private object data;

        public edsWizardFields(object data)
        {
            this.data = data;
        }

        public override PropertyDescriptorCollection GetProperties()
        {
            List<PropertyDescriptor> campi = new List<PropertyDescriptor>();
            // DeclaredOnly hides fields inherited from a base class. IsPrimitive is false for
            // decimal, DateTime and enums, so fields of those types are skipped along with any
            // other non-string type.
            foreach (FieldInfo fi in data.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                if (fi.FieldType.IsPrimitive || fi.FieldType == typeof(string))
                    campi.Add(new Campo(fi, data));
            return new PropertyDescriptorCollection(campi.ToArray());
        }

        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // The attribute filter is ignored, so callers get the same field list whatever
            // attributes they pass.
            return GetProperties();
        }

        private class Campo : PropertyDescriptor
        {
            private FieldInfo fi;
            private object data;

            /// <summary>
            /// Passing null attributes gives the property no category or description, only the
            /// field name.
            /// </summary>
            public Campo(FieldInfo fi, object data) : base(fi.Name, null)
            {
                this.fi = fi;
                this.data = data;
            }

            public override Type ComponentType { get { return data.GetType(); } }
            public override Type PropertyType { get { return fi.FieldType; } }
            public override bool IsReadOnly { get { return false; } }
            public override bool CanResetValue(object component) { return false; }
            public override void ResetValue(object component) { }
            public override bool ShouldSerializeValue(object component) { return false; }
            /// <summary>
            /// The component argument is ignored: values always go to or come from the object
            /// captured at construction.
            /// </summary>
            public override object GetValue(object component) { return fi.GetValue(data); }
            public override void SetValue(object component, object value) { fi.SetValue(data, value); }
        }
    }
}
