/*
 * Supplies fixed drop-down choices for string properties of csiElementoDisperdente and
 * csiOmbreggiatura in a property grid. GetStandardValues picks a list first by the simple name of
 * the component type, then by the property name. The other two overrides mark that list as both
 * available and exclusive, so only listed values can be chosen.
 */
using System.Drawing.Design;
using System.ComponentModel;

namespace selbeZa
{
    public class ZonaTermicaStringConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Nome del tipo di oggetto
            string otype = context.PropertyDescriptor.ComponentType.Name;

            // Matching uses Type.Name, so a class with the same simple name in another namespace
            // also matches. The code reads context and its PropertyDescriptor without checking
            // them, so neither may be null.
            if (otype == "csiElementoDisperdente")
            {
                switch (context.PropertyDescriptor.Name)
                {
                    case "Componente":
                        return new TypeConverter.StandardValuesCollection(csiElementoDisperdente._ListofComponente);
                    case "Confine":
                        return new TypeConverter.StandardValuesCollection(csiElementoDisperdente._ListofConfine);
                    case "Orientamento":
                        return new TypeConverter.StandardValuesCollection(csiElementoDisperdente._ListofOrientamento);
                    default:
                        // A null collection means this property has no standard values.
                        return null;
                }
            }
            else if (otype == "csiOmbreggiatura")
            {
                switch (context.PropertyDescriptor.Name)
                {
                    case "Tipo":
                        return new TypeConverter.StandardValuesCollection(csiOmbreggiatura._ListofTipo);
                    default:
                        return null;
                }
            }
            else
            {
                return null;
            }
        }
    }

}
