/*
 * Two calculation objects that size a minimum storage volume from a monomial rain law. Each recalc
 * stores its results as named variables through setVar, and the read-only Vmin_calc and Dw
 * properties read them back with getVarD. The plain variant computes areas, the discharge Qu and
 * the emptying time to from its own fields before applying the volume formula. The Lombardia
 * variant first runs its base recalc. When GEV_K and Tr are both nonzero it can swap the rain
 * coefficient for a return-period value aT, and it takes Qmax, Phi and Stot from inv. Constructors
 * that take an index call init unless bInit is false; the single-argument constructors never call
 * it.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Data.Common;

namespace selbeZa
{
    #region csiInvarianzaMetodoSolePiogge
    public class csiInvarianzaMetodoSolePiogge : csiProgettoInvarianzaPiogge
    {
        public csiInvarianzaMetodoSolePiogge(csiComponent component)
            : base(component, 0)
        {
        }

        public csiInvarianzaMetodoSolePiogge(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        public csiInvarianzaMetodoSolePiogge(csiComponent component, int index, bool bInit)
            : base(component, index)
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
        }

        public override string objectName()
        {
            return "InvarianzaMetodoSolePiogge";
        }

        public override int csiType()
        {
            return 624;
        }

        public override int getIcon(int mode)
        {
            return 1180;
        }

        public override bool recalc(string name)
        {
            calcAree();

            // Qu is the base discharge plus the infiltration Qinfil, and it is stored before the
            // test below reads it. The emptying time to is Vol / (Qu * 3.6), and it falls back to
            // 0 when Qu is not positive, so no division by zero or by a negative discharge takes
            // place; for example Vol = 360 and Qu = 10 give 360 / 36 = 10.
            setVar("Qu", calcQu()+Qinfil);

            if (Qu > 0)
                setVar("to", Vol / (Qu * 3600.0 / 1000.0));
            else
                setVar("to", 0);

            // Tp is only a local copy of the rain coefficient a. Vi is the duration stored below
            // as Dw, and tmax is the volume at that duration, which is then scaled by Stot /
            // 10000.
            double Tp = a;
            // Worked example: Qmax = 20, Phi = 0.5, a = 50, n = 0.5 give 20 / 34.75 = 0.5755 and
            // exponent 1 / (0.5 - 1) = -2, so Vi = 0.5755^-2 ≈ 3.019. Then tmax = 250 * 1.7376 -
            // 72 * 3.019 ≈ 217.0, and with Stot = 10000 Vmin_calc is about 217.
            double Vi = System.Math.Pow((Qmax / (2.78 * Phi * Tp * n)), 1 / (n - 1));
            double tmax= (10D * Phi * Tp * System.Math.Pow(Vi, n) - 3.6 * Qmax * Vi);
            setVar("Vmin_calc", tmax * Stot / 10000);
            setVar("Dw", Vi);           // durata critica
            setVar("to_max", 48);       // max 48 h
            return true;
        }

        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume minimo calcolato")]
        [Description("Volume minimo calcolato")]
        [Category("P) Progetto")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vmin_calc
        {
            get
            {
                return getVarD("Vmin_calc");
            }
        }

        [SdMAttribute(uSdM.ore, uSdM.ore)]
        [DisplayName("Durata critica")]
        [Description("Durata critica")]
        [Category("P) Progetto")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Dw
        {
            get
            {
                return getVarD("Dw");
            }
        }
    }
    #endregion

    #region csiInvarianzaMetodoSolePioggeLombardia
    public class csiInvarianzaMetodoSolePioggeLombardia : csiProgettoInvarianzaLombardiaPiogge
    {
        public csiInvarianzaMetodoSolePioggeLombardia(csiComponent component)
            : base(component, 0)
        {
        }

        public csiInvarianzaMetodoSolePioggeLombardia(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        public csiInvarianzaMetodoSolePioggeLombardia(csiComponent component, int index, bool bInit)
            : base(component, index)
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
        }

        public override string objectName()
        {
            return "InvarianzaMetodoSolePioggeLombardia";
        }

        public override int csiType()
        {
            return 609;
        }

        public override int getIcon(int mode)
        {
            return 1180;
        }

        public override bool recalc(string name)
        {
            base.recalc(name);

            // GEV_K divides GEV_alfa and is the exponent in wT, and Tr enters the log, so both
            // must be nonzero. When this guard fails, Vmin_calc and Dw are not written and keep
            // whatever values they held before.
            if (GEV_K != 0 && Tr != 0)
            {
                double Tp = a;

                // Only a rain-law type whose text contains Lombardia replaces a with the
                // return-period coefficient aT = wT * a1. Any other type keeps Tp equal to a.
                if (TipoLP.Contains("Lombardia"))
                {
                    // With Tr = 2, Tr / (Tr - 1) is 2 and its log is about 0.693, so wT = GEV_eps
                    // + GEV_alfa / GEV_K * (1 - 0.693^GEV_K).
                    double wT = GEV_eps + GEV_alfa / GEV_K * (1 - Math.Pow(Math.Log(Tr / (Tr - 1)), GEV_K));
                    setVar("wT", wT);
                    setVar("aT", wT * a1);

                    Tp = aT;
                }

                // Same formula as the plain variant, but Qmax and Phi come from inv rather than
                // from this object.
                double Vi = Math.Pow((inv.Qmax / (2.78 * inv.Phi * Tp * n)), 1 / (n - 1));
                double tmax = (10D * inv.Phi * Tp * Math.Pow(Vi, n) - 3.6 * inv.Qmax * Vi);

                // With infiltration, Qinfil is turned into a volume over the duration Vi and
                // subtracted from tmax. For example Qinfil = 10, Stot = 20000 and Vi = 2 give 10 /
                // 1000 / 2 * 2 * 3600 = 36.
                if (Qinfil > 0)
                {
                    double Qinfilx = Qinfil / 1000 / (inv.Stot / 10000) * Vi * 3600;
                    tmax = (10D * inv.Phi * Tp * Math.Pow(Vi, n) - 3.6 * inv.Qmax * Vi - Qinfilx);
                }

                setVar("Vmin_calc", tmax * inv.Stot / 10000);
                setVar("Dw", Vi);           // durata critica
            }

            return true;
        }

        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume minimo calcolato")]
        [Description("Volume minimo calcolato")]
        [Category("P) Progetto")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vmin_calc
        {
            get
            {
                return getVarD("Vmin_calc");
            }
        }

        [SdMAttribute(uSdM.ore, uSdM.ore)]
        [DisplayName("Durata critica")]
        [Description("Durata critica")]
        [Category("P) Progetto")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Dw
        {
            get
            {
                return getVarD("Dw");
            }
        }

    }
    #endregion
}
