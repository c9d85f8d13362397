/*
 * Estimates the man-days and duration of building works from a gross amount. The gross is divided
 * by the profit and overhead markups to give a net amount. The labour share of that net is then
 * divided by one worker's daily cost, eight hours at CostoOperaio, and the man-days by the crew
 * size. Each derived getter calls the one before it and writes its own result back with setVarD or
 * setVarI, so reading Durata refreshes every stored intermediate. calcDurata and calcCosto run the
 * same chain unrounded, in either direction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiCalcUominiGiorno : csiCalcObject
    {
        #region VDEdataFile API

        [DisplayName("Importo lordo")]
        [Description("Importo lordo lavori [€]")]
        [Category("A) Generale")]
        public double ImportoLordo
        {
            get
            {
                return getVarD("ImportoLordo");
            }
            set
            {
                setVar("ImportoLordo", value);
            }
        }
        [DisplayName("Spese generali")]
        [Description("Spese generali [%]")]
        [Category("A) Generale")]
        public double SpeseGenerali
        {
            get
            {
                return getVarD("SpeseGenerali");
            }
            set
            {
                setVar("SpeseGenerali", value);
            }
        }
        [DisplayName("Utile")]
        [Description("Utile d'impresa [%]")]
        [Category("A) Generale")]
        public double Utile
        {
            get
            {
                return getVarD("Utile");
            }
            set
            {
                setVar("Utile", value);
            }
        }
        /// <summary>
        /// The two markups compound. With the defaults of 10% profit and 14% overhead, a gross of
        /// 100000 is divided by 1.10 × 1.14 = 1.254, giving about 79744.82.
        /// </summary>
        [DisplayName("Importo netto")]
        [Description("Importo netto lavori [€]")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double ImportoNetto
        {
            get
            {
                double val = ImportoLordo;
                double u = 1.0 + Utile / 100.0;
                double s = 1.0 + SpeseGenerali / 100.0;
                val /= u * s;
                return setVarD("ImportoNetto", val);
            }
        }
        [DisplayName("% Manodopera")]
        [Description("Manodopera [%]")]
        [Category("A) Generale")]
        public double PercManodopera
        {
            get
            {
                return getVarD("PercManodopera");
            }
            set
            {
                setVar("PercManodopera", value);
            }
        }
        /// <summary>
        /// With the default 40%, a net of 79744.82 gives a labour cost of about 31897.93.
        /// </summary>
        [DisplayName("Costo manodopera")]
        [Description("Costo manodopera [€]")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double CostoManodopera
        {
            get
            {
                return setVarD("CostoManodopera", ImportoNetto * PercManodopera / 100.0);
            }
        }
        [DisplayName("Costo operaio")]
        [Description("Costo medio operaio [€/h]")]
        [Category("A) Generale")]
        public double CostoOperaio
        {
            get
            {
                return getVarD("CostoOperaio");
            }
            set
            {
                setVar("CostoOperaio", value);
            }
        }
        /// <summary>
        /// 31897.93 / (25 × 8) = 159.49, which rounds to 159 man-days.
        /// </summary>
        [DisplayName("Uomini-giorno")]
        [Description("Uomini giorno")]
        [Category("A) Generale")]
        public int UG
        {
            get
            {
                double val = CostoManodopera / (CostoOperaio * 8.0);
                return setVarI("UG", (int)Math.Round(val));
            }
        }
        [DisplayName("Numero medio operai")]
        [Description("Numero medio di operai presenti in cantiere")]
        [Category("A) Generale")]
        public int NumOperai
        {
            get
            {
                return getVarI("NumOperai");
            }
            set
            {
                setVar("NumOperai", value);
            }
        }
        /// <summary>
        /// UG is already rounded before this division. Math.Round sends halves to the even
        /// neighbour, so 157 man-days with 2 workers gives 78.5, which becomes 78.
        /// </summary>
        [DisplayName("Durata lavori")]
        [Description("Durata presunta dei lavori")]
        [Category("A) Generale")]
        public int Durata
        {
            get
            {
                double val = (double)UG / NumOperai;
                return setVarI("Durata", (int)Math.Round(val));
            }
        }
        #endregion

        public csiCalcUominiGiorno(csiComponent component) : base(component, 0)
        {
        }
        public csiCalcUominiGiorno(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiCalcUominiGiorno(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        /// <summary>
        /// Sets the default rates; ImportoLordo is left unset.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            SpeseGenerali = 14.0;
            Utile = 10.0;
            PercManodopera = 40.0;
            CostoOperaio = 25.0;
            NumOperai = 2;
        }

        public override void init()
        {
        }

        public override string objectName()
        {
            return "CalcUominiGiorno";
        }

        public override int csiType()
        {
            return (int)csiTypes.csiCalcUominiGiorno;
        }

        public override int getIcon(int mode)
        {
            return (int)csiIcons.ug;
        }

        /// <summary>
        /// Adds Nome to the base class's hidden properties.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> lstHide = new List<string>(base.getHideProperties());
            lstHide.Add("Nome");
            return lstHide.ToArray();
        }

        /// <summary>
        /// Runs the same chain as Durata for any cost, but with no rounding at either step, so the
        /// result can be a fraction. A cost of 100000 gives 159.49 / 2 ≈ 79.74 days.
        /// </summary>
        public double calcDurata(double costo)
        {
            double val = costo;            
            val /= (1.0 + Utile / 100.0) * (1.0 + SpeseGenerali / 100.0);
            val *= PercManodopera / 100.0;
            double UG = val / (CostoOperaio * 8.0);
            UG /= NumOperai;
            return UG;
        }

        /// <summary>
        /// Inverse of calcDurata. 80 days × 2 workers × 200 per day = 32000 of labour; / 0.40 =
        /// 80000 net; × 1.254 = 100320 gross. Passing 100320 to calcDurata returns 80.
        /// </summary>
        public double calcCosto(double durata)
        {
            double val = durata;
            val *= NumOperai;
            double UG = val * (CostoOperaio * 8.0);
            UG /= PercManodopera / 100.0;
            UG *= (1.0 + Utile / 100.0) * (1.0 + SpeseGenerali / 100.0);
            return UG;
        }

    }
}
