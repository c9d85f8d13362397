/*
 * Runs an ultimate-limit-state bending check on a T-shaped reinforced-concrete section. It
 * inherits geometry and reinforcement from zenlelixCalcSezTCA and seeds the flange and web
 * thicknesses in setDefault. In recalc it builds a sezTCA, assigns scaled material values on
 * sezStructCA, and calls SLU with the scaled moment. It then stores the neutral axis, ultimate
 * moment and safety factor.
 */
using System;
using zenlelixPlex;
using System.ComponentModel;
using zenlelixMaps.Geo;
using sdObjDetail;

namespace selbeZa
{
    public class zenlelixCalcSLUSezTCAFS : zenlelixCalcSezTCA
    {
        public zenlelixCalcSLUSezTCAFS(zenlelixComponent component) : base(component) { }
        /// <summary>
        /// The indexed constructors call init() after the base constructor; the single-argument
        /// constructor does not.
        /// </summary>
        public zenlelixCalcSLUSezTCAFS(zenlelixComponent component, int index) : base(component, index) { init(); }
        public zenlelixCalcSLUSezTCAFS(zenlelixComponent component, int index, bool bInit) : base(component, index) { init(); }

        public override void init()
        {
            base.init();
        }


        public override void setDefault()
        {
            base.setDefault();
            // Applied after the base defaults: a 30 by 60 section with 3 of cover on each face and
            // 20 for both flange and web thickness.
            Base = 30;
            Altezza = 60;
            c = 3;
            c2 = 3;
            s_ala = 20;
            s_nervatura = 20;
        }

        public override string objectName()
        {
            return "CalcSLUSezTCAFS";
        }

        public override int zenlelixType()
        {
            return 3308;
        }

        public override bool recalc(string name)
        {
            if (name.StartsWith("@create")) return false;

            // All four dimensions must be nonzero, since the T shape needs the flange and web
            // thicknesses as well as the outer size.
            if (Base == 0 || Altezza == 0 || s_nervatura == 0 || s_ala == 0) return false; 
            sezTCA sez = new sezTCA("T1", Base, Altezza, s_ala, s_nervatura);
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
                        // M is scaled by 10,000 before the call, so M = 80 becomes 800000.
                        sez.SLU(0, 0, M * 100 * 100 );
                    }
                    catch
                    {
                       zenlelixActionCommand.ShowMessage(component,this, "Errore interno");
                       return false;
                    }

                    // The neutral axis is rounded to 2 decimals here; Mu is divided back by 10,000
                    // and rounded to 4; Ks is read at index ver_coeffmin and rounded to 2.
                    setVar("xc", Math.Round(sez.xcl[0],2));
                    setVar("Mu", Math.Round(sez.Mu[0]/100/100,4));
                    setVar("Ks", Math.Round(sez.Ks[sez.ver_coeffmin],2));
                }
            }
            catch
            {
            }
            // Also reached when M is zero or when storing throws, in which case earlier results
            // are kept.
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
