/*
 * Computes the voltage drop along a single-phase cable from load power, nominal voltage, cable
 * section, length, frequency and cosfi, all held as named variables through the base class's
 * getVarD and setVar. The input properties only store values. recalc reads them, passes them to
 * libf_Electr.calcDV and writes DV and DVmax, which have getters only. Defaults come from init,
 * which the constructors taking an index call (the three-argument one only when bInit is true). A
 * nested StringConverter limits the section, a string, to the entries of _ListofSezione in the
 * property grid.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiCalcDVLinea : csiCalcObject
    {
        public csiCalcDVLinea(csiComponent component) : base(component, 0)
        {
        }

        public csiCalcDVLinea(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiCalcDVLinea(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
            // Each default is written only when the stored value is 0, so values already set are
            // kept. A value deliberately set to 0 is replaced too: Vn = 0 becomes 230.
            if (this.Potenza == 0) Potenza = 1000;
            if (this.cosfi == 0) cosfi = 0.95;
            if (this.freq == 0) freq = 50;
            if (this.Lunghezza == 0) Lunghezza = 10;
            if (this.Vn == 0) Vn = 230;
        }


        /// <summary>
        /// The letter prefixes make the property grid, which sorts categories alphabetically by
        /// default, show Generale before Calcolo.
        /// </summary>
        public const string catGenerale = "A) Generale";
        public const string catCalcolo = "C) Calcolo";

        #region OBJ

        public override string objectName()
        {
            return "CalcDVLinea";
        }

        public override int csiType()
        {
            return 3291;
        }

        public override int getIcon(int mode)
        {
            return 1061;
        }

        #endregion OBJ

        #region PROP

        [SdM(uSdM.W, uSdM.W)]
        [DisplayName("Potenza")]
        [Description("Potenza")]
        [Category(catGenerale)]
        public double Potenza
        {
            get { return getVarD("Potenza"); }
            set
            {
                setVar("Potenza", value);
            }
        }

        /// <summary>
        /// Lista delle sezioni di cavo disponibili per la scelta di Sezione.
        /// </summary>
        public static string[] _ListofSezione = { "1.5", "2.5", "4", "6" };

        /// <summary>
        /// Classe per la scelta della sezione del cavo
        /// </summary>
        private class objStringConverter : StringConverter
        {
            /// <summary>
            /// Returning true here and from GetStandardValuesExclusive makes the property grid
            /// offer a drop-down list and accept only its entries, not free text.
            /// </summary>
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
                // The list is given only to a property named Sezione. For any other property null
                // is returned and no standard values are offered.
                if ((context.PropertyDescriptor.Name.Equals("Sezione")))
                {
                    return new TypeConverter.StandardValuesCollection(_ListofSezione);
                }

                return null;
            }
        }


        [SdM(uSdM.mmq, uSdM.mmq)]
        [DisplayName("Sezione cavo")]
        [Description("Sezione del cavo: 1.5,2.5,4,6 mmq")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string Sezione
        {
            // The first list entry, "1.5", is passed to getCheckString as the fallback value.
            get { return getCheckString("Sezione", _ListofSezione[0]); }
            set
            {
                setVar("Sezione", value);
            }
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Lunghezza cavo")]
        [Description("Lunghezza del cavo")]
        [Category(catGenerale)]
        public double Lunghezza
        {
            get { return getVarD("Lunghezza"); }
            set
            {
                setVar("Lunghezza", value);
            }
        }

        [SdM(uSdM.V, uSdM.V)]
        [DisplayName("Tensione nominale")]
        [Description("Valore nominale della tensione della linea elettrica monofase")]
        [Category(catGenerale)]
        public double Vn
        {
            get { return getVarD("Vn"); }
            set
            {
                setVar("Vn", value);
            }
        }



        [SdM(uSdM.Hz, uSdM.Hz)]
        [DisplayName("Frequenza nominale")]
        [Description("Valore nominale della frequenza della linea elettrica monofase")]
        [Category(catGenerale)]
        public double freq
        {
            get { return getVarD("freq"); }
            set
            {
                setVar("freq", value);
            }
        }

        [DisplayName("Cosfi")]
        [Description("Valore nominale Cosfi")]
        [Category(catGenerale)]
        public double cosfi
        {
            get { return getVarD("cosfi"); }
            set
            {
                setVar("cosfi", value);
            }
        }

        [SdM(uSdM.V, uSdM.V)]
        [DisplayName("Caduta di tensione")]
        [Description("Caduta di tensione massima nella linea")]
        [Category(catCalcolo)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DV
        {
            // DV and DVmax are written only by recalc, so they show the result of the last
            // recalculation, not of the current inputs.
            get { return getVarD("DV"); }
        }


        [DisplayName("%Caduta di tensione")]
        [Description("% Caduta di tensione nella linea: deve essere inferiore al 4%")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DVmax
        {
            get { return getVarD("DVmax"); }
        }
        #endregion PROP

        #region METHOD

        public override bool recalc(string name)
        {
            // Sezione is converted from its string form to a number for the call. The local DV
            // hides the property of the same name, so the percentage below uses this fresh result,
            // not the stored one.
            double DV = libf_Electr.calcDV(Potenza, Vn, ExtConvert.ToDouble(Sezione), Lunghezza, freq, cosfi);
            setVar("DV", DV);
            // DVmax is the drop as a percentage of Vn: DV = 4.6 V with Vn = 230 V gives 4.6 * 100
            // / 230 = 2. With Vn = 0 this double division does not throw; it yields Infinity or
            // NaN.
            setVar("DVmax", DV * 100 / Vn);
           
            return true;
        }


        #endregion METHOD
    }
}
