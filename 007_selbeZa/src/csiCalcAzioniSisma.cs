/*
 * Computes seismic actions on a building as an editable object whose inputs and results all live
 * in the named-variable store of the csiObject base, reached through getVar/setVar in the property
 * accessors. Action 99 runs recalc, which copies soil, topography and spectrum inputs into the
 * static NTC18.Sisma fields, runs its calc and stores Tb, Tc and Td, then derives T1, q, SdT1 and
 * Fh. Because NTC18.Sisma is static, its fields hold whatever the last recalc wrote. The nested
 * converter feeds the property grid its fixed choice lists, and the VR and TR getters compute and
 * store their values on every read.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiCalcAzioniSisma : csiObject
    {
        #region CATEGORIE DELLE PROPRIETA'
        /// <summary>
        /// Category labels for the property grid; the letter prefixes put the groups in A to E
        /// order when the grid sorts categories alphabetically.
        /// </summary>
        private const string catSismici = "A) Parametri sismici";
        private const string catCostruzione = "B) Costruzione";
        private const string catSuolo = "C) Caratteristiche suolo";
        private const string catSpettro = "D) Spettro di risposta elastico";
        private const string catEdificio = "E) Edificio";
        #endregion
        #region CREATORI E VARI
        /// <summary>
        /// The one-argument form uses index 0; the three-argument form ignores bInit and acts like
        /// the two-argument one.
        /// </summary>
        public csiCalcAzioniSisma(csiComponent component): base(component, 0) { }
        public csiCalcAzioniSisma(csiComponent component, int index): base(component, index) { }
        public csiCalcAzioniSisma(csiComponent component, int index, bool bInit) : base(component, index) { }
        /// <summary>
        /// Copies the municipality from the component's site, so the value shown matches the site
        /// only as of the last init.
        /// </summary>
        public override void init()
        {
            base.init();
            this.setVarS("Comune", component.getSito().getVarS("Comune"));
        }
        /// <summary>
        /// Seeds ag with 0.15 after the base defaults have been applied.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            this.ag = 0.15;
        }
        #endregion
        #region OVERLOADS
        public override string objectName()
        {
            return "CalcAzioniSisma";
        }
        public override int csiType()
        {
            return 3275;
        }
        public override int getIcon(int mode)
        {
            return 1146;
        }
        public override bool isSingle()
        {
            return true;
        }
        /// <summary>
        /// Action 99 is the recompute command: param3 is passed to recalc as the name, and the
        /// action counts as handled even when recalc returns false. Every other action goes to the
        /// base.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            this.component.getCommandKey(this.getCommands(), action);
            if (action == 99)
            {
                this.recalc(param3);
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        public override bool recalc(string name)
        {

            if (name.Equals("@create")) return false;
            // These static fields are shared by every user of NTC18.Sisma, so they are set right
            // before calc and its results read right after it, within one call.
            NTC18.Sisma.suolo = this.Suolo;
            NTC18.Sisma.topografia = this.Topografia;
            NTC18.Sisma.ag = this.ag;
            NTC18.Sisma.Fo = this.Fo;
            NTC18.Sisma.Tc_star = this.Tc_star;
            NTC18.Sisma.calc();
            // Tb, Tc and Td have no setters and are written only here, so the spectrum group shows
            // the values from the last recalc.
            this.setVar("Tb", NTC18.Sisma.Tb);
            this.setVar("Tc", NTC18.Sisma.Tc);
            this.setVar("Td", NTC18.Sisma.Td);
            //========================================= FORZA SISMICA
            double cx = 0.075;
            // T1 = 0.075·H^0.75 with H in metres: for Altezza 10, 10^0.75 ≈ 5.62 and T1 ≈ 0.42 s;
            // Altezza 0 gives T1 = 0.
            this.T1 = cx * Math.Pow(this.Altezza, 0.75);
            double beta = 0.8;
            double alphau_alpul = 1.05;
            // q depends on no property: q0 = 3·1.05 = 3.15 and q = 3.15·0.8 = 2.52 on every run.
            double q0 = 3 * alphau_alpul;
            this.q = q0 * beta;
            // eta is set to 1/q (about 0.397) before Se is evaluated, and Se receives q as well.
            NTC18.Sisma.eta = 1.0 / this.q;
            this.SdT1 = NTC18.Sisma.Se(T1, this.q);
            double lambda = 0.75;
            // SdT1 is in m/s², so dividing by 9.81 expresses it as a fraction of g and Fh comes
            // out in the units of W. Example: SdT1 1.962 and W 1000 kN give 1.962·1000·0.75/9.81 =
            // 150 kN.
            this.Fh = this.SdT1 * this.W * lambda / 9.81;
            return true;
        }
        #endregion
        #region COMUNE E CARATTERISTICHE SISMICHE
        [CategoryAttribute(catSismici), Description("Comune\nmodificare dal nodo sito")]
        public String Comune { get { return this.getVarS("Comune"); } set { this.setVar("Comune", value); } }
        [SdM(uSdM.m_s2, uSdM.m_s2), CategoryAttribute(catSismici), Description("Valore dell'accellerazione sismica al suolo")]
        public Double ag { get { return this.getVarD("ag"); } set { this.setVar("ag", value); } }
        [SdM(uSdM.sec,uSdM.sec), DisplayName("Tc*"), CategoryAttribute(catSismici), Description("Valore di Tc*")]
        public Double Tc_star { get { return this.getVarD("Tc_star"); } set { this.setVar("Tc_star", value); } }
        [CategoryAttribute(catSismici), Description("Coefficiente di amplificazione Fo")]
        public Double Fo
        {
            // Values below 2.2 are raised to 2.2 and written back, so reading Fo can change the
            // stored value: a stored 2.0 is returned, and from then on kept, as 2.2.
            get
            {
                double fo = this.getVarD("Fo");
                if (fo < 2.2)
                {
                    fo = 2.2;
                    this.setVar("Fo", fo);
                }
                return fo;
            }
            set { this.setVar("Fo", value); }
        }
        #endregion
        #region PROPRIETA' DELLA COSTRUZIONE
        /// <summary>
        /// Gives the grid a closed drop-down per property: because the standard values are
        /// exclusive, only entries from the matching NTC18.Sisma list can be picked there. The
        /// property name is matched exactly, and any other name gets null, meaning no list.
        /// </summary>
        class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name == "Suolo")
                {
                    return new StandardValuesCollection(NTC18.Sisma._ListofCatSuolo);
                }
                if (context.PropertyDescriptor.Name == "Topografia")
                {
                    return new StandardValuesCollection(NTC18.Sisma._ListofTopografia);
                }
                if (context.PropertyDescriptor.Name == "Costruzione")
                {
                    return new StandardValuesCollection(NTC18.Sisma._ListofTipoCostruzione);
                }
                if (context.PropertyDescriptor.Name == "ClasseUso")
                {
                    return new StandardValuesCollection(NTC18.Sisma._ListofClasseUso);
                }
                if (context.PropertyDescriptor.Name == "StatoLimite")
                {
                    return new StandardValuesCollection(NTC18.Sisma._ListofStatiLimite);
                }
                if (context.PropertyDescriptor.Name == "Struttura")
                {
                    return new StandardValuesCollection(NTC18.Sisma._ListofTipoStruttura);
                }
                return null;
            }
        }
        /// <summary>
        /// Like the other list-backed string properties, this one passes the first list entry to
        /// getCheckString as the fallback.
        /// </summary>
        [CategoryAttribute(catCostruzione), Description("Tipo di costruzione"), TypeConverter(typeof(objStringConverter))]
        public String Costruzione { get { return getCheckString("Costruzione",NTC18.Sisma._ListofTipoCostruzione[0]); } set { this.setVar("Costruzione", value); } }
        [DisplayName("Classe d'uso"), CategoryAttribute(catCostruzione), Description("Classe d'uso"), TypeConverter(typeof(objStringConverter))]
        public String ClasseUso { get { return this.getCheckString("ClasseUso",NTC18.Sisma._ListofClasseUso[0]); } set { this.setVar("ClasseUso", value); } }
        [DisplayName("Stato limite"), CategoryAttribute(catCostruzione), Description("Stato limiti"), TypeConverter(typeof(objStringConverter))]
        public String StatoLimite { get { return this.getCheckString("StatoLimite",NTC18.Sisma._ListofStatiLimite[0]); } set { this.setVar("StatoLimite", value); } }
        [DisplayName("Vita nominale"), CategoryAttribute(catCostruzione), Description("Vita nominale")]
        public int VN { get { return this.getVarI("VN"); } set { this.setVar("VN", value); } }
        [DisplayName("Vita di riferimento"), CategoryAttribute(catCostruzione), Description("Vita di riferimento VR")]
        public Double VR
        {
            // No setter: each read computes Cu(ClasseUso)·VN, rounds it to two decimals, stores it
            // and returns what setVarD gives back. With a Cu of 1.0 and VN 50, VR is 50.
            get
            {
                double vr = NTC18.Sisma.getCu(this.ClasseUso) * this.VN;
                return this.setVarD("VR", Math.Round(vr, 2));
            }
        }
        [DisplayName("Tempo di ritorno"), CategoryAttribute(catCostruzione), Description("Tempo di ritorno TR")]
        public Double TR
        {
            // Reading VR here recomputes and stores VR as well; the return period comes from VR
            // and the getVPr value for StatoLimite, and is rounded to two decimals before it is
            // stored.
            get
            {
                double vpr = NTC18.Sisma.getVPr(this.StatoLimite);
                double tr = NTC18.Sisma.getTr(this.VR, vpr);
                return this.setVarD("TR", Math.Round(tr, 2));
            }
        }
        #endregion 
        #region PROPRIETA' DEL SUOLO
        [DisplayName("Categoria del suolo"), CategoryAttribute(catSuolo), Description("Categoria suolo"), TypeConverter(typeof(objStringConverter))]
        public String Suolo { get { return this.getCheckString("Suolo",NTC18.Sisma._ListofCatSuolo[0]); } set { this.setVar("Suolo", value); } }
        [CategoryAttribute(catSuolo), Description("Topografia"), TypeConverter(typeof(objStringConverter))]
        public String Topografia { get { return this.getCheckString("Topografia",NTC18.Sisma._ListofTopografia[0]); } set { this.setVar("Topografia", value); } }
        #endregion 
        #region PROPRIETA' DSPETTRO DI RISPOSTA
        [SdM(uSdM.sec,uSdM.sec), CategoryAttribute(catSpettro), Description("Valore di Tb"), DecimalAttribute(3), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Tb { get { return this.getVarD("Tb"); } }
        [SdM(uSdM.sec,uSdM.sec), CategoryAttribute(catSpettro), Description("Valore di Tc"), DecimalAttribute(3), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Tc { get { return this.getVarD("Tc"); } }
        [SdM(uSdM.sec,uSdM.sec), CategoryAttribute(catSpettro), Description("Valore di Td"), DecimalAttribute(3), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Td { get { return this.getVarD("Td"); } }
        #endregion 
        #region PROPRIETA' DEL FABBRICATO
        [SdM(uSdM.m,uSdM.m), CategoryAttribute(catEdificio), Description("Altezza del fabbricato dal piano di fondazione")]
        public Double Altezza { get { return this.getVarD("Altezza"); } set { this.setVar("Altezza", value); } }
        [DisplayName("Tipo di struttura"), CategoryAttribute(catEdificio), Description("Tipo di struttura"), TypeConverter(typeof(objStringConverter))]
        public String Struttura { get { return this.getCheckString("Struttura",NTC18.Sisma._ListofTipoStruttura[0]); } set { this.setVar("Struttura", value); } }
        /// <summary>
        /// T1, q, SdT1 and Fh have setters, but recalc overwrites all four, so values typed into
        /// the grid last only until the next recalc.
        /// </summary>
        [SdM(uSdM.sec, uSdM.sec), DisplayName("1° Periodo di vibrazione"), CategoryAttribute(catEdificio), Description("Primo periodo di vibrazione"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double T1 { get { return this.getVarD("T1"); } set { this.setVar("T1", value); } }
        [DisplayName("Fattore di struttura"), CategoryAttribute(catEdificio), Description("Fattore di struttura"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double q { get { return this.getVarD("q"); } set { this.setVar("q", value); } }
        [SdM(uSdM.m_s2, uSdM.m_s2), DisplayName("Sd(T1)"), CategoryAttribute(catEdificio), Description("Spettro elastico del primo periodo di vibrazione"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double SdT1 { get { return this.getVarD("SdT1"); } set { this.setVar("SdT1", value); } }
        /// <summary>
        /// W enters Fh linearly, so doubling the weight doubles Fh.
        /// </summary>
        [SdM(uSdM.kN,uSdM.kN), CategoryAttribute(catEdificio), Description("Peso della costruzione")]
        public double W { get { return this.getVarD("W"); } set { this.setVar("W", value); } }
        [SdM(uSdM.kN,uSdM.kN), CategoryAttribute(catEdificio), Description("Forza statica equivalente da ripartire ad ogni impalcato con la formula:\r\nFi=Fh ziWi/Sum(zjWj)"), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public Double Fh { get { return this.getVarD("Fh"); } set { this.setVar("Fh", value); } }
        #endregion
    }
}
