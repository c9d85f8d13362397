/*
 * Sizes a pressure tank for a pumping group from supply pressure, upstream losses, the cut-in and
 * cut-out pressures, the group's flow and the allowed starts per hour. Pmonte and H are derived on
 * every read and are also written back to the shared store. calc supplies suggested values for
 * Potenza, from H and Q, and for Sh, from Potenza, through the Pompa helper. recalc then uses Q,
 * Sh, Pmax and Pmin to write Volume. The chain runs Pa and DY to Pmonte, then to H, then to
 * Potenza, then to Sh, then to Volume.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiCalcAutoclave : csiCalcObject
    {
        /// <summary>
        /// Grid category names for the plant, pumping-group and tank sections.
        /// </summary>
        public const string catImpianto = "B) Impianto";
        public const string catPompaggio = "C) Gruppo di pompaggio";
        public const string catAutoclave = "D) Autoclave";

        public csiCalcAutoclave(csiComponent component) : base(component, 0)
        {
            init();
        }

        public csiCalcAutoclave(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        /// <summary>
        /// With bInit false, init is not called.
        /// </summary>
        public csiCalcAutoclave(csiComponent component, int index, bool bInit)
            : base(component, index)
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
            base.init();
        }

        public override string objectName()
        {
            return "CalcAutoclave";
        }

        public override int csiType()
        {
            return 3284;
        }

        public override int getIcon(int mode)
        {
            return 1131;
        }

        /// <summary>
        /// Works out the tank volume from flow, starts per hour and the pressure band.
        /// </summary>
        public override bool recalc(string name) //recalc
        {
          
            double dVolume = 0f;

            // Equal cut-in and cut-out pressures would divide by zero. In that case nothing is
            // written, so Volume keeps its previous value.
            if (Pmax - Pmin == 0f)
                return true;

            // Evaluated left to right. For example, with Q=2, Sh=10, Pmax=40 and Pmin=30: 30*2*60
            // = 3600, /10 = 360, *50 = 18000, /10 = 1800 litres.
            dVolume = 30 * Q * 60 / Sh * (Pmax + 10) / (Pmax - Pmin);
            setVar("Volume", dVolume);

            return true;
        }

        /// <summary>
        /// Returns a computed value for the two names it knows and passes any other value back
        /// unchanged. Potenza and Sh are also the two properties that carry the edsCalcObjectEditor
        /// attribute.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("Potenza"))
            {
                // Reading H also refreshes Pmonte and H in the store, so the power follows the
                // current Pa, DY and Pmax. The 0.6 is passed to getPotenza as a fixed argument.
                return Pompa.getPotenza(H, Q, 0.6);
            }
            if (varname.Equals("Sh"))
            {
                // Uses the Potenza currently stored, so Potenza should be settled before Sh is
                // worked out.
                return Pompa.getMaxAttacchi(Potenza);
            }

            return value;
        } 

        [SdMAttribute(uSdM.mca, uSdM.mca)]
        [RangeAttribute("[10;100]")]
        [DisplayNameAttribute("Pressione acquedotto")]
        [DescriptionAttribute("Pressione dall'acquedotto")]
        [CategoryAttribute(catImpianto)]
        public double Pa
        {
            get
            {
                return getVarD("Pa");
            }
            set
            {
                if (checkRange("Pa", value))
                    setVar("Pa", value);
                else
                    showRange("Pa");
            }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [RangeAttribute("[0;100]")]
        [DisplayNameAttribute("Perdite di carico")]
        [DescriptionAttribute("Perdite di carico nel tratto di monte")]
        [CategoryAttribute(catImpianto)]
        public double DY
        {
            get
            {
                return getVarD("DY");
            }
            set
            {
                if (checkRange("DY", value))
                    setVar("DY", value);
                else
                    showRange("DY");
            }
        }

        /// <summary>
        /// Read-only and derived. For example, Pa 30 and DY 5 give 25.
        /// </summary>
        [SdMAttribute(uSdM.mca, uSdM.mca)]
        [DisplayNameAttribute("Pressione a monte pompa")]
        [DescriptionAttribute("Pressione a monte della pompa")]
        [CategoryAttribute(catImpianto)]
        public double Pmonte
        {
            get
            {
                // Computes Pa - DY on each read, stores it with setVarD and returns what setVarD
                // returns.
                return setVarD("Pmonte", Pa - DY);
            }
        }

        [SdMAttribute(uSdM.mca, uSdM.mca)]
        [RangeAttribute("[10;100]")]
        [DisplayNameAttribute("Pressione minima di attacco")]
        [DescriptionAttribute("Pressione minima che attacca la pompa")]
        [CategoryAttribute(catPompaggio)]
        public double Pmin
        {
            get
            {
                return getVarD("Pmin");
            }
            set
            {
                if (checkRange("Pmin", value))
                    setVar("Pmin", value);
                else
                    showRange("Pmin");
            }
        }

        [SdMAttribute(uSdM.mca, uSdM.mca)]
        [RangeAttribute("[10;100]")]
        [DisplayNameAttribute("Pressione massima di stacco")]
        [DescriptionAttribute("Pressione massima di stacco")]
        [CategoryAttribute(catPompaggio)]
        public double Pmax
        {
            get
            {
                return getVarD("Pmax");
            }
            set
            {
                if (checkRange("Pmax", value))
                    setVar("Pmax", value);
                else
                    showRange("Pmax");
            }
        }

        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [RangeAttribute("[1;10]")]
        [DisplayNameAttribute("Portata gruppo")]
        [DescriptionAttribute("Portata del gruppo di pompaggio")]
        [CategoryAttribute(catPompaggio)]
        public double Q
        {
            get
            {
                return getVarD("Q");
            }
            set
            {
                if (checkRange("Q", value))
                    setVar("Q", value);
                else
                    showRange("Q");
            }
        }

        /// <summary>
        /// Derived from Pmax and Pmonte. For example, Pmax 40 with Pmonte 25 gives 15; reading it
        /// also stores H.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayNameAttribute("Prevalenza gruppo")]
        [DescriptionAttribute("Prevalenza del gruppo di pompaggio")]
        [CategoryAttribute(catPompaggio)]
        public double H
        {
            get
            {
                return setVarD("H",Pmax - Pmonte);
            }
        }

        [SdMAttribute(uSdM.kW, uSdM.kW)]
        [Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [RangeAttribute("[0;100]")]
        [DisplayNameAttribute("Potenza gruppo")]
        [DescriptionAttribute("Potenza della pompa")]
        [CategoryAttribute(catPompaggio)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Potenza
        {
            get
            {
                return getVarD("Potenza");
            }
            set
            {
                if (checkRange("Potenza", value))
                    setVar("Potenza", value);
                else
                    showRange("Potenza");
            }
        }

        [Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [RangeAttribute("[1;30]")]
        [DisplayNameAttribute("Attacchi/stacchi orari")]
        [DescriptionAttribute("Numero di attacchi/stacchi orario della pompa")]
        [CategoryAttribute(catPompaggio)]
        public double Sh
        {
            get
            {
                return getVarD("Sh");
            }
            set
            {
                if (checkRange("Sh", value))
                    setVar("Sh", value);
                else
                    showRange("Sh");
            }
        }


        /// <summary>
        /// Written only by recalc.
        /// </summary>
        [SdMAttribute(uSdM.litri, uSdM.litri)]
        [DescriptionAttribute("Volume autoclave")]
        [CategoryAttribute(catAutoclave)]
        public double Volume
        {
            get
            {
                return getVarD("Volume");
            }
        }

    }
}
