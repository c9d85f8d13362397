/*
 * Building variant of the seismic data object. It reuses every input property and the spectrum
 * update of csiNTC18Sisma, but reports its own name and type code. getParameters exports only the
 * SLV acceleration. getBetaStab maps an acceleration in g and the soil category to a beta
 * coefficient.
 */
using System;
using csiParameter;
using System.ComponentModel;
using NTC18;

namespace selbeZa
{
    public class csiNTC18SismaEdificio : csiNTC18Sisma
    {
        public csiNTC18SismaEdificio(csiComponent component) : base(component) { }

        public csiNTC18SismaEdificio(csiComponent component, int index) : base(component, index) { init(); }

        public csiNTC18SismaEdificio(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        public override void setDefault()
        {
            base.setDefault();
        }

        /// <summary>
        /// base.init already runs update, so nothing more is needed here.
        /// </summary>
        public override void init()
        {
            base.init();
        }

        /// <summary>
        /// Inherited properties still use the base converter named in their attributes; this nested
        /// class offers no list for any property.
        /// </summary>
        public class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns a value by acceleration band in g: up to 0.1 gives 0.20; above 0.1 up to 0.2
        /// gives 0.27 for soil A and 0.24 otherwise; above 0.2 up to 0.4 gives 0.30 for soil A and
        /// 0.28 otherwise. Above 0.4 no branch matches and the starting 0 is returned. For example,
        /// 0.15 g on soil B gives 0.24.
        /// </summary>
        public double getBetaStab(double agg)
        {
            double beta = 0;

            if (agg > 0.2 && agg <= 0.4)
            {
                if (Suolo.Equals("A"))
                    beta = 0.30;
                else
                    beta = 0.28;
            }

            if (agg > 0.1 && agg <= 0.2)
            {
                if (Suolo.Equals("A"))
                    beta = 0.27;
                else
                    beta = 0.24;
            }

            if (agg <= 0.1)
            {
                beta = 0.20;
            }

            return beta;
        }

        public override string objectName() { return "NTC18SismaEdificio"; }
        public override int csiType() { return 3332; }

        /// <summary>
        /// Unlike the base method, ag_SLD is not exported.
        /// </summary>
        public override ParametersList getParameters()
        {
            ParametersList pl = new ParametersList("Sisma");

            pl.set("ag_SLV", this.ag_g_SLV * 9.81); // in m/s^2

            return pl;
        }
    }
}
