using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace selbeZa
{
    public class zenlelixCurriculum : zenlelixObject
    {
        public zenlelixCurriculum(zenlelixComponent component) : base(component, 0)
        {
        }
        public zenlelixCurriculum(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }
        public zenlelixCurriculum(zenlelixComponent component, int index, bool bInit) : base(component, index)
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
            component.updateAnagrafica("Nominativo", false);
        }
        public override string objectName()
        {
            return "Curriculum";
        }
        public override int zenlelixType()
        {
            return zenlelixDef.iCurriculum;
        }
        public override int getIcon(int mode)
        {
            return  zenlelixImageManager._vbBOOK;
        }
        public override bool isSingle() { return true; }
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> commands = new Dictionary<string, zenlelixActionCommand>();
            return commands;
        }
        //generali
        [Description("Nominativo")]
        [Category("A) Generale")]
#if (!ZENLELIX_INGLESE)
        [TypeConverter(typeof(objStringConverter))]
#endif
        [RefKey(2, "Anagrafica.Nominativo")]
        public string Nominativo
        {
            get { return getVarS("Nominativo"); }
            set { setVar("Nominativo", value); }
        }
        [Editor(typeof(zenlelixDateTimeEditor), typeof(UITypeEditor))]
        [Description("Data")]
        [Category("A) Generale")]
        public DateTime Data
        {
            get { return getVarDateTime("Data"); }
            set { setVar("Data", value); }
        }

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
#if (!ZENLELIX_INGLESE)
        [TypeConverter(typeof(edsMultilineStringConverter))]
#endif
        [Description("Oggetto: riferimento all'uso del curriculum")]
        [Category("A) Generale")]
        public string Oggetto
        {
            get { return getVarS("Oggetto"); }
            set { setVar("Oggetto", value); }
        }

        class objStringConverter : StringConverter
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
                if (context.PropertyDescriptor.ComponentType.Name == "zenlelixCurriculum")
                {
                    if (context.PropertyDescriptor.Name == "Nominativo")
                    {
                        return new TypeConverter.StandardValuesCollection(zenlelixComponent._ListofAnagrafica);
                    }
                }

                return null;
            }
        }

    }
}
