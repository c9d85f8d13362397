/*
 * Runs an ultimate-limit-state bending check on a rectangular reinforced-concrete section.
 * setDefault seeds the geometry and covers. recalc builds a sezRettCA, assigns scaled material
 * values on sezStructCA, and calls SLU with the scaled moment. It stores the neutral axis,
 * ultimate moment and safety factor, which the read-only properties read back.
 */
using System;
using zenlelixPlex;
using System.ComponentModel;
using zenlelixMaps.Geo;
using sdObjDetail;

namespace selbeZa
{
    public class zenlelixCalcSLURettCAFS : zenlelixCalcRettCA
    {
        public zenlelixCalcSLURettCAFS(zenlelixComponent component) : base(component) { }
        public zenlelixCalcSLURettCAFS(zenlelixComponent component, int index) : base(component, index) { }
        public zenlelixCalcSLURettCAFS(zenlelixComponent component, int index, bool bInit) : base(component, index) { }

        public override void init()
        {
            base.init();
        }


        public override void setDefault()
        {
            base.setDefault();
            // Applied after the base defaults so they override them: a 30 by 60 section with 3 of
            // cover on each face.
            Base = 30;
            Altezza = 60;
            c = 3;
            c2 = 3;
        }

        public override string objectName()
        {
            return "CalcSLURettCAFS";
        }

        public override int zenlelixType()
        {
            return 3307;
        }

        public override bool recalc(string name)
        {
            // Unlike the other checks in this document, a creation notification returns true here.
            if (name.StartsWith("@create")) return true;

            if (Base == 0 || Altezza == 0) return false; 
            sezRettCA sez = new sezRettCA(Nome,Base,Altezza);
            sez.setAfTesa(Aft.area);
            sez.setAfCompressa(Afc.area);
            sezStructCA.Rb_primo = fcd * 10;
            sezStructCA.Ra_star = fyd * 10;
            sezStructCA.Ea = Es * 10;
            sezStructCA.copriferro = c;
            sezStructCA.copriferro2 = c2;

            try
            {
                if (M != 0)
                {
                    try
                    {
                        // Only the third argument carries a load: M scaled by 10,000, so M = 120
                        // becomes 1200000.
                        sez.SLU(0, 0, M * 100 * 100);
                    }
                    catch
                    {
                       zenlelixActionCommand.ShowMessage(component,this, "Errore interno SLU");
                       return false;
                    }

                    // Results come from the first entry of the arrays that SLU fills; xc is
                    // rounded to 4 decimals, and Mu is divided back by 10,000 and rounded to 4.
                    setVar("xc", Math.Round(sez.xcl[0], 4));
                    setVar("Mu", Math.Round(sez.Mu[0] / 100 / 100,4));
                    // Ks is read at the index held in ver_coeffmin and rounded to 2 decimals.
                    setVar("Ks", Math.Round(sez.Ks[sez.ver_coeffmin], 2));
                }
            }
            catch
            {
            }
            // Also reached when M is zero, in which case the previous results stay in place.
            return true;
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

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("Asse neutro")]
        [Description("Posizione asse neutro")]
        [Category("G) Verifiche")]
        [TypeConverter(typeof(pellelixLibraryDoubleConverter))]
        public double xc
        {
            get { return getVarD("xc"); }
        }

        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Momento ultimo")]
        [Description("Momento ultimo")]
        [Category("G) Verifiche")]
        [TypeConverter(typeof(pellelixLibraryDoubleConverter))]
        public double Mu
        {
            get { return getVarD("Mu"); }
        }

        [DisplayName("Coefficiente di sicurezza")]
        [Description("Coefficiente di sicurezza")]
        [Category("G) Verifiche")]
        public double Ks
        {
            get { return getVarD("Ks"); }
        }
    }
}
