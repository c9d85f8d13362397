/*
 * Holds the inputs for a fire-resistance check of a timber floor and derives two charring depths
 * from them. The REI class is turned into an exposure time in minutes by getTmin. dchar multiplies
 * that time by beta0, and def adds d0 scaled by getKo to dchar, so def re-reads dchar each time it
 * is asked. All values live in the base object's variable store through getVarD, setVar and
 * setVarD, and init fills zero-valued parameters with defaults. The nested converter gives REI and
 * Esposizione fixed drop-down lists in a property grid.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class zenlelixResistenzaFuocoSolaioLegno : zenlelixObject
    {
        public const string catParametri = "A) Parametri";
        public const string catCalcolo = "D) Calcolo resistenza";

        public zenlelixResistenzaFuocoSolaioLegno(zenlelixComponent component)
            : base(component, 0)
        {
        }

        public zenlelixResistenzaFuocoSolaioLegno(zenlelixComponent component, int index)
            : base(component, index)
        {
        }

        public zenlelixResistenzaFuocoSolaioLegno(zenlelixComponent component, int index, bool bInit)
            : base(component, index)
        {
            // With bInit false the parameters keep whatever is stored, including zeros, until init
            // is called.
            if (bInit) init();
        }

        public override void init()
        {
            base.init();
            // Zero is the only "unset" marker, so a stored 0 is replaced by these defaults on
            // every init and none of the three can stay at zero through init.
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
            return "ResistenzaFuocoSolaioLegno";
        }

        public override int zenlelixType()
        {
            return 3246;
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
        /// Grows linearly over the first 20 minutes and is capped at 1: t=0 gives 0, t=10 gives
        /// 0.5, and t=20 or more gives 1.
        /// </summary>
        public double getKo(double t)
        {
            if (t >= 20)
                return 1;
            else
                return (t / 20); // lineare su 20 minuti
        }
        /// <summary>
        /// The match is exact and case-sensitive. Any string other than the four list entries
        /// yields 0, which makes dchar 0 and, since getKo(0) is 0, def 0 as well.
        /// </summary>
        public double getTmin(string REI)
        {
            if (REI.Equals("10 min"))
                return 10;
            if (REI.Equals("30 min"))
                return 30;
            if (REI.Equals("60 min"))
                return 60;
            if (REI.Equals("120 min"))
                return 120;
            return 0;
        }

        public static string[] _ListofTipoREI = new string[] { "10 min", "30 min", "60 min", "120 min" };
        [Description("Classe di resistenza REI")]
        [Category(catParametri)]
        [TypeConverter(typeof(objStringConverter))]
        public string REI
        {
            get
            {
                // The first list entry is passed to getCheckString as the fallback value.
                return getCheckString("REI", _ListofTipoREI[0]);
            }
            set
            {
                setVar("REI", value);
            }
        }
        [DisplayName("Zona alterata")]
        [Description("Zona alterata")]
        [Category(catParametri)]
        public double d0
        {
            get { return getVarD("d0"); }
            set { setVar("d0", value); }
        }
        [DisplayName("Coefficiente frattile resistenza")]
        [Description("Coefficiente frattile di resistenza")]
        [Category(catParametri)]
        public double kfi
        {
            get { return getVarD("kfi"); }
            set { setVar("kfi", value); }
        }
        [DisplayName("Velocità carbonizzazione")]
        [Description("Velocità di carbonizzazione")]
        [Category(catParametri)]
        public double beta0
        {
            get { return getVarD("beta0"); }
            set { setVar("beta0", value); }
        }
        public static string[] _ListofTipoEsposizione = new string[] { "3 lati", "4 lati" };
        [Description("Tipo di esposizione")]
        [Category(catParametri)]
        [TypeConverter(typeof(objStringConverter))]
        public string Esposizione
        {
            get
            {
                return getCheckString("Esposizione", _ListofTipoEsposizione[0]);
            }
            set
            {
                setVar("Esposizione", value);
            }
        }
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
            /// <summary>
            /// The list is chosen by the property's name, so this converter only serves REI and
            /// Esposizione. Any other property name gets null.
            /// </summary>
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("REI"))
                {
                    return new TypeConverter.StandardValuesCollection(_ListofTipoREI);
                }
                if (context.PropertyDescriptor.Name.Equals("Esposizione"))
                {
                    return new TypeConverter.StandardValuesCollection(_ListofTipoEsposizione);
                }
                return null;
            }
        }
        [DisplayName("Spessore di carbonizzazione")]
        [Description("Spessore di carbonizzazione")]
        [SdM(uSdM.mm, uSdM.mm)]
        [Category(catCalcolo)]
        public double dchar
        {
            get
            {
                // With REI "30 min" and beta0 0.8, this gives 0.8 × 30 = 24. The value is stored
                // under "dchar" through setVarD, and what setVarD returns is passed back.
                double Tmin = getTmin(REI);
                double d = beta0 * Tmin;
                return setVarD("dchar", d);
            }
        }
        [DisplayName("Profondità di carbonizzazione")]
        [Description("Profondità di carbonizzazione")]
        [SdM(uSdM.mm, uSdM.mm)]
        [Category(catCalcolo)]
        public double def
        {
            get
            {
                double Tmin = getTmin(REI);
                // This reads dchar through its getter, so that value is recomputed first. With the
                // defaults and "30 min" this gives 24 + 1 × 7 = 31; with "10 min" it gives 8 + 0.5
                // × 7 = 11.5.
                double d = dchar + getKo(Tmin) * d0;
                return setVarD("def", d);
            }
        }
    }
}
