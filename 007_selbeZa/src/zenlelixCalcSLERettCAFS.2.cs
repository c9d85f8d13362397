/*
 * Computes the serviceability stresses of a rectangular reinforced-concrete section under an
 * applied moment: neutral-axis depth, concrete stress, and the stresses in the tensile and
 * compressed steel. recalc builds a sezRettCA named after Nome, assigns scaled material values and
 * covers on sezStructCA, and queries the section. It then stores the four results with setVar, and
 * the read-only properties read them back.
 */
using System;
using zenlelixPlex;
using System.ComponentModel;
using zenlelixMaps.Geo;
using sdObjDetail;

namespace selbeZa
{
    public class zenlelixCalcSLERettCAFS : zenlelixCalcRettCA
    {
        public zenlelixCalcSLERettCAFS(zenlelixComponent component) : base(component) { }
        public zenlelixCalcSLERettCAFS(zenlelixComponent component, int index) : base(component, index) { }
        public zenlelixCalcSLERettCAFS(zenlelixComponent component, int index, bool bInit) : base(component, index) { }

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
            return "CalcSLERettCAFS";
        }

        public override int zenlelixType()
        {
            return 3309;
        }

        /// <summary>
        /// Returns false on a creation notification, on zero Base or Altezza, or when a section
        /// query throws; otherwise it returns true, including when M is zero and earlier results
        /// are kept.
        /// </summary>
        public override bool recalc(string name)
        {
            if (name.StartsWith("@create")) return false;

            if (Base == 0 || Altezza == 0) return false; 
            sezRettCA sez = new sezRettCA(Nome, Base, Altezza);
            sez.setAfTesa(Aft.area);
            sez.setAfCompressa(Afc.area);
            // Strengths and modulus are multiplied by 10 before use; the covers pass through
            // unchanged.
            sezStructCA.Rb_primo = fcd * 10;
            sezStructCA.Ra_star = fyd * 10;
            sezStructCA.Ea = Es * 10;
            sezStructCA.copriferro = c;
            sezStructCA.copriferro2 = c2;

            try
            {
                if (M != 0)
                {
                    double xc = 0, sigmac = 0, sigmaft = 0, sigmafc = 0;
                    try
                    {
                        xc = sez.GetFlsRXc();
                        // M is scaled by 10,000, so M = 20 goes in as 200000, and each stress
                        // comes back divided by 10.
                        sigmac = sez.GetFlsRSigmaC(M * 100 * 100) / 10;
                        sigmaft = sez.GetFlsRSigmaFt(M * 100 * 100) / 10;
                        // The compressed-steel stress is negated, so it is stored with the
                        // opposite sign: a raw -1200 becomes 120.
                        sigmafc = -sez.GetFlsRSigmaFc(M * 100 * 100) / 10;
                    }
                    catch
                    {
                        // A single failing query aborts the whole set: a message is shown and
                        // nothing is stored.
                        zenlelixActionCommand.ShowMessage(component, this, "Errore interno SLE");
                        return false;
                    }

                    // xc is stored as returned, without rescaling.
                    setVar("xc", xc);
                    setVar("sigmac", sigmac);
                    setVar("sigmaft", sigmaft);
                    setVar("sigmafc", sigmafc);
                }
            }
            catch
            {
            }
            // Exceptions while storing are swallowed by the empty catch, and the method still
            // returns true.
            return true;
        }      


        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("Asse neutro")]
        [Description("Posizione asse neutro")]
        [Category("G) Verifiche")]
        [TypeConverter(typeof(pellelixLibraryDoubleConverter))]
        [Decimal(4)]
        public double xc
        {
            get { return getVarD("xc"); }
        }

        [SdMAttribute(uSdM.MPa, uSdM.MPa)]
        [DisplayName("Sigma cls")]
        [Description("Sigmac")]
        [Category("G) Verifiche")]
        [TypeConverter(typeof(pellelixLibraryDoubleConverter))]
        public double sigmac
        {
            // Read-only; only recalc writes the sigmac key.
            get { return getVarD("sigmac"); }
        }

        [SdMAttribute(uSdM.MPa, uSdM.MPa)]
        [DisplayName("Sigmaf teso")]
        [Description("Sigma del ferro in zona tesa")]
        [Category("G) Verifiche")]
        [TypeConverter(typeof(pellelixLibraryDoubleConverter))]
        public double sigmaft
        {
            get { return getVarD("sigmaft"); }
        }

        [SdMAttribute(uSdM.MPa, uSdM.MPa)]
        [DisplayName("Sigmaf compresso")]
        [Description("Sigma del ferro in zona compressa")]
        [Category("G) Verifiche")]
        [TypeConverter(typeof(pellelixLibraryDoubleConverter))]
        public double sigmafc
        {
            get { return getVarD("sigmafc"); }
        }

        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Momento applicato")]
        [Description("Momento applicato")]
        [Category("F) Sollecitazioni")]
        public double M
        {
            // This is the only load input, and recalc skips all stress queries while it is zero.
            get { return getVarD(); }
            set { setVar(value); }
        }
    }
}
