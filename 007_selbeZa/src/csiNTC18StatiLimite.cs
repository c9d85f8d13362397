/*
 * Holds one object of limit-state settings: whether to check longitudinal reinforcement for the
 * shear ultimate limit state, the concrete and steel resistance factors, and the environment and
 * reinforcement type for the cracking check. Every value is a named variable edited in the grid.
 * setDefault seeds the factors, and the nested converter offers fixed choices taken from the NTC18
 * lists.
 */
using System;
using csiParameter;
using System.ComponentModel;

namespace selbeZa
{
    public class csiNTC18StatiLimite : csiObject
    {
        private const string catResistenza = "F1) Fattori di resistenza di calcolo Gamma";
        private const string catFessurazione = "F2) Verifica a Fessurazione";

        public csiNTC18StatiLimite(csiComponent component) : base(component) { }

        public csiNTC18StatiLimite(csiComponent component, int index) : base(component, index) { init(); }

        public csiNTC18StatiLimite(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            // Sets the factors only after base.setDefault, so these values win over any base
            // default, giving 1.50 for concrete and 1.15 for steel.
            base.setDefault();
            SLU_fcd = 1.50;
            SLU_fsd = 1.15;
        }

        public override string objectName() { return "NTC18StatiLimite"; }
        public override int csiType() { return 3152; }
        public override bool isSingle() { return true; }

        [Description("Verifica armatura longitudinale per SLU di taglio")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool SLU_VerArmTaglio
        {
            get
            {
                // A stored "0" or an empty string returns false before getVarB is called, so an
                // unset flag reads as unchecked.
                string s = this.getVarS("SLU_VerArmTaglio");
                if (s.Equals("0") || s.Equals(""))
                    return false;
                return this.getVarB("SLU_VerArmTaglio");
            }
            set { this.setVar("SLU_VerArmTaglio", value); }
        }

        [DisplayName("SLU per cls"), Description("SLU per cls")]
        [Category(catResistenza)]
        public double SLU_fcd
        {
            get { return this.getVarD("SLU_fcd"); }
            set { this.setVar("SLU_fcd", value); }
        }

        [DisplayName("SLU per acciaio"), Description("SLU per acciaio")]
        [Category(catResistenza)]
        public double SLU_fsd
        {
            get { return this.getVarD("SLU_fsd"); }
            set { this.setVar("SLU_fsd", value); }
        }

        [Description("Condizioni ambiente per SL fessurazione")]
        [Category(catFessurazione)]
        [TypeConverter(typeof(objStringConverter))]
        public string SLF_ambiente
        {
            get
            {
                // getCheckString is given the first environment type as its fallback.
                return getCheckString("SLF_ambiente", NTC18._ListofTipoAmbiente[0]);
            }
            set { setVar("SLF_ambiente", value); }
        }

        [Description("Tipo di armatura per SL fessurazione")]
        [Category(catFessurazione)]
        [TypeConverter(typeof(objStringConverter))]
        public string SLF_armatura
        {
            get
            {
                // getCheckString is given the first reinforcement type as its fallback.
                return getCheckString("SLF_armatura", NTC18._ListofTipoArmatura[0]);
            }
            set { setVar("SLF_armatura", value); }
        }

        /// <summary>
        /// Offers closed drop-down lists for the two cracking properties, chosen by exact property
        /// name; any other property gets null.
        /// </summary>
        public class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("SLF_ambiente"))
                    return new TypeConverter.StandardValuesCollection(NTC18._ListofTipoAmbiente);
                else if (context.PropertyDescriptor.Name.Equals("SLF_armatura"))
                    return new TypeConverter.StandardValuesCollection(NTC18._ListofTipoArmatura);
                return null;
            }
        }
    }
}
