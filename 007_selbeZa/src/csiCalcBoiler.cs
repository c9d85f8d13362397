/*
 * Sizes a domestic hot-water boiler, the area of its heating coil and the hourly heat the boiler
 * needs. init fills any zero input with a default. recalc derives the hourly heat Qh from the
 * demand and the temperature rise over the gap between preheating and peak periods, then the
 * storage volume from Qh and the storage temperature rise, then the coil area from Qh, K and the
 * mean temperatures. Inputs and results share the base object's named variable store, and the
 * results are exposed as read-only properties.
 */
using System.ComponentModel;

namespace selbeZa
{
    public class csiCalcBoiler : csiCalcObject
    {
        /// <summary>
        /// Grid category names for the boiler, coil and heat-source sections.
        /// </summary>
        public const string catBoiler = "B) Boiler";
        public const string catSerpentina = "C) Serpentina";
        public const string catCaldaia = "D) Caldaia";

        public csiCalcBoiler(csiComponent component)
            : base(component, 0)
        {
            init();
        }

        public csiCalcBoiler(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        /// <summary>
        /// With bInit false, the defaults below are not applied, so inputs can stay 0 until set.
        /// </summary>
        public csiCalcBoiler(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        /// <summary>
        /// A value of 0 counts as unset, so an input left at 0 is replaced by its default whenever
        /// init runs. Every default lies inside its property's declared range. tms has no default,
        /// so S stays 0 until tms is entered.
        /// </summary>
        public override void init()
        {
            base.init();

            if (Consumo == 0)
                Consumo = 300;

            if (tu == 0)
                tu = 40;

            if (tf == 0)
                tf = 15;

            if (tpu == 0)
                tpu = 1.5f;

            if (ta == 0)
                ta = 60;

            if (tpr == 0)
                tpr = 2;

            if (K == 0)
                K = 520;
        }

        public override string objectName()
        {
            return "CalcBoiler";
        }

        public override int csiType()
        {
            return 3278;
        }

        public override int getIcon(int mode)
        {
            return 76;
        }

        /// <summary>
        /// Works out the hourly heat, the boiler volume and the coil area, then stores all three.
        /// </summary>
        public override bool recalc(string name) //recalc
        {
            // Skips the calculation when either divisor would be zero, for example when tpr equals
            // tpu. The stored results are then left unchanged.
            if (this.tpr - this.tpu == 0 || ta - tf == 0)
                return true;

            // Litres times degrees per hour; the Qh property labels this kcal/h. With the
            // defaults: 300*(40-15)/(2-1.5) = 7500/0.5 = 15000.
            double Cs = this.Consumo * (this.tu - this.tf) / (this.tpr - this.tpu);
            // With the defaults: 15000*2/(60-15) = 30000/45, about 666.7 litres.
            double Vb = Cs * this.tpr / (this.ta - this.tf);
            // Mean storage-side temperature; 37.5 with the defaults.
            double tme = (ta + tf) / 2; //temperatura media

            double S = 0;
            // The area is only computed when tms and K are both positive, otherwise it stays 0.
            // With K 520 and tms 70, the divisor is 520*(70-37.5) = 16900.
            if (tms > 0 && K>0)
                S = Qh /(K*(tms-tme));

            // The hourly heat is stored under Qh, which is the name the Qh property reads.
            setVar("Qh", Cs);
            setVar("Volume", Vb);
            setVar("S", S);

            return true;
        }

        /// <summary>
        /// Demand in litres, allowed range 0..200000; init turns a 0 into 300.
        /// </summary>
        [SdMAttribute(uSdM.litri, uSdM.litri)]
        [RangeAttribute("[0;200000]")]
        [DisplayNameAttribute("Fabbisogno A.C.S.")]
        [DescriptionAttribute("Fabbisogno A.C.S. in funzione degli alloggi")]
        [CategoryAttribute("A) Generale")]
        public double Consumo
        {
            get
            {
                return getVarD("Consumo");
            }
            set
            {
                if (checkRange("Consumo", value))
                    setVar("Consumo", value);
                else
                    showRange("Consumo");
            }
        }

        [SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
        [RangeAttribute("[30;80]")]
        [DisplayNameAttribute("Temperatura utilizzo")]
        [DescriptionAttribute("Temperatura di utilizzo. Tipicamente 40°")]
        [CategoryAttribute("A) Generale")]
        public double tu
        {
            get
            {
                return getVarD("tu");
            }
            set
            {
                if (checkRange("tu", value))
                    setVar("tu", value);
                else
                    showRange("tu");
            }
        }

        [SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
        [RangeAttribute("[5;20]")]
        [DisplayNameAttribute("Temperatura fredda")]
        [DescriptionAttribute("Temperatura di acqua fredda 8°-15°")]
        [CategoryAttribute("A) Generale")]
        public double tf
        {
            get
            {
                return getVarD("tf");
            }
            set
            {
                if (checkRange("tf", value))
                    setVar("tf", value);
                else
                    showRange("tf");
            }
        }

        [SdMAttribute(uSdM.ore, uSdM.ore)]
        [RangeAttribute("[1;3]")]
        [DisplayNameAttribute("Intervallo di punta")]
        [DescriptionAttribute("Periodo di punta. Tipicamente 1.5ore")]
        [CategoryAttribute("A) Generale")]
        public double tpu
        {
            get
            {
                return getVarD("tpu");
            }
            set
            {
                if (checkRange("tpu", value))
                    setVar("tpu", value);
                else
                    showRange("tpu");
            }
        }


        [SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
        [RangeAttribute("[50;70]")]
        [DisplayNameAttribute("Temperatura accumulo")]
        [DescriptionAttribute("temperatura di accumulo")]
        [CategoryAttribute(catBoiler)]
        public double ta
        {
            get
            {
                return getVarD("ta");
            }
            set
            {
                if (checkRange("ta", value))
                    setVar("ta", value);
                else
                    showRange("ta");
            }
        }

        [SdMAttribute(uSdM.ore, uSdM.ore)]
        [RangeAttribute("[1;3]")]
        [DisplayNameAttribute("Periodo di preriscaldamento")]
        [DescriptionAttribute("periodo di preriscaldamento. Tipicamente 2h")]
        [CategoryAttribute(catBoiler)]
        public double tpr
        {
            get
            {
                return getVarD("tpr");
            }
            set
            {
                if (checkRange("tpr", value))
                    setVar("tpr", value);
                else
                    showRange("tpr");
            }
        }

        [SdMAttribute(uSdM.litri, uSdM.litri)]
        [DisplayNameAttribute("Volume boiler")]
        [DescriptionAttribute("Volume del boiler")]
        [CategoryAttribute(catBoiler)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Volume
        {
            get
            {
                return getVarD("Volume");
            }
        }


        [SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
        [RangeAttribute("[50;80]")]
        [DisplayNameAttribute("Temperatura media")]
        [DescriptionAttribute("temperatura media del fluido scaldante (media tra entrata e uscita)")]
        [CategoryAttribute(catSerpentina)]
        public double tms
        {
            get
            {
                return getVarD("tms");
            }
            set
            {
                if (checkRange("tms", value))
                    setVar("tms", value);
                else
                    showRange("tms");
            }
        }

        /// <summary>
        /// Stored as given and only used in the area calculation.
        /// </summary>
        [RangeAttribute("[400;600]")]
        [DisplayNameAttribute("Coeff.di scambio termico")]
        [DescriptionAttribute("Coefficiente di scambio termico (500=tubi in ferro,520=tubi in rame) [kcal/h/mq/°C]")]
        [CategoryAttribute(catSerpentina)]
        public double K
        {
            get
            {
                return getVarD("K");
            }
            set
            {
                if (checkRange("K", value))
                    setVar("K", value);
                else
                    showRange("K");
            }
        }


        /// <summary>
        /// Output of recalc; 0 when tms or K is not positive.
        /// </summary>
        [SdMAttribute(uSdM.mq, uSdM.mq)]
        [DisplayNameAttribute("Superficie")]
        [DescriptionAttribute("Superficie")]
        [CategoryAttribute(catSerpentina)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double S
        {
            get
            {
                return getVarD("S");
            }
        }

        /// <summary>
        /// Written by recalc from the value computed as Cs.
        /// </summary>
        [SdMAttribute(uSdM.kcal_h, uSdM.kcal_h)]
        [DisplayNameAttribute("Calore orario")]
        [DescriptionAttribute("Calore orario")]
        [CategoryAttribute(catCaldaia)]
        public double Qh
        {
            get
            {
                return getVarD("Qh");
            }
        }
    }
}
