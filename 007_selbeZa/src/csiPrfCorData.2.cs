/*
 * Stores one point of a computed water-surface profile per tPrfCorData object. add creates a data
 * row, fills in the defaults, writes the eight results and registers the object with the
 * component, and the read-only properties read those values back by name. geth treats all such
 * rows of a component as a table keyed by the abscissa S. It returns the depth h at a given S by
 * linear interpolation between neighbouring rows.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiPrfCorData : csiObject
    {
        public csiPrfCorData(csiComponent component) : base(component, 0)
        {
        }

        public csiPrfCorData(csiComponent component, int index) : base(component, index)
        {
        }

        public csiPrfCorData(csiComponent component, int index, bool bInit) : base(component, index)
        {
        }

        public override string objectName() { return "PrfCorData"; }
        public override int csiType() { return ObjectType.tPrfCorData; }

        /// <summary>
        /// Order matters: the data row must exist before setDefault and setVar write into it, and
        /// the object is handed to the component only after it is fully filled.
        /// </summary>
        public static csiPrfCorData add(csiComponent component, double h,double H,double DH, double J, double Jm, double DS, double S, double M)
        {
            csiPrfCorData prf = new csiPrfCorData(component);
            prf.createDataRow();
            prf.setDefault();
            prf.setVar("h", h);
            prf.setVar("H", H);
            prf.setVar("DH", DH);
            prf.setVar("J", J);
            prf.setVar("Jm", Jm);
            prf.setVar("DS", DS);
            prf.setVar("S", S);
            prf.setVar("M", M);
            component.addNewObject(prf);
            return prf;
        }

        /// <summary>
        /// Walks consecutive pairs of rows (prf, prf1) and interpolates h inside any pair whose S
        /// range contains the given S, whichever direction S runs. A later matching pair overwrites
        /// an earlier one. The result is 0 when there are fewer than two rows or when S lies
        /// outside every pair.
        /// </summary>
        public static double geth(csiComponent component,double S)
        {
            double h = 0;
            csiObject[] plts = component.getObjects(ObjectType.tPrfCorData);
            if (plts != null && plts.Length > 1)
            {
                csiPrfCorData prf = plts[0] as csiPrfCorData;
                // i runs from 2 to Length so that plts[i - 1] is the next row while prf still
                // holds the previous one, visiting every adjacent pair once.
                for (int i = 2; i <= plts.Length; i++)
                {
                    csiPrfCorData prf1 = plts[i - 1] as csiPrfCorData;
                    double Dh = prf1.h - prf.h;
                    double DS = prf1.S - prf.S;
                    if (DS > 0)
                    {
                        // Ascending pair: with prf at S=0, h=1 and prf1 at S=10, h=2, S=4 gives 1
                        // + 1/10 * 4 = 1.4.
                        if (S >= prf.S && S <= prf1.S)
                        {
                            h = prf.h + Dh / DS * (S - prf.S);
                        }
                    }
                    else
                    {
                        // A descending pair interpolates from prf1, the row with the smaller S:
                        // prf at S=10, h=2 and prf1 at S=0, h=1 give Dh=-1 and DS=-10, so S=4
                        // yields 1 + 0.1 * 4 = 1.4.
                        if (S >= prf1.S && S <= prf.S)
                        {
                            h = prf1.h + Dh / DS * (S - prf1.S);
                        }
                    }
                    prf = prf1;
                }
            }
            return h;
        }

        [SdM(uSdM.m, uTypeOf.ft)]
        [Description("tirante idrico")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double h { get { return (getVarD("h")); } }

        [SdM(uSdM.m, uTypeOf.ft)]
        [Description("carico totale")]
        [Category("A) Generale")]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double H { get { return getVarD("H"); } }

        [SdM(uSdM.m, uTypeOf.ft)]
        [Description("variazione del carico totale")]
        [Category("A) Generale")]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DH { get { return getVarD("DH"); } }

        [Description("cadente")]
        [Category("A) Generale")]
        [Decimal(6)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double J { get { return getVarD("J"); } }

        [Description("cadente media")]
        [Category("A) Generale")]
        [Decimal(6)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Jm { get { return getVarD("Jm"); } }

        [SdM(uSdM.m, uTypeOf.ft)]
        [Description("variazione di ascissa")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DS { get { return getVarD("DS"); } }

        [SdM(uSdM.m, uTypeOf.ft)]
        [Description("ascissa")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double S { get { return getVarD("S"); } }

        [SdM(uSdM.mc, uTypeOf.mc)]
        [Description("quantità di moto")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double M { get { return getVarD("M"); } }


    }
}
