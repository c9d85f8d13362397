/*
 * Computes the ultimate limit state bending check of a rectangular reinforced concrete section
 * with tension and compression bars. setDefault seeds a 30 by 60 section with covers of 3. recalc
 * passes geometry, bar areas and scaled material values to a sezRettCA and runs its SLU with zeros
 * in the first two arguments and the scaled moment in the third. It then stores the neutral axis,
 * the ultimate moment and the safety coefficient, which the read-only properties return.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using csiCommand.utility;
using selbeZaCA.TypeEditor;
using selbeZa;
using selbeZaCA.UITypeEditor;
using System.ComponentModel;


namespace selbeZa
{
    /// <summary>
    /// Calcolo SLU per sezione rettangolare; sola FLESSIONE SEMPLICE CON FERRO TESO E COMPRESSO
    /// </summary>
    public class csiCalcSLURettCAFS : csiCalcRettCA
    {
        public csiCalcSLURettCAFS(csiComponent component) : base(component, 0)
        {
        }

        public csiCalcSLURettCAFS(csiComponent component, int index) : base(component, index)
        {
        }

        public csiCalcSLURettCAFS(csiComponent component, int index, bool bInit) : base(component, index)
        {
        }



        /// <summary>
        /// Imposta i valori di default della sezione. 
        /// </summary>
        public override void setDefault()
        {
            // The base defaults run first, so the values set below override them.
            base.setDefault();
            Base = 30.0;
            Altezza = 60.0;
            c = 3.0;
            c2 = 3.0;
        }
        /// <summary>
        /// Inizializzazione 
        /// </summary>
        public override void init()
        {
            base.init();
        }

        public override string objectName()
        {
            return "CalcSLURettCAFS";
        }
        public override int csiType()
        {
            return 3307;
        }

        public override bool recalc(string name)
        {
            // Unlike its siblings, this returns true during @create; zero dimensions still return
            // false.
            if(name.StartsWith("@create")) return true;
            if (Base == 0 || Altezza == 0) return false;

            double xc;
            double Mu;
            double Ks;

            sezRettCA a = new sezRettCA(Nome, Base, Altezza);
            a.setAfTesa(Aft.area);
            a.setAfCompressa(Afc.area);

            sezStructCA.Rb_primo = this.fcd * 10;		//sezione 
            sezStructCA.Ra_star = this.fyd * 10;		//sezione 
            sezStructCA.Ea = this.Es * 10;				//sezione 

            sezStructCA.copriferro = this.c;			//sezione
            sezStructCA.copriferro2 = this.c2;			//sezione

            try
            {
                // With no moment, SLU is not called and the previous results stay in the store.
                if (M != 0)
                {
                    try
                    {
                        // Only the moment is passed, scaled by 100*100; the two leading zeros fill
                        // the first two arguments.
                        a.SLU(0d, 0d, M * 100 * 100);

                    }
                    catch
                    {
                        csiActionCommand.ShowMessage(component, this, "Errore interno SLU");
                        return false;
                    }

                    // Results are read from the arrays filled by SLU: index 0 of xcl and Mu, and
                    // the Ks entry at ver_coeffmin, rounded to 4, 4 and 2 decimals.
                    xc = Math.Round(a.xcl[0],4);
                    // Mu is divided by 100 twice to undo the scaling of M, e.g. 2500000 becomes
                    // 250.
                    Mu = Math.Round(a.Mu[0] / 100 / 100, 4);
                    Ks= Math.Round(a.Ks[a.ver_coeffmin],2);
           

                    setVar("xc", xc);
                    setVar("Mu",Mu);
                    setVar("Ks",Ks);
                }
            }
            catch { }
            // Exceptions after SLU, such as in the array reads or setVar, end in the empty catch
            // and still return true.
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
