using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace selbeZa
{
    public class csiDepSedimentazioneSecondaria : csiElementoDep
    {
        public static string[] _ListofTipoStramazzo = new string[] { "singolo", "doppio" };

        /// <summary>
        /// Gives the property grid a closed drop-down. The values are exclusive, so the editor
        /// offers only the listed entries, and any other property asking this converter gets null.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // The match is on the property name text, so renaming TipoStramazzo without
                // changing this string removes its list.
                if (context.PropertyDescriptor.Name.Equals("TipoStramazzo"))
                    return new StandardValuesCollection(_ListofTipoStramazzo);
                return null;
            }
        }

        /// <summary>
        /// This constructor does not call init. The indexed constructors below do call it, and the
        /// last one does so only when bInit is true.
        /// </summary>
        public csiDepSedimentazioneSecondaria(csiComponent component) : base(component) { }

        public csiDepSedimentazioneSecondaria(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public csiDepSedimentazioneSecondaria(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // The base defaults are applied first, then values are copied from the object the
            // component returns for this type code.
            copyFrom(component.getObject(csiType()));
        }
        public override void init()
        {
            base.init();
        }

        public override string objectName() { return "DepSedimentazioneSecondaria"; }

        public override int csiType() { return (int)csiObjects.sedSecond; }

        public override int getIcon(int mode) { return 1315; }
        /// <summary>
        /// Builds a multi-line tooltip from the four check texts. They read "-" after the reset in
        /// recalc until checkVerifica fills them.
        /// </summary>
        public override string getTooltip(csiDrawMode mode)
        {
            string info = "Sedimentazione secondaria";
            info += "\nCarico superficiale SST: " + Verifica1;
            info += "\nVelocità ascensionale: " + Verifica2;
            info += "\nTempo min.detenzione: " + Verifica3;
            info += "\nQmax stramazzo: " + Verifica4;
            return info;
        }

        public override string[] getHideProperties()
        {
            // Starts from the base list. tmin and va_max are always hidden, and r and Ca are added
            // when the plant has filters, which is the case where the defaults set r to 0.
            List<string> list = new List<string>(base.getHideProperties());
            list.AddRange(new string[] { "tmin","va_max" });
            if (getImpianto().isFiltri())
                list.AddRange(new string[] { "r", "Ca" });
            return list.ToArray();
        }

        public override bool recalc(string name)
        {
            limiti = getLimiti();
            impianto = getImpianto();

            // ingressi
            setVar("Qmedia", impianto.Qn);
            // Qmedia and Qmax have no setters, so these copies of the plant's Qn and Qdep are
            // their source. They are refreshed before any branch runs, including "Nome".
            setVar("Qmax", impianto.Qdep);

            if (name.Equals("Nome")) return true;

            // reset verifiche
            setVar("Verifica1", "-");
            // Texts from an earlier pass are replaced here. The "@calc" branch then sets all four
            // again through checkVerifica.
            setVar("Verifica2", "-");
            setVar("Verifica3", "-");
            setVar("Verifica4", "-");

            if (name.Equals("@default"))
            {
                nVasche = 2; // almeno due per  garantire la continuità del servizio
                // The chosen va_max only drives the starting surface below. The check in "@calc"
                // uses limiti.Va_max2 instead.
                if (impianto.isFiltri())
                {
                    if (impianto.isMista())
                        va_max = 0.8; // m/h per mista
                    else
                        va_max = 1.0; // m/h per biologico
                }
                else if (impianto.isAerazioneProlungata())
                    va_max = 0.6; // m/h per aerazione prolungata
                else
                    va_max = 2.0; // m/h per wheeler o ossidazione totale

                // With filters the recycle ratio defaults to 0. Ca starts at 4 either way and may
                // be replaced below.
                if (!impianto.isFiltri())
                {
                    r = 1.25;
                    Ca = 4;
                }
                else
                {
                    r = 0;
                    Ca = 4;
                }

                // 10/12 h is 50 minutes, and filters without the mixed flag get 3 h. The value is
                // stored through setVar so the tmin property read below sees it.
                double t = 10.0 / 12.0;
                if (impianto.isFiltri() && !impianto.isMista())
                    t = 3.0; 
                setVar("tmin", t); // h

                // se presente Ossidazione usa il valore di Ca dell'ossidazione
                if (impianto.Ossidazione)
                {
                    // Takes the oxidation object at index 1. When the lookup returns null, Ca
                    // keeps the 4 set above.
                    csiDepOssidazione pOssidazione = (csiDepOssidazione)component.getObject((int)csiObjects.ossidazione, 1);
                    if (pOssidazione != null)
                        Ca = pOssidazione.Ca;
                }
                
                // Worked example: Qmedia 300, nVasche 2 and va_max 1.0 give Smin 150 per tank.
                // With tmin 10/12, Volmin = 0.8333*300/2 = 125.
                double Smin = Qmedia / (nVasche * va_max);
                double Volmin = tmin * Qmedia / nVasche;

                // Aims at a 3:1 tank whose area is near Smin, with both sides rounded to whole
                // metres: sqrt(150/3) = 7.07 gives Larg 7, Lung 21 and an area of 147. Math.Round
                // without a mode rounds midpoints to even.
                Larg = Math.Round(Math.Sqrt(Smin / 3), 0);
                Lung = Math.Round(3 * Larg, 0);

                // Depth is the needed volume over the rounded area, with a 2.0 m minimum: 125/147
                // = 0.85, so Alt becomes 2.0.
                Alt = Volmin / (Lung * Larg);
                if (Alt < 2.0)
                    Alt = 2.0;

                nCanalette = 2;
                TipoStramazzo = "singolo";

                // The defaults end by running the full calculation, so the checks reflect the new
                // dimensions.
                return recalc("@calc");
            }
            else if (name.Equals("@calc"))
            {
                // Guards the divisions below against a zero tank count. The value 1 is also stored
                // back through the property.
                if (nVasche == 0)
                    nVasche = 1;

                // Unlike the local value in the default branch, this Smin uses Qmax and the limit
                // Va_max2, and it is the one stored for display.
                double Smin = Qmax/(nVasche*limiti.Va_max2);
                double Qque = Qmedia / nVasche;
                double Sup = (Lung * Larg);
                double Vol = (Lung * Larg * Alt);

                // vap and va are the same figure: average flow per unit surface of one tank. vap
                // is shown as Cis_eff and va is checked in Verifica2; with 300, 2 tanks and area
                // 147 it is 1.02.
                double vap = Qmedia/(nVasche*Sup);
                double rCi = r*Qmedia;
                // Solids surface load is forward plus recycled flow (r*Qmedia) times Ca, over the
                // total surface. With r 1.25 and Ca 4: 675*4/294 = 9.18.
                double psst = (Qmedia + rCi)*Ca/(nVasche*Sup);
                double va = Qmedia/(nVasche*Sup);

                // Total volume over average flow: 2*294/300 = 1.96 for the example tank 21 by 7 by
                // 2.
                double tdet = nVasche*Vol/Qmedia;

                // Interval text for the detention check. The lower bound 0.8333 equals the 10/12 h
                // default tmin, and the upper bound comes from the limits.
                string pTdet = string.Format("[{0};{1}]", ExtConvert.ToString(0.8333333333333334), limiti.Tdet_max);


                // The factor is 2 only for the exact text "doppio" and 1 otherwise.
                int TipoS = 1;
                if (TipoStramazzo == "doppio")
                    TipoS = 2;


                // portata allo stramazzo
                double Lstram = Larg * TipoS * nCanalette;
                // Flow per metre of weir. With Qmax 600, 2 tanks, Larg 7, a single weir and 2
                // channels, Lstram is 14 and Qmaxs = 300/14 = 21.4.
                double Qmaxs = Qmax / nVasche / Lstram;

                // calcolo perdita di carico allo stramazzo (brutale stima)
                int nStramazzi = (int)(Larg / 0.2); // uno stramazzo ogni 20 cm
                // The cast above drops any fraction, so Larg 7 gives 35 notches. The /3.6 turns
                // m3/h into the l/s noted here: 300/35/3.6 = 2.38.
                double qs = Qmax / nVasche / nStramazzi / 3.6;// l/s

                // Inverts q = 4.48E-5*h^2.5 for h, then divides by 1000 to give metres as the hs
                // unit attribute states. For 2.38: 2.38/4.48E-5 is about 53,150, raised to 0.4
                // that is about 77.7, so hs is about 0.078.
                double hs = Math.Pow((qs / 4.48E-5), 0.4)/1000.0; // battente idrico stramazzo Thompson

                setVar("hs", hs);

                setVar("tdet", tdet);
                setVar("Smin", Smin);
                setVar("Sup", Sup);
                setVar("Vol", Vol);
                setVar("Qmaxs", Qmaxs);
                setVar("Cis_eff", vap);

                // calcolo efficenza di rimozione superficiale su tempo secco
                double EffSS = 0.0;
                // This removal fraction applies only to the surplus sludge below: it is 0.30 with
                // primary sedimentation and 0 without.
                if (impianto.SedimentazionePrimaria)
                    EffSS = 0.30;
                // The two factors multiply to 0.801, so Qfs2 is QBOD5 times 0.801, or times 0.5607
                // with primary sedimentation. A QBOD5 of 100 gives 80.1 or 56.07.
                double EfTNum = 0.90;
                double EfTDen = 0.89;

                // fango di supero
                setVar("Qfs2", getImpianto().QBOD5*(1.0-EffSS)*EfTDen*EfTNum);



                // Each check passes its condition, a pass text and a fail text to checkVerifica
                // under the Verifica name that the properties and the tooltip read back.
                checkVerifica("Verifica1", psst <= limiti.Psst_lim,
                    string.Format("Verificato Psst({0})<=Psst limite({1})", ExtConvert.ToString(psst), ExtConvert.ToString(limiti.Psst_lim)),
                    string.Format("Non verificato Psst({0})>Psst limite({1})", ExtConvert.ToString(psst), ExtConvert.ToString(limiti.Psst_lim)));

                checkVerifica("Verifica2", va <= limiti.Va_max2,
                    string.Format("Verificato Va({0})<=Va max({1})", ExtConvert.ToString(va), ExtConvert.ToString(limiti.Va_max2)),
                    string.Format("Non verificato Va({0})>Va max({1})", ExtConvert.ToString(va), ExtConvert.ToString(limiti.Va_max2)));

                // Detention time is tested with csiRange.inRange against the interval text built
                // above, not with a plain comparison.
                checkVerifica("Verifica3", csiRange.inRange(pTdet,tdet),
                    string.Format("Verificato Tdet({0}) in {1}", tdet, pTdet),
                    string.Format("Non verificato Tdet({0}) in {1}", tdet, pTdet));

                checkVerifica("Verifica4", Qmaxs <= limiti.Qmax_stramazzo1,
                    string.Format("Verificato Qmax({0})<={1}", ExtConvert.ToString(Qmaxs), ExtConvert.ToString(limiti.Qmax_stramazzo2)),
                    string.Format("Non verificato Qmax({0})>{1}", ExtConvert.ToString(Qmaxs), ExtConvert.ToString(limiti.Qmax_stramazzo2)));
            }
            else 
                return recalc("@calc");

            return true;
        }

        #region Dati Generali

        /// <summary>
        /// Only the default branch reads this value, to size the starting surface, and
        /// getHideProperties always hides it.
        /// </summary>
        [DisplayName("Velocità ascensionale massima")]
        [Description("Velocità ascensionale massima m/h")]
        [Category("A) Generale")]
        public double va_max { get { return getVarD("va_max"); } set { setVar("va_max", value); } }

        /// <summary>
        /// Stored in hours (10/12 by default). It feeds only the default depth and is always
        /// hidden.
        /// </summary>
        [SdMAttribute(uSdM.ore, uSdM.ore)]
        [DisplayName("Tempo di detenzione minimo")]
        [Description("Tempo di detenzione minimo generalmente 50 min")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double tmin { get { return getVarD("tmin"); } set { setVar("tmin", value); } }

        /// <summary>
        /// The setter stores the value only if checkRange accepts it. Otherwise showRange is called
        /// and the old value stays.
        /// </summary>
        [RangeAttribute("[0;3]")]
        [DisplayName("Fattore di ricircolo")]
        [Description("Fattore di ricircolo\nValore tipico 1.25")]
        [Category("A) Generale")]
        public double r { get { return getVarD("r"); } set { if (checkRange("r", value)) setVar("r", value); else showRange("r"); } }

        /// <summary>
        /// Multiplies the solids load psst. It defaults to 4, or to the Ca of the oxidation object
        /// when there is one.
        /// </summary>
        [DisplayName("Concentrazione media del fango")]
        [Description("Concentrazione media del fango nella miscela aerata kg SST / mc")]
        [Category("A) Generale")]
        public double Ca { get { return getVarD("Ca"); } set { setVar("Ca", value); } }
        
        #endregion

        #region Portate
        
        /// <summary>
        /// No setter: recalc copies this from the plant's Qn on every call.
        /// </summary>
        [SdMAttribute(uSdM.mc_h, uSdM.mc_h)]
        [DisplayName("Portata media")]
        [Description("Portata media pari a Qn")]
        [Category("C) Ingressi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qmedia { get { return getVarD("Qmedia"); } }

        /// <summary>
        /// No setter: recalc copies this from the plant's Qdep on every call.
        /// </summary>
        [RangeAttribute("[1;10]")]
        [DisplayName("Portata massima")]
        [Description("Portata massima pari a k*Qn")]
        [Category("C) Ingressi")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qmax { get { return getVarD("Qmax"); } }
        #endregion
        #region Vasca

        [SdMAttribute(uSdM.mq, uSdM.mq)]
        [DisplayName("Superficie minima")]
        [Description("Superficie minima di progetto")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Smin { get { return getVarD("Smin"); } }


        [DisplayName("Numero di vasche")]
        [Description("Numero di vasche")]
        [Category("F) Vasca")]
        public int nVasche { get { return getVarI("nVasche"); } set { setVar("nVasche", value); } }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Lunghezza")]
        [Description("Lunghezza della vasca")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Lung { get { return getVarD("Lung"); } set { setVar("Lung", value); } }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Larghezza")]
        [Description("Larghezza della vasca")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Larg { get { return getVarD("Larg"); } set { setVar("Larg", value); } }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Altezza")]
        [Description("Altezza della vasca")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Alt { get { return getVarD("Alt"); } set { setVar("Alt", value); } }

        [SdMAttribute(uSdM.mq, uSdM.mq)]
        [DisplayName("Superficie")]
        [Description("Superficie effettiva di progetto")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Sup { get { return setVarD("Sup", Lung * Larg); } }

        /// <summary>
        /// Computed from the current dimensions on each read, like Sup.
        /// </summary>
        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume")]
        [Description("Volume effettivo di progetto")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vol { get { return setVarD("Vol", Lung * Larg * Alt); } }

        [SdMAttribute(uSdM.ore, uSdM.ore)]
        [DisplayName("Tempo di detenzione")]
        [Description("Tempo di detenzione calcolato")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double tdet { get { return getVarD("tdet"); } }

        [DisplayName("Carico idrico superficiale effettivo")]
        [Description("Carico idrico superficiale effettivo mc/mq x h")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Cis_eff { get { return getVarD("Cis_eff"); } }

        #endregion
        #region Stramazzo

        /// <summary>
        /// The drop-down limits editing to the two list entries.
        /// </summary>
        [DisplayName("Stramazzo")]
        [Description("Tipo di stramazzo")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(objStringConverter))]
        public string TipoStramazzo { get { return getCheckString("TipoStramazzo", _ListofTipoStramazzo[0]); } set { setVar("TipoStramazzo", value); } }

        [DisplayName("Numero canalette")]
        [Description("Numero canalette stramazzo")]
        [Category("F) Vasca")]
        public int nCanalette { get { return getVarI("nCanalette"); } set { setVar("nCanalette", value); } }

        [DisplayName("Portata massima stramazzo")]
        [Description("Portata massima stramazzo in mc/m/d")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qmaxs { get { return getVarD("Qmaxs"); } }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("battente idrico stramazzo")]
        [Description("battente idrico dello stramazzo Thompson")]
        [Category("F) Vasca")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double hs { get { return getVarD("hs"); } }

        #endregion

        #region Uscite

        /// <summary>
        /// Derived from the plant's QBOD5 and fixed factors only, not from this tank's sizes.
        /// </summary>
        [DisplayName("Fango di supero secondario")]
        [Description("Fango di supero della sedimentazione secondaria in Kg SST/d")]
        [Category("U) Uscite")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qfs2 { get { return getVarD("Qfs2"); } }
        #endregion
        #region Verifiche

        /// <summary>
        /// The four check properties have no setters. They are written by the reset in recalc and
        /// by checkVerifica.
        /// </summary>
        [DisplayName("Carico superficiale SST")]
        [Description("Verifica valore carico superficiale dei SST")]
        [Category("V) Verifiche")]
        public string Verifica1 { get { return getVarS("Verifica1"); } }

        [DisplayName("Velocità ascensionale")]
        [Description("Verifica velocità ascensionale in tempo secco")]
        [Category("V) Verifiche")]
        public string Verifica2 { get { return getVarS("Verifica2"); } }

        [DisplayName("Tempo minimo di detenzione")]
        [Description("Verifica tempo minimo di detenzione idraulica nella vasca")]
        [Category("V) Verifiche")]
        public string Verifica3 { get { return getVarS("Verifica3"); } }

        [DisplayName("Qmax stramazzo")]
        [Description("Verifica massima portata allo stramazzo")]
        [Category("V) Verifiche")]
        public string Verifica4 { get { return getVarS("Verifica4"); } }
        #endregion
    }
}
