/*
 * Runs the serviceability check of a rectangular reinforced concrete section in bending with
 * bottom and top bars. recalc builds a sezRettCA from Base, Altezza and the two bar areas, and
 * sets the material strengths, modulus, covers and bar spacing on sezStructCA. When a moment is
 * present, it asks the section for its uncracked inertia and neutral axis, the bottom-bar stress,
 * the first-cracking moment and the crack width. The results are written to the variable store
 * with setVar, and the read-only properties below read them back with getVarD for the property
 * grid.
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
    /// Calcolo SLE per sezione rettangolare a FLESSIONE SEMPLICE O COMPOSTA CON PRESENZA DI FERRI INFERIORI E SUPERIORI
    /// </summary>
    public class csiCalcSLERettCAFE : csiCalcRettCA
    {
        /// <summary>
        /// Same as the indexed constructor with index 0.
        /// </summary>
        public csiCalcSLERettCAFE(csiComponent component) : base(component, 0)
        {
        }

        public csiCalcSLERettCAFE(csiComponent component, int index) : base(component, index)
        {
        }

        public csiCalcSLERettCAFE(csiComponent component, int index, bool bInit) : base(component, index)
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
            return "CalcSLERettCAFE";
        }
        public override int csiType()
        {
            // Type code returned for this calculation; the sibling classes return 3309, 3310, 3307
            // and 3308.
            return 3311;
        }

        public override bool recalc(string name)
        {
            // During the @create pass, or when either dimension is zero, this returns false before
            // any section is built, and the stored results are left as they were.
            if (name.StartsWith("@create")) return false;
            if (Base == 0 || Altezza == 0) return false;

            double Ict;
            double xct;
            double sigmac;
            double sigmaft;
            double M1f;
            double Wk;
            // sm and epsm start at zero because calcWk fills them through ref arguments.
            double sm = 0;
            double epsm = 0;

            sezRettCA a = new sezRettCA("R1", Base, Altezza);
            // The section gets the tensile (Aft) and compressed (Afc) bar areas; Aft's bar list is
            // also used below to get the bar diameter.
            a.setAfTesa(Aft.area);
            a.setAfCompressa(Afc.area);

            // The design strengths and Es are multiplied by 10 before they are assigned. These
            // settings, together with the covers and bar spacing, are all set before any call on
            // a, so they must stay ahead of the try block.
            sezStructCA.Rb_primo = this.fcd * 10;		//sezione 
            sezStructCA.Ra_star = this.fyd * 10;		//sezione 
            sezStructCA.Ea =this.Es * 10;				//sezione 

            sezStructCA.copriferro = this.c;			//sezione
            sezStructCA.copriferro2 = this.c2;			//sezione
            sezStructCA.interferro = this.Interferro;			//sezione

            try
            {
                // With M equal to zero nothing is computed and the method returns true, leaving
                // earlier results in the store.
                if (M != 0)
                {                
                    // es is fctm divided by 1.2, e.g. fctm 3.0 gives 2.5; the same value goes to
                    // both calcM1f and calcWk.
                    double es = fctm / 1.2;             //sezione
                    double diam = Aft.calcDe(Aft._ferri);

                    try {
                        Ict  = a.getIct();                                                             //Momento di inerzia della sezione non reagente a trazione
                        xct = a.getXct();                                                              //Posizione dell'asse neutro in sezione non fessurata [cm]

                        // M is multiplied by 100*100 before it reaches the section, and the
                        // stresses are divided by 10; e.g. M = 50 is passed as 500000.
                        sigmac = a.GetFlsRSigmaC(M * 100 * 100) / 10;                                  //Sigmac cls compresso
                        sigmaft = a.GetFlsRSigmaFt(M * 100 * 100) / 10;                                //Sigmaf armatura inferiore

                        M1f = a.calcM1f(es);                                                           //Momento di prima fessurazione
                        // calcWk needs sigmaft from the line above and returns the crack spacing
                        // and mean strain through sm and epsm.
                        Wk = a.calcWk(diam, sigmaft, es, ref sm, ref epsm);                            //Ampiezza delle fessure
                    }
                    catch
                    {
                        // A failure in any of the section calls shows a message and returns false
                        // before anything from this run is stored.
                        csiActionCommand.ShowMessage(component, this, "Errore interno SLE");
                        return false;
                    }

                    // Ict is divided by 100^4, so 1,000,000 becomes 0.01; xct is divided by 100.
                    setVar("Ict", Ict / Math.Pow(100, 4));
                    setVar("xct", xct / 100);

                    // Dividing by 10000 reverses the 100*100 scaling applied to M, so M1f is
                    // stored in the same unit as M.
                    setVar("M1f", M1f / 10000);
                    setVar("Wk", Wk);
                    setVar("sigmaft", sigmaft);
                    setVar("sm", sm);
                    setVar("epsm", epsm);

                }
            }
            catch { }
            // The outer empty catch swallows errors from the setVar calls, so the method still
            // returns true after such a failure.
            return true;
        }




        /// <summary>
        /// Read-only result: returns what the last successful recalc stored under xct.
        /// </summary>
        [Category("G) Verifiche")]
        [Description("Posizione asse neutro della sezione non reagente a trazione")]
        [DisplayName("Asse neutro")]
        [TypeConverter(typeof(selbeZa.edsLibraryDoubleConverter))]
        [Decimal(4)]
        [SdM(uSdM.cm, uSdM.inch)]
        public double xct
        {
            get { return getVarD("xct"); }

        }

        [Category("G) Verifiche")]
        [Description("Momento di inerzia della sezione non reagente a trazione[m4]")]
        [DisplayName("Momento di inerzia")]
        [TypeConverter(typeof(selbeZa.edsLibraryDoubleConverter))]
        [Decimal(4)]
        public double Ict
        {
            get { return getVarD("Ict"); }

        }

        /// <summary>
        /// Input moment; recalc scales it by 100*100 and skips the calculation when it is zero.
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

        [Category("G) Verifiche")]
        [Description("Sigma del ferro in zona tesa")]
        [DisplayName("sigma del ferro teso")]
        [TypeConverter(typeof(selbeZa.edsLibraryDoubleConverter))]
        [SdM(uSdM.MPa, uSdM.MPa)]
        public double sigmaft
        {
            get { return getVarD("sigmaft"); }

        }

        [Category("G) Verifiche")]
        [Description("Momento di prima fessurazione")]
        [DisplayName("Momento di prima fessurazione")]
        [TypeConverter(typeof(selbeZa.edsLibraryDoubleConverter))]
        [SdM(uSdM.kNm, uSdM.kNm)]
        public double M1f
        {
            get { return getVarD("M1f"); }

        }

        [Category("G) Verifiche")]
        [Description("Distanza media tra le fessure")]
        [DisplayName("Distanza media fessure")]
        [TypeConverter(typeof(selbeZa.edsLibraryDoubleConverter))]
        [Decimal(0)]
        [SdM(uSdM.mm, uSdM.mm)]
        public double sm
        {
            get { return getVarD("sm"); }

        }

        [Category("G) Verifiche")]
        [Description("Deformazione media dell'acciaio")]
        [DisplayName("Deformazione media")]
        [TypeConverter(typeof(selbeZa.edsLibraryDoubleConverter))]
        [Decimal(6)]
        [SdM(uSdM.mm, uSdM.mm)]
        public double epsm
        {
            get { return getVarD("epsm"); }

        }

        [Category("G) Verifiche")]
        [Description("Larghezza apertura fessure")]
        [DisplayName("Larghezza fessure")]
        [TypeConverter(typeof(selbeZa.edsLibraryDoubleConverter))]
        [Decimal(3)]
        [SdM(uSdM.mm, uSdM.mm)]
        public double Wk
        {
            get { return getVarD("Wk"); }
            // Unlike the other results, Wk can also be written, through setVar on the same key
            // that recalc uses.
            set { setVar("Wk", value);  }
        }



    }
}
