/*
 * Computes wind pressures on a building at a chosen height z as an editable object whose inputs
 * and results sit in the named-variable store of the csiObject base. Action 99 runs recalc, which
 * fills a reused NTC18.Vento instance from the properties, turning the chosen exposure, roof and
 * opening texts into list positions. After its calc, recalc stores the exposure coefficient, the
 * reference pressure qb and eight external and internal wall and roof pressures at z. The calc
 * override supplies a zone number from the municipality, and the nested converter provides the
 * grid's drop-down lists.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiCalcAzioniVento : csiObject
    {
        #region CATOGORIE DELLE PROPRIETA'
        /// <summary>
        /// Category labels for the property grid; the letter prefixes set their order when
        /// categories are sorted alphabetically.
        /// </summary>
        private const string catVento = "A) Vento di riferimento";
        private const string catEdificio = "E) Vento su edificio";
        #endregion

        NTC18.Vento vento;
        #region CREATORI E VARI
        /// <summary>
        /// The one-argument form uses index 0; the three-argument form ignores bInit.
        /// </summary>
        public csiCalcAzioniVento(csiComponent component): base(component, 0) { }
        public csiCalcAzioniVento(csiComponent component, int index): base(component, index) { }
        public csiCalcAzioniVento(csiComponent component, int index, bool bInit) : base(component, index) { }
        /// <summary>
        /// Copies the municipality and the site altitude from the site node, so Hsito reflects the
        /// site only as of the last init.
        /// </summary>
        public override void init()
        {
            base.init();
            this.setVarS("Comune", this.component.getSito().getVarS("Comune"));
            this.setVarD("Hsito", this.component.getSito().getVarD("Altitudine"));
        }
        public override void setDefault()
        {
            // Starts from zone 1 and a return period of 50.
            base.setDefault();
            this.Zona = 1;
            this.Tr = 50;
        }
        #endregion

        #region OVERLOADS
        public override string objectName()
        {
            return "CalcAzioniVento";
        }
        public override int csiType()
        {
            return 3273;
        }
        public override int getIcon(int mode)
        {
            return 1144;
        }
        public override bool isSingle()
        {
            return true;
        }
        /// <summary>
        /// Action 99 recomputes with param3 as the name and reports the action handled even if
        /// recalc returned false; every other action falls through to the base.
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
            // The name "@create" returns false before anything is built; name must not be null
            // because Equals is called on it.
            if (name.Equals("@create")) return false;

            // Creating the instance once keeps the last calc results available to vref between
            // recalcs.
            if ((vento) == null) vento = new NTC18.Vento();
            vento.zona = this.Zona;
            vento.Tr = this.Tr;
            vento.a_s = this.Hsito;
            // ExtStrings.indexOf turns the chosen text into its position in the list, so the order
            // of these lists is what Vento actually receives for exposure, roof and openings.
            vento.cat_Esp = ExtStrings.indexOf(this.Esposizione, NTC18.Vento._ListofCatEsposizione);
            // ct and cd are fixed at 1.0; no property feeds them.
            vento.ct = 1.0;
            vento.cd = 1.0;
            vento.copertura = ExtStrings.indexOf(this.Copertura, NTC18.Vento._ListofTipoCopertura);
            vento.aperture = ExtStrings.indexOf(this.Aperture, NTC18.Vento._ListofTipoAperture);
            vento.Hcolmo = this.HColmo;
            vento.Hgronda = this.HGronda;
            vento.alfa = this.ifalda;
            vento.calc();
            // Every result is evaluated at the current z, so a change to z shows new values only
            // after the next recalc.
            this.setVar("ce", vento.cev_z(this.z));
            this.setVar("qb", vento.qb);
            this.setVar("pe_psopra", vento.peParetiSopraventoEdi_z(this.z));
            this.setVar("pe_psotto", vento.peParetiSottoventoEdi_z(this.z));
            this.setVar("pi_psopra", vento.piParetiSopraventoEdi_z(this.z));
            this.setVar("pi_psotto", vento.piParetiSottoventoEdi_z(this.z));
            this.setVar("pe_csopra", vento.peCoperturaSopraventoEdi_z(this.z));
            this.setVar("pe_csotto", vento.peCoperturaSottoventoEdi_z(this.z));
            this.setVar("pi_csopra", vento.piCoperturaSopraventoEdi_z(this.z));
            this.setVar("pi_csotto", vento.piCoperturaSottoventoEdi_z(this.z));
            return true;
        }
        /// <summary>
        /// For "Zona", when the component has a municipality, the incoming value is replaced by the
        /// zone found from its region and province. With no municipality, or for any other
        /// variable, value comes back unchanged: calc(sender, "Altezza", 5) returns 5.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("Zona"))
            {
                csiComune comune = this.component.getComune();
                if (comune != null)
                    return NTC18.Vento.getZona(csiComune.getRegione(comune.Regione), comune.Provincia);
            }
            return value;

        }
        #endregion

        #region COMUNE E CARATTERISTICHE DI RIFERIMENTO VENTO
        [CategoryAttribute(catVento), Description("Comune\nModificare dal nodo sito")]
        public String Comune { get { return this.getVarS("Comune"); } set { this.setVar("Comune", value); } }
        [CategoryAttribute(catVento), DisplayName("Quota del sito"), Description("Quota del sito [m.s.l.m.]\nmodificare dal nodo sito")]
        public Double Hsito { get { return this.getVarD("Hsito"); } set { this.setVar("Hsito", value); } }
        /// <summary>
        /// The description gives a range of 1 to 9, but the setter stores any integer as given.
        /// </summary>
        [CategoryAttribute(catVento), Description("Zona da 1 a 9\nVedere help per identificare la zona\nPremere sul pulsantino per suggerimento"), Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public Int32 Zona { get { return this.getVarI("Zona"); } set { this.setVar("Zona", value); } }
        [CategoryAttribute(catVento), DisplayName("Periodo di ritorno"), Description("Periodo di ritorno [anni]")]
        public Double Tr { get { return this.getVarD("Tr"); } set { this.setVar("Tr", value); } }
        /// <summary>
        /// Closed drop-downs for three properties, matched by exact name against the NTC18.Vento
        /// lists; any other property name gets null.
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
                if ((context.PropertyDescriptor.Name).Equals("Copertura"))
                {
                    return new StandardValuesCollection(NTC18.Vento._ListofTipoCopertura);
                }
                if ((context.PropertyDescriptor.Name).Equals("Aperture"))
                {
                    return new StandardValuesCollection(NTC18.Vento._ListofTipoAperture);
                }
                if ((context.PropertyDescriptor.Name).Equals("Esposizione"))
                {
                    return new StandardValuesCollection(NTC18.Vento._ListofCatEsposizione);
                }
                return null;
            }
        }
        /// <summary>
        /// Passes the first exposure category to getCheckString as the fallback; recalc then turns
        /// the text into a list position.
        /// </summary>
        [CategoryAttribute(catVento), Description("Categoria di esposizione\nVedere help per la scelta"), TypeConverter(typeof(objStringConverter))]
        public String Esposizione { get { return this.getCheckString("Esposizione",NTC18.Vento._ListofCatEsposizione[0]); } set { this.setVar("Esposizione", value); } }
        /// <summary>
        /// Read-only: once recalc has created vento, each read copies vento.vref into the store and
        /// returns it; before that, the stored value is returned.
        /// </summary>
        [SdM(uSdM.m_sec,uSdM.m_sec), DisplayName("Velocità di riferimento"), CategoryAttribute(catVento), Description("Velocità di riferimento")]
        public Double vref { get { if (vento != null) return this.setVarD("vref", vento.vref); else return this.getVarD("vref"); } }
        /// <summary>
        /// Written only by recalc, from vento.qb.
        /// </summary>
        [SdM(uSdM.N_mq, uSdM.N_mq), DisplayName("Pressione cinetica"), CategoryAttribute(catVento), Description("Pressione cinetica di riferimento"), TypeConverter(typeof(objStringConverter))]
        public Double qb { get { return this.getVarD("qb"); } }
        #endregion

        #region CARATTERISTICHE EDIFICIO
        [CategoryAttribute(catEdificio), Description("Tipo di copertura"), TypeConverter(typeof(objStringConverter))]
        public String Copertura { get { return this.getCheckString("Copertura",NTC18.Vento._ListofTipoCopertura[0]); } set { this.setVar("Copertura", value); } }
        [CategoryAttribute(catEdificio), Description("Aperture nelle pareti"), TypeConverter(typeof(objStringConverter))]
        public String Aperture { get { return this.getCheckString("Aperture",NTC18.Vento._ListofTipoAperture[0]); } set { this.setVar("Aperture", value); } }
        /// <summary>
        /// Passed unchanged to vento.alfa by recalc.
        /// </summary>
        [DisplayName("Inclinazione falda"), CategoryAttribute(catEdificio), Description("Inclinazione della falda"), SdM(uSdM.grado_c,uSdM.grado_c)]
        public Double ifalda { get { return this.getVarD("ifalda"); } set { this.setVar("ifalda", value); } }
        [DisplayName("Altezza gronda"), CategoryAttribute(catEdificio), Description("Altezza di gronda"), SdM(uSdM.m,uSdM.m)]
        public double HGronda { get { return this.getVarD("HGronda"); } set { this.setVar("HGronda", value); } }
        [DisplayName("Altezza colmo"), CategoryAttribute(catEdificio), Description("Altezza del colmo"), SdM(uSdM.m,uSdM.m)]
        public double HColmo { get { return this.getVarD("HColmo"); } set { this.setVar("HColmo", value); } }
        /// <summary>
        /// Height at which recalc evaluates ce and every pressure; the description asks for values
        /// from 0 up to the ridge height, but the setter does not enforce that range.
        /// </summary>
        [DisplayName("z"), CategoryAttribute(catEdificio), Description("z di calcolo. Inserire da quota 0.00 (terreno) fino alla quota di colmo dell'edificio per calcolare i coefficienti e la pressione"),SdM(uSdM.m,uSdM.m)]
        public double z { get { return this.getVarD("z"); } set { this.setVar("z", value); } }
        /// <summary>
        /// ce and the eight pressures below have no setters and change only when recalc runs.
        /// </summary>
        [DisplayName("ce(z)"), TypeConverter(typeof(edsLibraryDoubleConverter)), CategoryAttribute(catEdificio), Description("Coefficiente di esposizione variabile con la quota z")]
        public double ce { get { return this.getVarD("ce"); } }
        [DisplayName("Pe pareti sopravento"), TypeConverter(typeof(edsLibraryDoubleConverter)), CategoryAttribute(catEdificio), Description("Pressione esterna pareti sopravento alla quota z"), SdM(uSdM.N_mq,uSdM.N_mq)]
        public double pe_psopra { get { return this.getVarD("pe_psopra"); } }
        [DisplayName("Pe pareti sottovento"), TypeConverter(typeof(edsLibraryDoubleConverter)), CategoryAttribute(catEdificio), Description("Pressione esterna pareti sottovento alla quota z"), SdM(uSdM.N_mq,uSdM.N_mq)]
        public double pe_psotto { get { return this.getVarD("pe_psotto"); } }
        [DisplayName("Pi pareti sopravento"), TypeConverter(typeof(edsLibraryDoubleConverter)), CategoryAttribute(catEdificio), Description("Pressione interna pareti sopravento alla quota z"), SdM(uSdM.N_mq,uSdM.N_mq)]
        public double pi_psopra { get { return this.getVarD("pi_psopra"); } }
        [DisplayName("Pi pareti sottovento"), TypeConverter(typeof(edsLibraryDoubleConverter)), CategoryAttribute(catEdificio), Description("Pressione interna pareti sottovento alla quota z"), SdM(uSdM.N_mq,uSdM.N_mq)]
        public double pi_psotto { get { return this.getVarD("pi_psotto"); } }
        [DisplayName("Pe copertura sopravento"), TypeConverter(typeof(edsLibraryDoubleConverter)), CategoryAttribute(catEdificio), Description("Pressione esterna copertura sopravento alla quota z"), SdM(uSdM.N_mq,uSdM.N_mq)]
        public double pe_csopra { get { return this.getVarD("pe_csopra"); } }
        [DisplayName("Pe copertura sottovento"), TypeConverter(typeof(edsLibraryDoubleConverter)), CategoryAttribute(catEdificio), Description("Pressione esterna copertura sottovento alla quota z"), SdM(uSdM.N_mq,uSdM.N_mq)]
        public double pe_csotto { get { return this.getVarD("pe_csotto"); } }
        [DisplayName("Pi copertura sopravento"), TypeConverter(typeof(edsLibraryDoubleConverter)), CategoryAttribute(catEdificio), Description("Pressione interna copertura sopravento alla quota z"), SdM(uSdM.N_mq,uSdM.N_mq)]
        public double pi_csopra { get { return this.getVarD("pi_csopra"); } }
        [DisplayName("Pi copertura sottovento"), TypeConverter(typeof(edsLibraryDoubleConverter)), CategoryAttribute(catEdificio), Description("Pressione interna copertura sottovento alla quota z"), SdM(uSdM.N_mq,uSdM.N_mq)]
        public double pi_csotto { get { return this.getVarD("pi_csotto"); } }
        #endregion


    }
}
