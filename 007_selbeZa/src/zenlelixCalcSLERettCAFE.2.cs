/*
 * Computes serviceability checks for a rectangular reinforced-concrete section under an applied
 * moment: neutral axis and inertia of the section with no tensile resistance, first-cracking
 * moment, crack spacing, mean steel strain and crack width. recalc builds a sezRettCA from the
 * inherited geometry and reinforcement, assigns scaled material values and bar spacing on
 * sezStructCA, queries the section, and stores each result with setVar. The read-only properties
 * below read those stored values back, so they show the results of the last successful recalc.
 */
using System;
using zenlelixPlex;
using System.ComponentModel;
using zenlelixMaps.Geo;
using sdObjDetail;

namespace selbeZa
{
    public class zenlelixCalcSLERettCAFE : zenlelixCalcRettCA
    {
        public zenlelixCalcSLERettCAFE(zenlelixComponent component) : base(component) { }
        public zenlelixCalcSLERettCAFE(zenlelixComponent component, int index) : base(component, index) { }
        public zenlelixCalcSLERettCAFE(zenlelixComponent component, int index, bool bInit) : base(component, index) { }

        public override void init()
        {
           base.init();
        }


        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName()
        {
            return "CalcSLERettCAFE";
        }

        public override int zenlelixType()
        {
            // Fixed type code; each calculation class in this document returns a different one,
            // from 3307 to 3311.
            return 3311;
        }

        /// <summary>
        /// Returns false for a creation notification, for zero geometry or when a section
        /// calculation throws; otherwise it returns true, even when M is zero and nothing is
        /// recomputed.
        /// </summary>
        public override bool recalc(string name)
        {
            if (name.StartsWith("@create")) return false;

            // A zero Base or Altezza stops here, before any section object is built.
            if (Base == 0 || Altezza == 0) return false;

            sezRettCA sez = new sezRettCA("R1", Base, Altezza);
            sez.setAfTesa(Aft.area);
            sez.setAfCompressa(Afc.area);
            // Strengths and modulus are multiplied by 10 (fcd = 14.17 gives Rb_primo = 141.7) and
            // are assigned before any of the section queries below run.
            sezStructCA.Rb_primo = fcd * 10;
            sezStructCA.Ra_star = fyd * 10;
            sezStructCA.Ea = Es * 10;
            sezStructCA.copriferro = c;
            sezStructCA.copriferro2 = c2;
            sezStructCA.interferro = Interferro;

            try
            {
                // With M = 0 the stored results keep their values from earlier runs.
                if (M != 0)
                {
                    double ict = 0, xct = 0, sigmac = 0, sigmaft = 0, sm = 0, epsm = 0;
                    double M1f = 0, Wk = 0, afe = 0;
                    // Tensile strength is reduced by 1.2 before use: fctm = 2.4 gives fctms = 2.0,
                    // which feeds both the first-cracking moment and the crack width.
                    double fctms = fctm / 1.2;
                    // Derived from the tensile bar description and passed on to calcWk.
                    afe = Aft.calcDe(Aft._ferri);
                    try
                    {
                        ict = sez.getIct();
                        xct = sez.getXct();
                        // M is multiplied by 10,000 before the section calls, so M = 50 is passed
                        // as 500000, and each stress comes back divided by 10.
                        sigmac = sez.GetFlsRSigmaC(M * 100 * 100) / 10;
                        sigmaft = sez.GetFlsRSigmaFt(M * 100 * 100) / 10;
                        M1f = sez.calcM1f(fctms);
                        // calcWk also fills sm and epsm through its ref arguments, so both are
                        // only meaningful after this call succeeds.
                        Wk = sez.calcWk(afe, sigmaft, fctms, ref sm, ref epsm);
                    }
                    catch
                    {
                        // Any exception from the section calls shows one message and returns
                        // false, and no partial results are stored.
                        zenlelixActionCommand.ShowMessage(component, this, "Errore interno SLE");
                        return false;
                    }

                    // Values are rescaled for display: Ict is divided by 100^4 = 1e8, matching the
                    // m4 in its description; xct is divided by 100; and M1f is divided by 10,000,
                    // which reverses the scaling of M.
                    setVar("Ict", ict / Math.Pow(100,4));
                    setVar("xct", xct / 100);
                    setVar("M1f", M1f / 10000);
                    setVar("Wk", Wk);
                    setVar("sigmaft", sigmaft);
                    setVar("sm", sm);
                    setVar("epsm", epsm);
                }
            }
            catch
            {
            }
            // Exceptions raised while storing results are swallowed by the empty catch above, and
            // true is still returned.
            return true;
        }       


        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("Asse neutro")]
        [Description("Posizione asse neutro della sezione non reagente a trazione")]
        [Category("G) Verifiche")]
        [TypeConverter(typeof(pellelixLibraryDoubleConverter))]
        [Decimal(4)]
        public double xct
        {
            get { return getVarD(); }
        }

        [DisplayName("Momento di inerzia")]
        [Description("Momento di inerzia della sezione non reagente a trazione[m4]")]
        [Category("G) Verifiche")]
        [TypeConverter(typeof(pellelixLibraryDoubleConverter))]
        [Decimal(4)]
        public double Ict
        {
            get { return getVarD(); }
        }

        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Momento applicato")]
        [Description("Momento applicato")]
        [Category("F) Sollecitazioni")]
        public double M
        {
            get { return getVarD(); }
            set { setVar(value); }
        }

        [SdMAttribute(uSdM.MPa, uSdM.MPa)]
        [DisplayName("sigma del ferro teso")]
        [Description("Sigma del ferro in zona tesa")]
        [Category("G) Verifiche")]
        [TypeConverter(typeof(pellelixLibraryDoubleConverter))]
        public double sigmaft
        {
            // Read-only; only recalc fills this value, under the key sigmaft.
            get { return getVarD("sigmaft"); }
        }

        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Momento di prima fessurazione")]
        [Description("Momento di prima fessurazione")]
        [Category("G) Verifiche")]
        [TypeConverter(typeof(pellelixLibraryDoubleConverter))]
        public double M1f
        {
            get { return getVarD("M1f"); }
        }

        [SdMAttribute(uSdM.mm, uSdM.mm)]
        [DisplayName("Distanza media fessure")]
        [Description("Distanza media tra le fessure")]
        [Category("G) Verifiche")]
        [TypeConverter(typeof(pellelixLibraryDoubleConverter))]
        [Decimal(0)]
        public double sm
        {
            get { return getVarD("sm"); }
        }

        [SdMAttribute(uSdM.mm, uSdM.mm)]
        [DisplayName("Deformazione media")]
        [Description("Deformazione media dell'acciaio")]
        [Category("G) Verifiche")]
        [TypeConverter(typeof(pellelixLibraryDoubleConverter))]
        [Decimal(6)]
        public double epsm
        {
            get { return getVarD("epsm"); }
        }

        [SdMAttribute(uSdM.mm, uSdM.mm)]
        [DisplayName("Larghezza fessure")]
        [Description("Larghezza apertura fessure")]
        [Category("G) Verifiche")]
        [TypeConverter(typeof(pellelixLibraryDoubleConverter))]
        [Decimal(3)]
        public double Wk
        {
            // Unlike the other results, Wk also has a setter, so it can be written through setVar
            // outside recalc.
            get { return getVarD(); }
            set { setVar(value); }
        }

    }
}
