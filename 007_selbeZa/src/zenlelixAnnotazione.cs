/*
 * Keeps an annotation record whose Descrizione and Posizione values live in the base object's
 * variable store and are read and written by name. A static list of allowed positions is installed
 * by setPosizioni and shared by every instance. When that list has entries, the Posizione getter
 * hands its first entry to getCheckString, and the nested converter offers the list as the only
 * choices in a property grid. setDefault resets Link to a static default.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class zenlelixAnnotazione : zenlelixObject
    {
        /// <summary>
        /// Copied into Link by setDefault. It is static, so changing it affects every annotation
        /// reset afterwards.
        /// </summary>
        public static string _DefaultLink = "";
        /// <summary>
        /// Shared by all instances and the converter. While it is null or empty, Posizione returns
        /// the stored value with no fallback.
        /// </summary>
        public static string[] _ListofPosizioni = null;

        /// <summary>
        /// Unlike the indexed constructor, this one does not call init.
        /// </summary>
        public zenlelixAnnotazione(zenlelixComponent component) : base(component) { }
        public zenlelixAnnotazione(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }
        public override void setDefault()
        {
            base.setDefault();
            Link = _DefaultLink;
        }
        public override void init()
        {
            base.init();
        }

        public override string objectName()
        {
            return "Annotazione";
        }

        public override string objectListName()
        {
            return "Annotazioni";
        }

        public override int zenlelixType()
        {
            return zenlelixType_Annotazione;
        }
        public override int getIcon(int mode)
        {
            return iconID_Annotazione;
        }
        public override zenlelixCheck getCheck(checkMode mode)
        {
            return zenlelixCheck.getTrue();
        }
        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }
        [Description("Posizione")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Posizione
        {
            get 
            {
                // This guard protects the [0] index below. For example, with the list {"A","B"}
                // the getter calls getCheckString("Posizione","A"). With null or an empty array,
                // the raw stored value is returned.
                if (!object.Equals(_ListofPosizioni, null) && _ListofPosizioni.Length > 0)
                {
                    return getCheckString("Posizione", _ListofPosizioni[0]);
                }
                else return getVarS("Posizione");
            }
            set { setVar("Posizione", value); }
        }

        public class objStringConverter : StringConverter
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
                // Only the Posizione property gets standard values; any other property receives
                // null.
                if (context.PropertyDescriptor.Name.Equals("Posizione"))
                {
                    return new TypeConverter.StandardValuesCollection(_ListofPosizioni);
                }
                return null;
            }
        }
        /// <summary>
        /// Replaces the shared array reference. Every instance and the converter see the new list
        /// at once.
        /// </summary>
        public static void setPosizioni(string[] _list)
        {
            _ListofPosizioni = _list;
        }
    }
}
