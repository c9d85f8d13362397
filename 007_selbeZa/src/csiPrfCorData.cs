/*
 * Stores one point of a computed profile as a row of named numeric variables (h, H, DH, J, Jm, DS,
 * S, M) on a component, and interpolates h along the abscissa S across all such rows. Points are
 * created through add, which fills a new data row and registers it with the component. geth later
 * reads them back by type code 3167, the same code csiType returns, in the order the component
 * hands them out. Each property only reads its variable, and nothing in this class changes a value
 * after add.
 */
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

        public override string objectName()
        {
            return "PrfCorData";
        }
        /// <summary>
        /// The type code is also the lookup key in geth, so stored points are found by this number
        /// rather than by class.
        /// </summary>
        public override int csiType()
        {
            return 3167;
        }
        /// <summary>
        /// The row is created and reset to defaults before the eight values are written, and the
        /// object is handed to the component only after all of them are set; the same instance is
        /// returned.
        /// </summary>
        public static csiPrfCorData add(csiComponent component, double h, double H, double DH, double J, double Jm, double DS, double S, double M)
        {
            csiPrfCorData csiPrfCorData = new csiPrfCorData(component);
            csiPrfCorData.createDataRow();
            csiPrfCorData.setDefault();
            csiPrfCorData.setVar("h", h);
            csiPrfCorData.setVar("H", H);
            csiPrfCorData.setVar("DH", DH);
            csiPrfCorData.setVar("J", J);
            csiPrfCorData.setVar("Jm", Jm);
            csiPrfCorData.setVar("DS", DS);
            csiPrfCorData.setVar("S", S);
            csiPrfCorData.setVar("M", M);
            component.addNewObject(csiPrfCorData);
            return csiPrfCorData;
        }
        /// <summary>
        /// Linear interpolation of h at abscissa S over consecutive pairs of stored points, taken
        /// in stored order. Returns 0 when fewer than two points exist or when S falls inside no
        /// pair's interval. Example: points (S=0, h=1) and (S=10, h=2) with S=4 give 1 + 0.1*4 =
        /// 1.4.
        /// </summary>
        public static double geth(csiComponent component, double S)
        {
            double result = 0;
            csiObject[] objects = component.getObjects(3167);
            if (objects != null && objects.Length > 1)
            {
                csiPrfCorData csiPrfCorData = objects[0] as csiPrfCorData;
                // i runs from 2 to Length, so objects[i-1] is the current point and csiPrfCorData
                // is the one before it. Every pair is tested, and a later matching pair overwrites
                // an earlier result.
                for (int i = 2; i <= objects.Length; i++)
                {
                    csiPrfCorData csiPrfCorData2 = objects[i - 1] as csiPrfCorData;
                    double num = csiPrfCorData2.h - csiPrfCorData.h;
                    double num2 = csiPrfCorData2.S - csiPrfCorData.S;
                    // Pairs may run in either direction of S. For a decreasing pair the interval
                    // and the base point swap, so reversed points (S=10, h=2) then (S=0, h=1)
                    // still give 1 + 0.1*(4-0) = 1.4 at S=4.
                    if (num2 > 0.0)
                    {
                        if (S >= csiPrfCorData.S && S <= csiPrfCorData2.S)
                            result = csiPrfCorData.h + num / num2 * (S - csiPrfCorData.S);
                    }
                    else if (S >= csiPrfCorData2.S && S <= csiPrfCorData.S)
                    {
                        result = csiPrfCorData2.h + num / num2 * (S - csiPrfCorData2.S);
                    }
                    csiPrfCorData = csiPrfCorData2;
                }
            }
            return result;
        }

        /// <summary>
        /// Read-only: the value written by add is returned through getVarD. Category, Description
        /// and TypeConverter shape how the entry appears in a property grid.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft), Category("A) Generale"), Description("tirante idrico")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double h
        {
            get
            {
                return this.getVarD("h");
            }
        }
        [SdM(uSdM.m, uSdM.ft), Category("A) Generale"), DecimalAttribute(4), Description("carico totale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double H
        {
            get
            {
                return this.getVarD("H");
            }
        }
        [SdM(uSdM.m, uSdM.ft), Category("A) Generale"), DecimalAttribute(4), Description("variazione del carico totale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DH
        {
            get
            {
                return this.getVarD("DH");
            }
        }
        [Category("A) Generale"), DecimalAttribute(6), Description("cadente")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double J
        {
            get
            {
                return this.getVarD("J");
            }
        }
        [Category("A) Generale"), DecimalAttribute(6), Description("cadente media")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Jm
        {
            get
            {
                return this.getVarD("Jm");
            }
        }
        [SdM(uSdM.m, uSdM.ft), Category("A) Generale"), Description("variazione di ascissa")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DS
        {
            get
            {
                return this.getVarD("DS");
            }
        }
        [SdM(uSdM.m, uSdM.ft), Category("A) Generale"), Description("ascissa")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double S
        {
            get
            {
                return this.getVarD("S");
            }
        }
        [SdM(uSdM.mc, uSdM.mc), Category("A) Generale"), Description("quantità di moto")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double M
        {
            get
            {
                return this.getVarD("M");
            }
        }
    }
}
