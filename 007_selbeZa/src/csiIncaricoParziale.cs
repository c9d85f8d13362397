/*
 * Extends csiIncarico with a participant's share: the Capogruppo flag, the TipoConferimento choice
 * and PercPertinenza, under its own type code 344. Every constructor chains to
 * csiIncarico(component, index), which already calls the virtual init, so this class's init
 * override also runs inside the base constructor.
 */
using System.ComponentModel;


namespace selbeZa
{
    public class csiIncaricoParziale : csiIncarico
    {
        /// <summary>
        /// Uses index 0, and through the base constructor still runs init once.
        /// </summary>
        public csiIncaricoParziale(csiComponent component) : base(component, 0) { }
        public csiIncaricoParziale(csiComponent component, int index) : base(component, index)
        {
            // The base constructor has already run init, so on this path init runs twice.
            init();
        }
        public csiIncaricoParziale(csiComponent component, int index, bool bInit) : base(component, index)
        {
            // Even when bInit is false, init has already run once in the base constructor; true
            // adds a second call.
            if (bInit)
            {
                init();
            }
        }
        public override void setDefault()
        {
            base.setDefault();
            // Set after base.setDefault so these values win: a new record starts as group leader
            // with a share of 100.
            PercPertinenza = 100;
            Capogruppo = true;
        }
        public override void init()
        {
            base.init();
        }
        public override string objectName()
        {
            return "IncaricoParziale";
        }
        public override int csiType()
        {
            // csiPrestazione.csiParent returns this same code, 344.
            return 344;
        }
        public override int getIcon(int mode)
        {
            return 264;
        }
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }

        [Description("Capogruppo dell'incarico"), Category("A) Generale"), TypeConverter(typeof(edsBooleanConverter))]
        public bool Capogruppo
        {
            get { return getVarB("Capogruppo"); }
            set { setVar("Capogruppo", value); }
        }

        /// <summary>
        /// objStringConverter here is this class's nested converter, which hides the one in
        /// csiIncarico. It offers a list only for TipoConferimento.
        /// </summary>
        [Description("Provvedimento del conferimento"), Category("A) Generale"), TypeConverter(typeof(objStringConverter))]
        public string TipoConferimento
        {
            get { return getCheckString("TipoConferimento", _ListofTipoConferimento[0]); }
            set { setVar("TipoConferimento", value); }
        }

        [Description("Percentuale di pertinenza"), Category("A) Generale")]
        public double PercPertinenza
        {
            get { return getVarD("PercPertinenza"); }
            set { setVar("PercPertinenza", value); }
        }

        public static string[] _ListofTipoConferimento = new string[] { "Incarico singolo", "Incarico in associazione/raggruppamento", "Incarico congiunto/collegiale"};
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Any other type or property name gets null.
                if (context.PropertyDescriptor.ComponentType.Name == "csiIncaricoParziale")
                {
                    if (context.PropertyDescriptor.Name == "TipoConferimento")
                    {
                        return new StandardValuesCollection(_ListofTipoConferimento);
                    }
                }
                return null;
            }
        }
    }
}
