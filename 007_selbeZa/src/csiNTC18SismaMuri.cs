/*
 * Wall variant that turns the seismic input into horizontal and vertical coefficients Kh and Kv.
 * Its update replaces the base version entirely and does not read the site or default Cu and CSP.
 * It derives Beta_Rib from Beta_SLV and Beta_Stab from getBetaStab(ag_g_SLV), then runs Sisma.calc
 * four times with different acceleration and beta pairs, storing each rounded Kh and Kv pair.
 * Setting Beta_SLV or Beta_SLD recomputes everything at once, and getParameters exports the stored
 * results.
 */
using System;
using csiParameter;
using System.ComponentModel;
using NTC18;

namespace selbeZa
{
    public class csiNTC18SismaMuri : csiNTC18Sisma
    {
        public csiNTC18SismaMuri(csiComponent component) : base(component) { }

        public csiNTC18SismaMuri(csiComponent component, int index) : base(component, index) { init(); }

        public csiNTC18SismaMuri(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            // base.init already reaches this class's update through the virtual call, so update
            // runs once there and once more here.
            base.init();
            update();
        }

        public static string[] _ListofBetaSLV = new string[] { "0.38", "1" };
        public static string[] _ListofBetaSLD = new string[] { "0.47", "1" };

        public class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }

            /// <summary>
            /// Chooses the list by exact property name; any property other than Beta_SLV and
            /// Beta_SLD gets no list.
            /// </summary>
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Beta_SLV"))
                    return new TypeConverter.StandardValuesCollection(_ListofBetaSLV);
                else if (context.PropertyDescriptor.Name.Equals("Beta_SLD"))
                    return new TypeConverter.StandardValuesCollection(_ListofBetaSLD);
                return null;
            }
        }

        /// <summary>
        /// Same banding as the building variant: for example, 0.3 g on soil A gives 0.30, and any
        /// value above 0.4 gives 0.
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

        public override string objectName() { return "NTC18SismaMuri"; }
        public override int csiType() { return 3253; }


        // Ricalcola Spettro
        public override void update()
        {
            // Soil and topography are set once and apply to all four calc calls below.
            Sisma.topografia = Topografia;
            Sisma.suolo = Suolo;

            // calcolo spettro SLV
            double beta = Convert.ToDouble(this.Beta_SLV);

            // ribaltamento
            if (beta == 1.0)
                setVar("Beta_Rib", Math.Round(beta, 4));
            else
                setVar("Beta_Rib", Math.Round(1.5 * beta, 4));
            // stabilità
            setVar("Beta_Stab", Math.Round(getBetaStab(ag_g_SLV), 4));

            // The SLV acceleration serves the SLV, Stab and Rib runs; it changes only at the SLD
            // step.
            Sisma.ag = ag_g_SLV * 9.81; // in m/s^2
            Sisma.beta = Convert.ToDouble(this.Beta_SLV);
            Sisma.calc();
            // SLV
            setVar("Kh_SLV", Math.Round(Sisma.Kh, 4));
            setVar("Kv_SLV", Math.Round(Sisma.Kv, 4));
            // Stab
            Sisma.beta = this.Beta_Stab;
            Sisma.calc();
            setVar("Kh_Stab", Math.Round(Sisma.Kh, 4));
            setVar("Kv_Stab", Math.Round(Sisma.Kv, 4));
            // Rib
            Sisma.beta = System.Convert.ToDouble(this.Beta_Rib);
            Sisma.calc();
            setVar("Kh_Rib", Math.Round(Sisma.Kh, 4));
            setVar("Kv_Rib", Math.Round(Sisma.Kv, 4));

            // calcolo spettro SLD
            Sisma.ag = ag_g_SLD * 9.81; // in m/s^2
            Sisma.beta = Convert.ToDouble(this.Beta_SLD);
            Sisma.calc();
            setVar("Kh_SLD", Math.Round(Sisma.Kh, 4));
            setVar("Kv_SLD", Math.Round(Sisma.Kv, 4));
        }

        /// <summary>
        /// Returns the values stored by the last update without recomputing them, so they are
        /// current only if update has run since the inputs last changed.
        /// </summary>
        public override ParametersList getParameters()
        {
            ParametersList pl = new ParametersList("Sisma");

            pl.set("ag_SLV", this.ag_g_SLV * 9.81); // in m/s^2
            pl.set("Kh_SLV", this.Kh_SLV);
            pl.set("Kv_SLV", this.Kv_SLV);
            pl.set("Kh_Rib", this.Kh_Rib);
            pl.set("Kv_Rib", this.Kv_Rib);
            pl.set("Kh_Stab", this.Kh_Stab);
            pl.set("Kv_Stab", this.Kv_Stab);
            pl.set("ag_SLD", this.ag_g_SLD * 9.81); // in m/s^2
            pl.set("Kh_SLD", this.Kh_SLD);
            pl.set("Kv_SLD", this.Kv_SLD);

            return pl;
        }

        [Position(-1, 3, -1)]
        [DisplayName("Beta"), Description("Coefficiente Beta")]
        [Category(catSLV)]
        [TypeConverter(typeof(objStringConverter))]
        public string Beta_SLV
        {
            get { return this.getCheckString("Beta_SLV", _ListofBetaSLV[0]); }
            set
            {
                this.setVar("Beta_SLV", value);
                this.update();
            }
        }

        /// <summary>
        /// Read-only in the grid; only update writes it, through setVar.
        /// </summary>
        [DisplayName("Kh"), Description("Valore di Kh")]
        [Category(catSLV)]
        public double Kh_SLV
        {
            get { return this.getVarD("Kh_SLV"); }
        }

        [DisplayName("Kv"), Description("Valore di Kv")]
        [Category(catSLV)]
        public double Kv_SLV
        {
            get { return this.getVarD("Kv_SLV"); }
        }

        /// <summary>
        /// Derived from Beta_SLV by update, as traced there.
        /// </summary>
        [DisplayName("Beta"), Description("Coefficiente Beta")]
        [Category(catRib)]
        public double Beta_Rib
        {
            get { return this.getVarD("Beta_Rib"); }
        }

        [DisplayName("Kh"), Description("Valore di Kh")]
        [Category(catRib)]
        public double Kh_Rib
        {
            get { return this.getVarD("Kh_Rib"); }
        }

        [DisplayName("Kv"), Description("Valore di Kv")]
        [Category(catRib)]
        public double Kv_Rib
        {
            get { return this.getVarD("Kv_Rib"); }
        }

        [DisplayName("Beta"), Description("Coefficiente Beta")]
        [Category(catStab)]
        public double Beta_Stab
        {
            get { return this.getVarD("Beta_Stab"); }
        }

        [DisplayName("Kh"), Description("Valore di Kh")]
        [Category(catStab)]
        public double Kh_Stab
        {
            get { return this.getVarD("Kh_Stab"); }
        }

        [DisplayName("Kv"), Description("Valore di Kv")]
        [Category(catStab)]
        public double Kv_Stab
        {
            get { return this.getVarD("Kv_Stab"); }
        }


        /// <summary>
        /// Feeds only the SLD calc; the setter refreshes all results through update.
        /// </summary>
        [Position(-1, 3, -1)]
        [DisplayName("Beta"), Description("Coefficiente Beta")]
        [Category(catSLD)]
        [TypeConverter(typeof(objStringConverter))]
        public string Beta_SLD
        {
            get { return this.getCheckString("Beta_SLD", _ListofBetaSLD[0]); }
            set
            {
                this.setVar("Beta_SLD", value);
                this.update();
            }
        }

        [DisplayName("Kh"), Description("Valore di Kh")]
        [Category(catSLD)]
        public double Kh_SLD
        {
            get { return this.getVarD("Kh_SLD"); }
        }

        [DisplayName("Kv"), Description("Valore di Kv")]
        [Category(catSLD)]
        public double Kv_SLD
        {
            get { return this.getVarD("Kv_SLD"); }
        }
    }
}
