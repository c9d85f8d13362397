using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace selbeZa
{
    public class csiCurriculum : csiObject
    {
        public csiCurriculum(csiComponent component) : base(component, 0)
        {
        }
        public csiCurriculum(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiCurriculum(csiComponent component, int index, bool bInit) : base(component, index)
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
        public override int csiType()
        {
            return csiDef.iCurriculum;
        }
        public override int getIcon(int mode)
        {
            return  csiImageManager._vbBOOK;
        }
        public override bool isSingle() { return true; }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();
            return commands;
        }
        //generali
        [Description("Nominativo")]
        [Category("A) Generale")]
#if (!CSI_INGLESE)
        [TypeConverter(typeof(objStringConverter))]
#endif
        [RefKey(2, "Anagrafica.Nominativo")]
        public string Nominativo
        {
            get { return getVarS("Nominativo"); }
            set { setVar("Nominativo", value); }
        }
        [Editor(typeof(csiDateTimeEditor), typeof(UITypeEditor))]
        [Description("Data")]
        [Category("A) Generale")]
        public DateTime Data
        {
            get { return getVarDateTime("Data"); }
            set { setVar("Data", value); }
        }

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
#if (!CSI_INGLESE)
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
                if (context.PropertyDescriptor.ComponentType.Name == "csiCurriculum")
                {
                    if (context.PropertyDescriptor.Name == "Nominativo")
                    {
                        return new TypeConverter.StandardValuesCollection(csiComponent._ListofAnagrafica);
                    }
                }

                return null;
            }
        }

    }
}
