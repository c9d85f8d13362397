/*
 * Holds one set of slab limit-state options: the concrete and steel partial factors for
 * ultimate-state design, with defaults 1.5 and 1.15, and the environment and reinforcement choices
 * for the crack check with their crack-width limits. isSingle returns true. The two string choices
 * are offered as closed drop-downs built from the static lists Solaio._ListofTipoAmbiente and
 * SolaioLC._ListofTipoArmatura.
 */
using System;

namespace selbeZa
{
    public class csiOpzioniSLSolaio : csiObject
    {
        private const string catResistenza = "F1) Fattori di resistenza di calcolo Gamma";
        private const string catFessurazione = "F2) Verifica a Fessurazione";

        /// <summary>
        /// This overload passes index 0 to the base and does not call init.
        /// </summary>
        public csiOpzioniSLSolaio(csiComponent component) : base(component, 0) { }

        public csiOpzioniSLSolaio(csiComponent component, int index) : base(component, index) { init(); }

        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
            this.SLU_fcd = 1.5;
            this.SLU_fsd = 1.15;
        }

        public override string objectName()
        {
            return ("OpzioniSLSolaio");
        }

        public override int csiType()
        {
            return 3105;
        }

        public override bool isSingle()
        {
            return (true);
        }

        /// <summary>
        /// Returns false for every name, SLF_ambiente and SLF_armatura included.
        /// </summary>
        public override bool recalc(string name)
        {
            if (name.Equals("SLF_ambiente"))
            {
            }
            else if (name.Equals("SLF_armatura"))
            {
            }
            return (false);
        }

        [System.ComponentModel.DisplayName("SLU per cls")]
        [System.ComponentModel.Description("SLU per cls")]
        [System.ComponentModel.Category("F1) Fattori di resistenza di calcolo Gamma")]
        public double SLU_fcd { get { return (this.getVarD("SLU_fcd")); } set { this.setVar("SLU_fcd", value); } }

        [System.ComponentModel.DisplayName("SLU per acciaio")]
        [System.ComponentModel.Description("SLU per acciaio")]
        [System.ComponentModel.Category("F1) Fattori di resistenza di calcolo Gamma")]
        public double SLU_fsd { get { return (this.getVarD("SLU_fsd")); } set { this.setVar("SLU_fsd", value); } }

        /// <summary>
        /// Closed drop-down for the property grid: SLF_ambiente and SLF_armatura get their lists,
        /// and any other property gets null.
        /// </summary>
        private class objStringConverter : System.ComponentModel.StringConverter
        {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return (true);
            }

            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return (true);
            }

            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("SLF_ambiente"))
                {
                    return (new System.ComponentModel.TypeConverter.StandardValuesCollection(Solaio._ListofTipoAmbiente));
                }
                if (context.PropertyDescriptor.Name.Equals("SLF_armatura"))
                {
                    return (new System.ComponentModel.TypeConverter.StandardValuesCollection(SolaioLC._ListofTipoArmatura));
                }
                return (null);
            }
        }


        /// <summary>
        /// The getter passes the first environment entry to getCheckString as the fallback, so
        /// Solaio._ListofTipoAmbiente must be non-null and non-empty whenever it is read.
        /// </summary>
        [System.ComponentModel.Description("Condizioni ambiente per SL fessurazione")]
        [System.ComponentModel.Category("F2) Verifica a Fessurazione")]
        [System.ComponentModel.TypeConverter(typeof(csiOpzioniSLSolaio.objStringConverter))]
        public string SLF_ambiente { get { return (this.getCheckString("SLF_ambiente", Solaio._ListofTipoAmbiente[0])); } set { this.setVar("SLF_ambiente", value); } }

        /// <summary>
        /// Same rule with the first entry of SolaioLC._ListofTipoArmatura.
        /// </summary>
        [System.ComponentModel.Description("Tipo di armatura per SL fessurazione")]
        [System.ComponentModel.Category("F2) Verifica a Fessurazione")]
        [System.ComponentModel.TypeConverter(typeof(csiOpzioniSLSolaio.objStringConverter))]
        public string SLF_armatura { get { return (this.getCheckString("SLF_armatura", SolaioLC._ListofTipoArmatura[0])); } set { this.setVar("SLF_armatura", value); } }

        /// <summary>
        /// Read-only here; the value comes from the stored variable wlim_qp, which this class never
        /// writes.
        /// </summary>
        [System.ComponentModel.DisplayName("wlim quasi permanente")]
        [System.ComponentModel.Description("Apertura fessure limite in condizione quasi permanente")]
        [System.ComponentModel.Category("F2) Verifica a Fessurazione")]
        public double wlim_qp { get { return (this.getVarD("wlim_qp")); } }

        /// <summary>
        /// Likewise read-only, taken from the stored variable wlim_freq.
        /// </summary>
        [System.ComponentModel.DisplayName("wlim frequente")]
        [System.ComponentModel.Description("Apertura fessure limite  in condizione frequente")]
        [System.ComponentModel.Category("F2) Verifica a Fessurazione")]
        public double wlim_freq { get { return (this.getVarD("wlim_freq")); } }
    }
}
