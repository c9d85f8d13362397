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

            if (otype == "zenlelixElementoDisperdente")
            {
                // Each case returns a list that is exclusive, because GetStandardValuesExclusive
                // is always true.
                switch (context.PropertyDescriptor.Name)
                {
                    case "Componente":
                        return new TypeConverter.StandardValuesCollection(zenlelixElementoDisperdente._ListofComponente);
                    case "Confine":
                        return new TypeConverter.StandardValuesCollection(zenlelixElementoDisperdente._ListofConfine);
                    case "Orientamento":
                        return new TypeConverter.StandardValuesCollection(zenlelixElementoDisperdente._ListofOrientamento);
                    default:
                        return null;
                }
            }
            else if (otype == "zenlelixOmbreggiatura")
            {
                switch (context.PropertyDescriptor.Name)
                {
                    case "Tipo":
                        return new TypeConverter.StandardValuesCollection(zenlelixOmbreggiatura._ListofTipo);
                    default:
                        return null;
                }
            }
            else
            {
                // Unknown types get no standard values.
                return null;
            }
        }
    }

}
