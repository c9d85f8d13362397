/*
 * Checks a flue system for one heat generator, made of a connecting flue pipe and a chimney, by
 * handing its inputs to an ImpiantoSmaltimentoFumi calculator and storing selected results. recalc
 * builds a fresh calculator on each run and sets three static values on its type. It then copies
 * the generator, pipe and chimney inputs, converting millimetre sizes to metres, and runs calcola.
 * Outlet temperatures, pressure losses, flue-gas mass flow, pressures, and wall and dew-point
 * temperatures are written back into the named variable store, and two verdict strings are derived
 * from them. The nested converter turns four string properties into fixed drop-down lists taken
 * from the calculator's static arrays, and find lets the user pick a flue type from the type list.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace selbeZa
{
    public class csiCalcCannaFumaria : csiCalcObject
    {
        // Categorie
        private const string catGeneratore = "B) Generatore";
        /// <summary>
        /// The letter prefixes order the categories under an alphabetical sort: A) Generale,
        /// written inline on its properties, comes first, and V.1 and V.2 follow V.
        /// </summary>
        private const string catCanaleFumo = "C) Canale da fumo";
        private const string catCamino = "D) Camino";
        private const string catVerifiche = "V) Verifiche";
        private const string catCasoA = "V.1) Caso A - Generatore a Pot.max e Tmax esterna";
        private const string catCasoC = "V.2) Caso C - Generatore a Pot.max e Tmin esterna";

        // Componenti e variabili private
        private ImpiantoSmaltimentoFumi impianto;

        /// <summary>
        /// None of the three constructors runs any initialisation, so the inputs start at whatever
        /// the store holds; index goes only to the base, and bInit is ignored.
        /// </summary>
        public csiCalcCannaFumaria(csiComponent component) : base(component, 0)
        {
        }
        public csiCalcCannaFumaria(csiComponent component, int index) : base(component, index)
        {
        }
        public csiCalcCannaFumaria(csiComponent component, int index, bool bInit) : base(component, index)
        {
        }
        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName()
        {
            return "CalcCannaFumaria";
        }

        public override int csiType()
        {
            return 3289;
        }

        public override int getIcon(int mode)
        {
            return 1211;
        }

        public override bool isSingle()
        {
            return true;
        }

        /// <summary>
        /// A new calculator replaces the field on every call, so nothing from an earlier run feeds
        /// into this one. There is no exception handling here, so an exception thrown by calcola
        /// propagates to the caller. Every path that completes returns true.
        /// </summary>
        public override bool recalc(string name)
        {
            impianto = new ImpiantoSmaltimentoFumi();

            // sh, se and QUOTA are assigned through the type name, so they are static and shared
            // with every other calculator instance; each recalc overwrites them, with QUOTA taken
            // from the altitude input.
            ImpiantoSmaltimentoFumi.sh = 0.5;
            ImpiantoSmaltimentoFumi.se = 1.5;
            ImpiantoSmaltimentoFumi.QUOTA = this.Altitudine;

            // The single outdoor temperature Te feeds both the chimney and the flue-pipe ambient
            // temperatures.
            impianto.test_cam = this.Te;
            impianto.test_cf = this.Te;

            // Generator power, efficiency, CO2 content and flue-gas temperature are passed as
            // entered, with no unit or scale conversion here.
            impianto.qnom = this.Pgen;
            impianto.rend = this.Rgen;
            impianto.co2p = this.CO2;
            impianto.TGENER = this.Tw;

            // Diameters, thicknesses and roughnesses are entered in millimetres and divided by
            // 1000, so a DiamCF of 150 becomes 0.15. The flue-pipe diameter also serves as the
            // generator outlet diameter, and the minimum draft Pw goes in as pgener.
            impianto.dgener = this.DiamCF / 1000.0;
            impianto.pgener = this.Pw;

            impianto.diamc = this.DiamCAM / 1000.0;
            impianto.spess_cam = this.spessCAM / 1000.0;
            impianto.rug_cam = this.rugCAM / 1000.0;
            // These are fixed values the user cannot edit: alfaest_cam is 23, alfaest_cf and
            // alfaest are 8, and pb is 0. Lengths, heights and the kCAM and kCF coefficients pass
            // through unconverted.
            impianto.alfaest_cam = 23;
            impianto.h = this.AltCAM;
            impianto.lungh = this.LenCAM;
            impianto.kconcC = this.kCAM;
            impianto.diamcf = this.DiamCF / 1000.0;
            impianto.spess_cf = this.spessCF / 1000.0;
            impianto.rug_cf = this.rugCF / 1000.0;
            impianto.alfaest_cf = 8;
            impianto.lunghcf = this.LenCF;
            impianto.hf = this.AltCF;
            impianto.kconcV = this.kCF;
            impianto.pb = 0;
            impianto.alfaest = 8;
            // Every result below is read after calcola, so this call must stay after all the
            // assignments above it.
            impianto.calcola();

            double RARIA = ImpiantoSmaltimentoFumi.RARIA;

            double PL = impianto.PL;
            double roest = impianto.roest;
            double qfoc = impianto.qfoc;
            double M = impianto.M;

            // Results are stored under different names: TUSCCF to TuCF, prv to PeCF, M to Mw, tusc
            // to TuCAM and pt to PeCAM, each shown by a read-only property with the same key.
            setVar("TuCF", impianto.TUSCCF);
            setVar("PeCF", impianto.prv);
            setVar("Mw", impianto.M);

            setVar("TuCAM", impianto.tusc);
            setVar("PeCAM", impianto.pt);
            setVar("Tiob", impianto.tiob);
            setVar("PZ", impianto.pz);
            setVar("PZE", impianto.pze);
            // The dew point comes only from the CO2 content passed in, computed through the static
            // trugiada.
            setVar("Tg", ImpiantoSmaltimentoFumi.trugiada(impianto.co2p));
            // Pressure verdict: pz strictly above pze gives VERIFICATO, while equal or lower gives
            // NON VERIFICATO. Both operands are read back through the pz and pze properties.
            if (pz > pze)
                setVar("CasoA_P1", "VERIFICATO");
            else
                setVar("CasoA_P1", "NON VERIFICATO");
            // Temperature verdict: the inner wall temperature Tiob must be strictly above the dew
            // point Tg, both read back from the values just stored, for VERIFICATO.
            if (Tiob > Tg)
                setVar("CasoC_T1", "VERIFICATO");
            else
                setVar("CasoC_T1", "NON VERIFICATO");

            return true;
        }

        /// <summary>
        /// Handles any variable name that starts with Tipologia, so suffixed names share this
        /// picker. The filter keeps categories beginning with Materiali.cannefumarie, with % as the
        /// LIKE wildcard. It returns the chosen name, or an empty string when nothing is picked.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.StartsWith("Tipologia"))
            {
                csiTipologia tpr = null;
                // Uses the component's own type collection when it has one. Otherwise it falls
                // back to the base collection named tipologie and passes the archive collection of
                // the same name as an extra argument.
                if (!object.Equals(component.cmpTipologie, null))
                    tpr = (csiTipologia)csiActionCommand.SelectByListEditor(this.component.cmpTipologie, this, "Seleziona da lista Tipologie",
                        208, "Categoria Like 'Materiali.cannefumarie%'", true);
                else
                    tpr = (csiTipologia)csiActionCommand.SelectByListEditor(component.getCmpBase("tipologie"), this, "Seleziona da lista Tipologie",
                        208, "Categoria Like 'Materiali.cannefumarie%'", true, component.getCmpArchivio("tipologie"), false);
                if (!object.Equals(tpr, null))
                    return tpr.Nome;
                return "";
            }
            return value;
        }

        #region properties cCalc

        // A) Generale
        [SdMAttribute(uSdM.m, uSdM.m),
        System.ComponentModel.Description("Altitudine"),
        System.ComponentModel.Category("A) Generale")]
        public double Altitudine { get { return getVarD("Altitudine"); } set { setVar("Altitudine", value); } }
        [SdMAttribute(uSdM.gradoc, uSdM.gradoc),
        System.ComponentModel.Description("Temperatura esterna dell'aria"),
        System.ComponentModel.Category("A) Generale")]
        public double Te { get { return getVarD("Te"); } set { setVar("Te", value); } }
        /// <summary>
        /// Each of the four list-backed properties passes the first entry of its static list to
        /// getCheckString as the fallback, and objStringConverter limits editing to that same list.
        /// </summary>
        [System.ComponentModel.Description("Funzionamento"),
        System.ComponentModel.Category("A) Generale"),
        System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Funzionamento { get { return getCheckString("Funzionamento", ImpiantoSmaltimentoFumi._ListofTipoFunzionamento[0]); } set { setVar("Funzionamento", value); } }
        [System.ComponentModel.Description("Verifica"),
        System.ComponentModel.Category("A) Generale"),
        System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Verifica { get { return getCheckString("Verifica", ImpiantoSmaltimentoFumi._ListofTipoVerificaUNI13384[0]); } set { setVar("Verifica", value); } }

        // B) Generatore
        [System.ComponentModel.Description("Generatore"),
        System.ComponentModel.Category(catGeneratore),
        System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Generatore { get { return getCheckString("Generatore", ImpiantoSmaltimentoFumi._ListofTipoGeneratore[0]); } set { setVar("Generatore", value); } }
        [System.ComponentModel.Description("Combustibile"),
        System.ComponentModel.Category(catGeneratore),
        System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Combustibile { get { return getCheckString("Combustibile", ImpiantoSmaltimentoFumi._ListofTipoCombustibile[0]); } set { setVar("Combustibile", value); } }
        /// <summary>
        /// Sent to the calculator as qnom, in kW as entered.
        /// </summary>
        [SdMAttribute(uSdM.kW, uSdM.kW),
        System.ComponentModel.DisplayName("Potenza nominale"), System.ComponentModel.Description("Potenza nominale"),
        System.ComponentModel.Category(catGeneratore)]
        public double Pgen { get { return getVarD("Pgen"); } set { setVar("Pgen", value); } }
        [System.ComponentModel.DisplayName("Rendimento"), System.ComponentModel.Description("Rendimento"),
        System.ComponentModel.Category(catGeneratore)]
        public double Rgen { get { return getVarD("Rgen"); } set { setVar("Rgen", value); } }
        [SdMAttribute(uSdM.gradoc, uSdM.gradoF),
        System.ComponentModel.DisplayName("Temperatura fumi"), System.ComponentModel.Description("Temperatura dei fumi"),
        System.ComponentModel.Category(catGeneratore)]
        public double Tw { get { return getVarD("Tw"); } set { setVar("Tw", value); } }
        [System.ComponentModel.DisplayName("tenore CO2 fumi"), System.ComponentModel.Description("Tenore CO2 dei fumi [%]"),
        System.ComponentModel.Category(catGeneratore)]
        public double CO2 { get { return getVarD("CO2"); } set { setVar("CO2", value); } }
        /// <summary>
        /// The generator's minimum draft, which the calculator receives as pgener.
        /// </summary>
        [SdMAttribute(uSdM.Pa, uSdM.Pa),
        System.ComponentModel.DisplayName("Tiraggio minimo"), System.ComponentModel.Description("Tiraggio minimo"),
        System.ComponentModel.Category(catGeneratore)]
        public double Pw { get { return getVarD("Pw"); } set { setVar("Pw", value); } }
        /// <summary>
        /// Read-only; recalc fills it from the calculator's mass flow M and nothing else writes it.
        /// </summary>
        [SdMAttribute(uSdM.kg_sec, uSdM.kg_sec),
        System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter)),
        DecimalAttribute(4),
        System.ComponentModel.DisplayName("Portata massica fumi"), System.ComponentModel.Description("Portata massica dei fumi"),
        System.ComponentModel.Category(catGeneratore)]
        public double Mw { get { return getVarD("Mw"); } }

        // C) Canale da fumo
        [SdMAttribute(uSdM.mm, uSdM.inch),
        System.ComponentModel.DisplayName("Diametro"), System.ComponentModel.Description("Diametro"),
        System.ComponentModel.Category(catCanaleFumo)]
        public double DiamCF { get { return getVarD("DiamCF"); } set { setVar("DiamCF", value); } }
        [SdMAttribute(uSdM.mm, uSdM.inch),
        System.ComponentModel.DisplayName("Spessore"), System.ComponentModel.Description("Spessore"),
        System.ComponentModel.Category(catCanaleFumo)]
        public double spessCF { get { return getVarD("spessCF"); } set { setVar("spessCF", value); } }
        [SdMAttribute(uSdM.mm, uSdM.inch),
        System.ComponentModel.DisplayName("Rugosità"), System.ComponentModel.Description("Rugosità"),
        System.ComponentModel.Category(catCanaleFumo)]
        public double rugCF { get { return getVarD("rugCF"); } set { setVar("rugCF", value); } }
        /// <summary>
        /// Passed as hf, the flue-pipe height difference; LenCF goes in as lunghcf. Both are in
        /// metres with no conversion.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.m),
        System.ComponentModel.DisplayName("Dislivello"), System.ComponentModel.Description("Dislivello"),
        System.ComponentModel.Category(catCanaleFumo)]
        public double AltCF { get { return getVarD("AltCF"); } set { setVar("AltCF", value); } }
        [SdMAttribute(uSdM.m, uSdM.m),
        System.ComponentModel.DisplayName("Lunghezza"), System.ComponentModel.Description("Sviluppo"),
        System.ComponentModel.Category(catCanaleFumo)]
        public double LenCF { get { return getVarD("LenCF"); } set { setVar("LenCF", value); } }
        /// <summary>
        /// Passed as kconcV. The chimney's kCAM goes in as kconcC.
        /// </summary>
        [System.ComponentModel.DisplayName("Accidentalità"), System.ComponentModel.Description("Accidentalità"),
        System.ComponentModel.Category(catCanaleFumo)]
        public double kCF { get { return getVarD("kCF"); } set { setVar("kCF", value); } }
        /// <summary>
        /// Read-only results of the last recalc, TUSCCF here and prv for PeCF.
        /// </summary>
        [SdMAttribute(uSdM.gradoc, uSdM.gradoc),
        System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter)),
        System.ComponentModel.DisplayName("Temperatura di uscita"), System.ComponentModel.Description("Temperatura di uscita"),
        System.ComponentModel.Category(catCanaleFumo)]
        public double TuCF { get { return getVarD("TuCF"); } }
        [SdMAttribute(uSdM.Pa, uSdM.Pa),
        System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter)),
        System.ComponentModel.DisplayName("Perdite totali"), System.ComponentModel.Description("Perdite totali"),
        System.ComponentModel.Category(catCanaleFumo)]
        public double PeCF { get { return getVarD("PeCF"); } }

        // D) Camino
        [SdMAttribute(uSdM.mm, uSdM.inch),
        System.ComponentModel.DisplayName("Diametro"), System.ComponentModel.Description("Diametro"),
        System.ComponentModel.Category(catCamino)]
        public double DiamCAM { get { return getVarD("DiamCAM"); } set { setVar("DiamCAM", value); } }
        [SdMAttribute(uSdM.mm, uSdM.inch),
        System.ComponentModel.DisplayName("Spessore"), System.ComponentModel.Description("Spessore"),
        System.ComponentModel.Category(catCamino)]
        public double spessCAM { get { return getVarD("spessCAM"); } set { setVar("spessCAM", value); } }
        [SdMAttribute(uSdM.mm, uSdM.inch),
        System.ComponentModel.DisplayName("Rugosità"), System.ComponentModel.Description("Rugosità"),
        System.ComponentModel.Category(catCamino)]
        public double rugCAM { get { return getVarD("rugCAM"); } set { setVar("rugCAM", value); } }
        /// <summary>
        /// The chimney height difference goes in as h, and LenCAM as lungh.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.m),
        System.ComponentModel.DisplayName("Dislivello"), System.ComponentModel.Description("Dislivello"),
        System.ComponentModel.Category(catCamino)]
        public double AltCAM { get { return getVarD("AltCAM"); } set { setVar("AltCAM", value); } }
        [SdMAttribute(uSdM.m, uSdM.m),
        System.ComponentModel.DisplayName("Lunghezza"), System.ComponentModel.Description("Sviluppo"),
        System.ComponentModel.Category(catCamino)]
        public double LenCAM { get { return getVarD("LenCAM"); } set { setVar("LenCAM", value); } }
        [System.ComponentModel.DisplayName("Accidentalità"), System.ComponentModel.Description("Accidentalità"),
        System.ComponentModel.Category(catCamino)]
        public double kCAM { get { return getVarD("kCAM"); } set { setVar("kCAM", value); } }
        /// <summary>
        /// Read-only results of the last recalc, tusc here and pt for PeCAM.
        /// </summary>
        [SdMAttribute(uSdM.gradoc, uSdM.gradoc),
        System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter)),
        System.ComponentModel.DisplayName("Temperatura di uscita"), System.ComponentModel.Description("Temperatura di uscita"),
        System.ComponentModel.Category(catCamino)]
        public double TuCAM { get { return getVarD("TuCAM"); } }
        [SdMAttribute(uSdM.Pa, uSdM.Pa),
        System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter)),
        System.ComponentModel.DisplayName("Perdite totali"), System.ComponentModel.Description("Perdite totali"),
        System.ComponentModel.Category(catCamino)]
        public double PeCAM { get { return getVarD("PeCAM"); } }

        // V) Verifiche
        [SdMAttribute(uSdM.Pa, uSdM.Pa),
        System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter)),
        System.ComponentModel.DisplayName("PZ"), System.ComponentModel.Description("Pressione pz"),
        System.ComponentModel.Category(catVerifiche)]
        public double pz { get { return getVarD("pz"); } }
        /// <summary>
        /// Read back in recalc as the right-hand side of the CasoA_P1 pressure comparison.
        /// </summary>
        [SdMAttribute(uSdM.Pa, uSdM.Pa),
        System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter)),
        System.ComponentModel.DisplayName("PZE"), System.ComponentModel.Description("Pressione pze"),
        System.ComponentModel.Category(catVerifiche)]
        public double pze { get { return getVarD("pze"); } }
        [SdMAttribute(uSdM.gradoc, uSdM.gradoc),
        System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter)),
        System.ComponentModel.DisplayName("Temp. parete (Tiob)"), System.ComponentModel.Description("Temperatura della parete interna"),
        System.ComponentModel.Category(catVerifiche)]
        public double Tiob { get { return getVarD("Tiob"); } }
        /// <summary>
        /// Compared with Tiob in recalc to set CasoC_T1.
        /// </summary>
        [SdMAttribute(uSdM.gradoc, uSdM.gradoc),
        System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter)),
        System.ComponentModel.DisplayName("Temp. di rugiada (Tg)"), System.ComponentModel.Description("Temperatura di rugiada"),
        System.ComponentModel.Category(catVerifiche)]
        public double Tg { get { return getVarD("Tg"); } }

        // V.1 Caso A - Generatore a Potenza max e Tmax esterna
        [System.ComponentModel.DisplayName("Pz>=Pze"), System.ComponentModel.Description("Requisito pressioni: Pz>=Pze"),
        System.ComponentModel.Category(catCasoA)]
        public string CasoA_P1 { get { return getVarS("CasoA_P1"); } }

        // V.2 Caso C - Generatore a Potenza max e Tmin esterna
        [System.ComponentModel.DisplayName("Tiob>=Tg"), System.ComponentModel.Description("Requisito temperature: Tiob>=Tg"),
        System.ComponentModel.Category(catCasoC)]
        public string CasoC_T1 { get { return getVarS("CasoC_T1"); } }

        #endregion

        /// <summary>
        /// Property-grid converter. Reporting standard values as supported and exclusive makes the
        /// field a drop-down that accepts only listed entries.
        /// </summary>
        public class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// Picks the list by the property's name, so renaming Generatore, Combustibile,
            /// Funzionamento or Verifica detaches its list. Any other name gets null and no
            /// drop-down.
            /// </summary>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Generatore"))
                {
                    return new StandardValuesCollection(ImpiantoSmaltimentoFumi._ListofTipoGeneratore);
                }
                else if (context.PropertyDescriptor.Name.Equals("Combustibile"))
                {
                    return new StandardValuesCollection(ImpiantoSmaltimentoFumi._ListofTipoCombustibile);
                }
                else if (context.PropertyDescriptor.Name.Equals("Funzionamento"))
                {
                    return new StandardValuesCollection(ImpiantoSmaltimentoFumi._ListofTipoFunzionamento);
                }
                else if (context.PropertyDescriptor.Name.Equals("Verifica"))
                {
                    return new StandardValuesCollection(ImpiantoSmaltimentoFumi._ListofTipoVerificaUNI13384);
                }
                else
                    return null;
            }
        }

    }
}
