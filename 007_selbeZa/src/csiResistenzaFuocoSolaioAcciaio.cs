/*
 * Computes charring values for fire resistance (type 3251) from a chosen REI class and stored
 * parameters. init gives defaults to d0, kfi and beta0 when they are zero. getTmin turns the REI
 * label into minutes, and getKo turns those minutes into a factor. dchar is beta0 times the
 * minutes, and def adds d0 scaled by getKo to dchar. Both computed values are stored as they are
 * read.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiResistenzaFuocoSolaioAcciaio : csiObject
    {
        public const string catParametri = "A) Parametri";
        public const string catCalcolo = "D) Calcolo resistenza";

        public csiResistenzaFuocoSolaioAcciaio(csiComponent component) : base(component, 0)
        {
        }

        /// <summary>
        /// This constructor does not call init, so the zero-value defaults are not applied here.
        /// </summary>
        public csiResistenzaFuocoSolaioAcciaio(csiComponent component, int index) : base(component, index)
        {
        }

        public csiResistenzaFuocoSolaioAcciaio(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void init()
        {
            base.init();
            // A zero value is read as unset. An explicit zero entered by the user is therefore
            // replaced by the default on the next init.
            if (d0 == 0) d0 = 7;
            if (kfi == 0) kfi = 1.25;
            if (beta0 == 0) beta0 = 0.8;
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName()
        {
            return "ResistenzaFuocoSolaioAcciaio";
        }

        public override int csiType()
        {
            return 3251;
        }

        public override bool isSingle()
        {
            return true;
        }

        public override int getIcon(int mode)
        {
            return 189;
        }

        /// <summary>
        /// Grows linearly up to 20 minutes and is capped at 1 from then on: t = 10 gives 0.5, while
        /// t = 30 gives 1.
        /// </summary>
        public double getKo(double t)
        {
            if (t >= 20) return 1;
            return (t / 20);
        }

        /// <summary>
        /// Accepts only the four labels of _ListofTipoREI.
        /// </summary>
        public double getTmin(string REI)
        {
            if (REI.Equals("10 min"))
                return 10;
            else if (REI.Equals("30 min"))
                return 30;
            else if (REI.Equals("60 min"))
                return 60;
            else if (REI.Equals("120 min"))
                return 120;
                // Any other label, including an empty string, yields 0 minutes, which makes dchar
                // 0 and def 0.
                return 0;
        }

        public static string[] _ListofTipoREI = { "10 min", "30 min", "60 min", "120 min" };
        public static string[] _ListofTipoEsposizione = { "3 lati", "4 lati" };

        /// <summary>
        /// Drop-downs are offered only for REI and Esposizione. Esposizione is stored but not used
        /// by either calculation in this class.
        /// </summary>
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
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("REI"))
                    return new TypeConverter.StandardValuesCollection(_ListofTipoREI);
                else if (context.PropertyDescriptor.Name.Equals("Esposizione"))
                    return new TypeConverter.StandardValuesCollection(_ListofTipoEsposizione);
                else
                    return null;
            }
        }

        [Description("Classe di resistenza REI")]
        [Category("A) Parametri")]
        [TypeConverter(typeof(objStringConverter))]
        public string REI
        {
            get { return getCheckString("REI", _ListofTipoREI[0]); }
            set { setVar("REI", value); }
        }

        [DisplayName("Zona alterata")]
        [Description("Zona alterata")]
        [Category("A) Parametri")]
        public double d0
        {
            get { return getVarD("d0"); }
            set { setVar("d0", value); }
        }

        [DisplayName("Coefficiente frattile resistenza")]
        [Description("Coefficiente frattile di resistenza")]
        [Category("A) Parametri")]
        public double kfi
        {
            get { return getVarD("kfi"); }
            set { setVar("kfi", value); }
        }

        [DisplayName("Velocità carbonizzazione")]
        [Description("Velocità di carbonizzazione")]
        [Category("A) Parametri")]
        public double beta0
        {
            get { return getVarD("beta0"); }
            set { setVar("beta0", value); }
        }

        [Description("Tipo di esposizione")]
        [Category("A) Parametri")]
        [TypeConverter(typeof(objStringConverter))]
        public string Esposizione
        {
            get { return getCheckString("Esposizione", _ListofTipoEsposizione[0]); }
            set { setVar("Esposizione", value); }
        }

        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("Spessore di carbonizzazione")]
        [Description("Spessore di carbonizzazione")]
        [Category("D) Calcolo resistenza")]
        public double dchar
        {
            // Example: REI "30 min" with beta0 0.8 gives 24.
            get {
                double tmin = getTmin(REI);
                double val = beta0 * tmin;
                return setVarD("dchar", val);
            }
        }

        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("Profondità di carbonizzazione")]
        [Description("Profondità di carbonizzazione")]
        [Category("D) Calcolo resistenza")]
        public double def
        {
            // Adds the altered zone to the charring thickness, scaled by getKo. "30 min" gives 24
            // + 1 × 7 = 31, while "10 min" gives 8 + 0.5 × 7 = 11.5.
            get { double tmin = getTmin(REI);
                double val = dchar + getKo(tmin) * d0;
                return setVarD("def", val);
            }
        }
    }
}
