using System;
using System.ComponentModel;
using System.Windows.Forms;


namespace selbeZa
{
    public class csiSkill : csiObject
    {
        //tabella di stringhe
        public static string[] _ListofTipoPrestazione = null;
        public static string[] _ListofLivello = new string[]{ //come da recepimento DM.17623 2016 allegato 1 lett C)
            "0",
            "1",
            "2",
            "3"
        };
        public csiSkill(csiComponent component) : base(component, 0)
        {
        }
        public csiSkill(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiSkill(csiComponent component, int index, bool bInit) : base(component, index)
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
            System.Data.DataTable dt = component.getDataTable(csiDef.iTipoPrestazione);
            if (!Object.Equals(dt, null))
            {
                _ListofTipoPrestazione = new string[dt.Rows.Count];
                for (int n = 1; n <= dt.Rows.Count; n++)
                {
                    _ListofTipoPrestazione[n - 1] = (string)dt.Rows[n - 1]["PrestazioneBase"] + " di " + (string)dt.Rows[n - 1]["Opera"];
                }
            }
        }
        public override string objectName()
        {
            return "Skill";
        }
        public override int csiType()
        {
            return csiDef.iSkill;
        }
        public override int getIcon(int mode)
        {
            return csiImageManager._vbBOOK;
        }
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }
        //generali
#if (!CSI_INGLESE)
        [TypeConverter(typeof(objStringConverter))]
#endif
        [Description("Tipo di prestazione")]
        [Category("A) Generale")]
        public string TipoPrestazione// come da recepimento DM.17623 2016 allegato 1 lett D)
        {
            get { return getVarS("TipoPrestazione"); }
            set { setVar("TipoPrestazione", value); }
        }
#if (!CSI_INGLESE)
        [TypeConverter(typeof(objStringConverter))]
#endif
        [Description("Livello: 0=nessuna competenza 1=principiante 2=livello medio 3=esperto")]
        [Category("A) Generale")]
        public string Livello
        {
            get { return getCheckString("Livello", _ListofLivello[2]); }
            set { setVar("Livello", value); }
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            return true;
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
                if (context.PropertyDescriptor.ComponentType.Name == "csiSkill")
                {
                    if (context.PropertyDescriptor.Name == "Livello")
                    {
                        return new TypeConverter.StandardValuesCollection(_ListofLivello);
                    }
                    if (context.PropertyDescriptor.Name == "TipoPrestazione")
                    {
                        return new TypeConverter.StandardValuesCollection(_ListofTipoPrestazione);
                    }
                }
                return null;
            }
        }


    }
}
