/*
 * Runs the serviceability stress check of a rectangular reinforced concrete section in simple
 * bending. recalc builds a sezRettCA named after Nome with both bar areas and sets the material
 * and cover values on sezStructCA. For a non-zero moment it then reads the cracked-section neutral
 * axis and the stresses in the concrete, the bottom bars and the top bars. The four results go
 * into the variable store and are read back by the read-only properties for the property grid.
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
    /// Calcolo SLE per sezione rettangolare a FLESSIONE SEMPLICE CON PRESENZA DI FERRI INFERIORI
    /// </summary>
    public class csiCalcSLERettCAFS : csiCalcRettCA
    {
        public csiCalcSLERettCAFS(csiComponent component) : base(component, 0)
        {
        }

        public csiCalcSLERettCAFS(csiComponent component, int index) : base(component, index)
        {
        }

        public csiCalcSLERettCAFS(csiComponent component, int index, bool bInit) : base(component, index)
        {
        }



        /// <summary>
        /// Imposta i valori di default della sezione. 
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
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
            return "CalcSLERettCAFS";
        }
        public override int csiType()
        {
            return 3309;
        }

        public override bool recalc(string name)
        {
            // @create, or a zero Base or Altezza, returns false before anything is built.
            if(name.StartsWith("@create")) return false;
            if (Base == 0 || Altezza == 0) return false;

            double xc;
            double sigmac;
            double sigmaft;
            double sigmafc;

            sezRettCA a = new sezRettCA(Nome, Base, Altezza);
            a.setAfTesa(Aft.area);
            a.setAfCompressa(Afc.area);

            // Scaled by 10, and assigned together with the two covers before any call on a.
            sezStructCA.Rb_primo = this.fcd * 10;		//sezione 
            sezStructCA.Ra_star = this.fyd * 10;		//sezione 
            sezStructCA.Ea =  this.Es * 10;				//sezione 

            sezStructCA.copriferro = this.c;			//sezione
            sezStructCA.copriferro2 = this.c2;			//sezione
            try
            {
                // A zero moment skips the calculation and still returns true, so the previous
                // results remain.
                if (M != 0)
                {
                    try
                    {
                        // All four values are obtained from the section before any is stored; if
                        // one call throws, the message is shown and false is returned with the
                        // store untouched.
                        xc= a.GetFlsRXc();                                                             //Posizione dell'asse neutro in sezione fessurata[cm]
                        // M goes in multiplied by 100*100 and each stress comes back divided by
                        // 10; e.g. M = 20 is passed as 200000, and a returned 1500 is stored as
                        // 150.
                        sigmac=a.GetFlsRSigmaC(M * 100 * 100)/10;                                      //Sigmac cls compresso
                        sigmaft = a.GetFlsRSigmaFt(M * 100 * 100) / 10;                                //Sigmaf armatura inferiore
                        // The top-bar stress is negated, so it is stored with the opposite sign to
                        // the value GetFlsRSigmaFc returns.
                        sigmafc = -a.GetFlsRSigmaFc(M * 100 * 100) / 10;                                //Sigmaf armatura superiore
                    }
                    catch
                    {
                        csiActionCommand.ShowMessage(component, this, "Errore interno SLE");
                        return false;
                    }

                    setVar("xc", xc);
                    setVar("sigmac",sigmac);
                    setVar("sigmaft",sigmaft);
                    setVar("sigmafc", sigmafc);
            
                }
            }
            catch { }
            // Errors from setVar are caught by the outer empty catch, which still ends here with
            // true.
            return true;
        }





        /// <summary>
        /// Result properties have only getters; they show what the last successful recalc stored
        /// under the same key.
        /// </summary>
        [Category("G) Verifiche")]
        [Description("Posizione asse neutro")]
        [DisplayName("Asse neutro")]
        [TypeConverter(typeof(selbeZa.edsLibraryDoubleConverter))]
        [Decimal(4)]
        [SdM(uSdM.cm, uSdM.inch)]
        public double xc
        {
            get { return getVarD("xc"); }

        }

        [Category("G) Verifiche")]
        [Description("Sigmac")]
        [DisplayName("Sigma cls")]
        [TypeConverter(typeof(selbeZa.edsLibraryDoubleConverter))]
        [SdM(uSdM.MPa, uSdM.MPa)]
        public double sigmac
        {
            get { return getVarD("sigmac"); }

        }
        [Category("G) Verifiche")]
        [Description("Sigma del ferro in zona tesa")]
        [DisplayName("Sigmaf teso")]
        [TypeConverter(typeof(selbeZa.edsLibraryDoubleConverter))]
        [SdM(uSdM.MPa, uSdM.MPa)]
        public double sigmaft
        {
            get { return getVarD("sigmaft"); }

        }
        [Category("G) Verifiche")]
        [Description("Sigma del ferro in zona compressa")]
        [DisplayName("Sigmaf compresso")]
        [TypeConverter(typeof(selbeZa.edsLibraryDoubleConverter))]
        [SdM(uSdM.MPa, uSdM.MPa)]
        public double sigmafc
        {
            get { return getVarD("sigmafc"); }

        }

        /// <summary>
        /// Input moment in kNm according to its SdM attribute; zero means no calculation is done.
        /// </summary>
        [Category("F) Sollecitazioni")]
        [Description("Momento applicato")]
        [DisplayName("Momento applicato")]
        [SdM(uSdM.kNm, uSdM.kNm)]
        public double M
        {
            get { return getVarD("M"); }
            set { setVar("M", value); }
        }
       

    }
}
