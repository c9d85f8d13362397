/*
 * Runs the ultimate limit state bending check of a T section with tension and compression bars,
 * relying on csiCalcSezTCA for geometry, bars and covers. recalc builds a sezTCA from Base,
 * Altezza and the flange and web thicknesses, and sets material and cover values on sezStructCA.
 * It then calls SLU with the moment as the only non-zero argument and stores the neutral axis,
 * ultimate moment and safety coefficient, which the read-only result properties return.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using csiCommand.utility;
using selbeZaCA.TypeEditor;
using selbeZa;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Calcolo SLU per sezione ad Tsu cui si può mettere un ferro teso e uno compresso
    /// </summary>
    public class csiCalcSLUSezTCAFS : csiCalcSezTCA
    {
        public csiCalcSLUSezTCAFS(csiComponent component) : base(component, 0)
        {
        }
        /// <summary>
        /// The constructors that take an index call init themselves; the one-argument constructor
        /// does not.
        /// </summary>
        public csiCalcSLUSezTCAFS(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiCalcSLUSezTCAFS(csiComponent component, int index, bool bInit) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Inizializzazione 
        /// </summary>
        public override void init()
        {
            base.init();

        }

        /// <summary>
        /// Imposta i valori di default della sezione. 
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            Base = 30.0;
            Altezza = 60.0;
            c = 3.0;
            c2 = 3.0;
            // Adds flange and web thicknesses of 20 to the 30 by 60 defaults that the base class
            // also sets.
            s_ala = 20.0;
            s_nervatura = 20.0;
        }

        public override string objectName()
        {
            return "CalcSLUSezTCAFS";
        }

        public override int csiType()
        {
            return 3308;
        }

        public override bool recalc(string name)
        {
            if (name.StartsWith("@create")) return false;
            // All four dimensions must be non-zero; s_ala and s_nervatura have no range check in
            // their setters, so a zero can reach this point and is rejected here.
            if (Base == 0 || Altezza == 0 || s_nervatura == 0 || s_ala == 0) return false;

            // Geometry and bar areas go into a new sezTCA on each call.
            sezTCA a = new sezTCA("T1", Base, Altezza, s_ala, s_nervatura);
            a.setAfTesa(Aft.area);
            a.setAfCompressa(Afc.area);

            sezStructCA.Rb_primo = fcd * 10;		//sezione 
            sezStructCA.Ra_star = fyd * 10;		//sezione 
            sezStructCA.Ea = Es * 10;				//sezione 

            sezStructCA.copriferro = c;			//sezione
            sezStructCA.copriferro2 = c2;			//sezione

            try
            {
                if (M != 0)
                {
                    try
                    {
                        // M is scaled by 100*100; if SLU throws, a message is shown and false is
                        // returned with nothing stored.
                        a.SLU(0d, 0d, M * 100 * 100);

                    }
                    catch
                    {
                        csiActionCommand.ShowMessage(component, this, "Errore interno");
                        return false;
                    }


              
                    // xc is rounded to 2 decimals here; Mu is rounded to 4 after dividing by 10000
                    // to undo the scaling; Ks is taken at index ver_coeffmin.
                    setVar("xc", Math.Round(a.xcl[0], 2));
                    setVar("Mu", Math.Round(a.Mu[0] / 100 / 100, 4));
                    setVar("Ks", Math.Round(a.Ks[a.ver_coeffmin],2));
                }
            }
            catch { }
            // Errors while reading or storing results are swallowed by the empty catch, and the
            // method still returns true.
            return true;
        }


        #region proprietà

        [Category("F) Sollecitazioni")]
        [Description("Momento applicato")]
        [DisplayName("Momento applicato")]
        [SdM(uSdM.kNm, uSdM.kNm)]
        public double M
        {
            get { return getVarD("M"); }
            set { setVar("M", value); }
        }

        [Category("G) Verifiche")]
        [Description("Posizione asse neutro")]
        [DisplayName("Asse neutro")]
        [TypeConverter(typeof(selbeZa.edsLibraryDoubleConverter))]
        [SdM(uSdM.cm, uSdM.inch)]
        public double xc
        {
            get { return getVarD("xc"); }

        }

        [Category("G) Verifiche")]
        [Description("Momento ultimo")]
        [DisplayName("Momento ultimo")]
        [TypeConverter(typeof(selbeZa.edsLibraryDoubleConverter))]
        [SdM(uSdM.kNm, uSdM.kNm)]
        public double Mu
        {
            get { return getVarD("Mu"); }

        }

        [Category("G) Verifiche")]
        [Description("Coefficiente di sicurezza")]
        [DisplayName("Coefficiente di sicurezza")]
        public double Ks
        {
            get { return getVarD("Ks"); }

        }




        #endregion

    }
}
