/*
 * Sets up and runs a limit-state check of a continuous ribbed floor slab with one to three spans
 * and optional end cantilevers. Inputs and results are kept as named variables through the base
 * class getVar/setVar store. Properties expose those variables to a property grid, grouped by the
 * category constants, and getHideProperties hides the fields of spans and cantilevers that the
 * current Campate and Sbalzi do not use. recalc builds a fresh SolaioLC, gives it materials and
 * load factors, calls setGeometria to add segments, supports and rebar, runs Verifica and writes
 * moments back into read-only result variables. init must run once the variables exist, because it
 * builds the rebar holders from the stored strings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;

namespace selbeZa
{
    /// <summary>
    /// Every public value wraps a named variable through a string key. Renaming a property
    /// therefore means renaming its key in the getter, the setter, getHideProperties and recalc
    /// together.
    /// </summary>
    public class csiCalcSolaioLT : csiCalcObject
    {
        #region strutture dati

        /// <summary>
        /// Top rebar holders for the four supports. setGeometria passes their _ferri strings to
        /// addFerriAppoggio, and each call to init replaces them with new objects.
        /// </summary>
        public csiFerriCA iAf_a1;
        public csiFerriCA iAf_a2;
        public csiFerriCA iAf_a3;
        public csiFerriCA iAf_a4;

        /// <summary>
        /// Bottom rebar holders for spans 1 to 3, passed by span index to addFerriCampata.
        /// </summary>
        public csiFerriCA iAf_c1;
        public csiFerriCA iAf_c2;
        public csiFerriCA iAf_c3;

        /// <summary>
        /// The letter prefixes make categories sorted by name appear in the order A, B, C, D1 to
        /// D5, E1 to E4. The strings are also the visible category headings.
        /// </summary>
        public const string catMateriali = "B) Materiali";
        public const string catGeometria = "C) Geometria";
        public const string catSbalzoSx   = "D1) Sbalzo a sinistra";
        public const string catCampata1 = "D2) Campata1";
        public const string catCampata2 = "D3) Campata2";
        public const string catCampata3 = "D4) Campata3";
        public const string catSbalzoDx  = "D5) Sbalzo a destra";
        public const string catAppoggio1 = "E1) Appoggio1";
        public const string catAppoggio2 = "E2) Appoggio2";
        public const string catAppoggio3 = "E3) Appoggio3";
        public const string catAppoggio4 = "E4) Appoggio4";
        /// <summary>
        /// Analysis model that each recalc creates anew once it is past its input checks.
        /// setGeometria works on this instance, so it needs recalc to have set it first.
        /// </summary>
        public SolaioLC solaio;
        #endregion

        #region init
        /// <summary>
        /// necessario per poter creare oggetti dinamici al volo.
        /// </summary>
        /// <param name="component"></param>
        public csiCalcSolaioLT(csiComponent component) : base(component, 0) { }

        /// <summary>
        /// crea oggetto valido per caricamenti e modifiche associato all'array varStruct.
        /// </summary>
        /// <param name="component">componente contenitore</param>
        /// <param name="index">indice in this.baseStruct dagli array di struct</param>
        public csiCalcSolaioLT(csiComponent component, int index) : base(component, index)
        {
            // Unlike the single-argument constructor, which binds index 0 and skips init, this one
            // builds the rebar holders and the default factors right away.
            init();
        }

        /// <summary>
        /// crea oggetto valido per caricamenti e modifiche associato all'array varStruct.
        /// </summary>
        /// <param name="component">componente contenitore</param>
        /// <param name="index">indice in this.baseStruct dagli array di struct</param>
        /// <param name="bInit">se true esegue init()</param>
        public csiCalcSolaioLT(csiComponent component, int index, bool bInit) : base(component, index)
        {
            // Passing false leaves init to the caller. init must still run before the Af_* getters
            // or setGeometria are used, because they read the rebar fields it creates.
            if (bInit) init();
        }

        /// <summary>
        /// Rebuilds the state derived from stored variables. The indexed constructors call it, and
        /// each call replaces the rebar holder objects.
        /// </summary>
        public override void init()
        {
            base.init();

            // Runs after base.init so that getVarS returns the stored rebar strings. Each
            // csiFerriCA keeps the name of the variable it belongs to.
            iAf_c1 = new csiFerriCA(this, "Af_c1", getVarS("Af_c1"),true);
            iAf_a1 = new csiFerriCA(this, "Af_a1", getVarS("Af_a1"), true);
            iAf_a2 = new csiFerriCA(this, "Af_a2", getVarS("Af_a2"), true);
            iAf_c2 = new csiFerriCA(this, "Af_c2", getVarS("Af_c2"), true);
            iAf_c3 = new csiFerriCA(this, "Af_c3", getVarS("Af_c3"), true);
            iAf_a3 = new csiFerriCA(this, "Af_a3", getVarS("Af_a3"), true);
            iAf_a4 = new csiFerriCA(this, "Af_a4", getVarS("Af_a4"), true);

            // A zero factor counts as unset and is replaced, so a value that was loaded or entered
            // keeps precedence. For example, a stored gammaCls of 1.4 stays 1.4, while 0 becomes
            // 1.5.
            if (gammaCls == 0) setVar("gammaCls",1.5);
            if (gammaAcciaio == 0) setVar("gammaAcciaio", 1.15);
            if (alfaCls == 0) setVar("alfaCls", 0.85);
        }

        /// <summary>
        /// Defaults for a new object. The concrete and steel names must match entries that
        /// component.getTipo finds in the Calcestruzzi and Acciai.ca categories, or recalc stops
        /// with a message.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();

            setVar("Calcestruzzo", "C20_25");
            setVar("Acciaio", "B450A");

            // Section sizes in centimetres, per the cm unit attributes: 20 total depth, 4 slab, 12
            // rib width and 50 rib spacing.
            setVar("H", 20);
            setVar("Hs", 4);
            setVar("Lt", 12);
            setVar("It", 50);
            
            // Load multipliers that recalc copies into the combination table. copriferro and the
            // span lengths get no default here, and a zero Luce1 makes recalc return false.
            setVar("cPP", 1.3);
            setVar("cG", 1.5);
            setVar("cQ", 1.5);
        }

        public override string objectName() { return ("CalcSolaioLT"); }

        #endregion

        #region Properties
        /// <summary>
        /// Choices offered by objStringConverter. Other code compares these strings literally, and
        /// setGeometria also parses Campate with Convert.ToInt16 to count supports.
        /// </summary>
        private static string[] _ListofNumCampate = { "1", "2", "3" };

        /// <summary>
        /// Lista delle tipologie di sbalzo.
        /// </summary>
        private static string[] _ListofTipoSbalzi = { "Nessuno", "Sinistra", "Destra","Entrambi" };


        /// <summary>
        /// The value decides which properties getHideProperties hides, which template suffix
        /// getDataEditTemplate adds and how many spans reach the model. The first list entry is
        /// passed to getCheckString as the fallback.
        /// </summary>
        [DisplayName("Numero di campate")]
        [Description("Numero di campate"), Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true)]
        public string Campate { get { return getCheckString("Campate", _ListofNumCampate[0]); } set { setVar("Campate", value); } }

        [DisplayName("Sbalzi")]
        [Description("Numero di sbalzi"), Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true)]
        public string Sbalzi
        {
            get
            {
                // Only the literal values Nessuno, Sinistra and Destra hide cantilever fields, and
                // Entrambi hides none. The analysis itself follows LuceSx and LuceDx, not this
                // choice.
                return getCheckString("Sbalzi", _ListofTipoSbalzi[0]);
            }
            set { setVar("Sbalzi", value); }
        }

        #region MATERIALI
        [Description("Calcestruzzo"), Category(catMateriali)]
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        public string Calcestruzzo { get { return (getVarS("Calcestruzzo")); } set { setVar("Calcestruzzo", value); } }

        [Description("Acciaio"), Category(catMateriali)]
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        public string Acciaio { get { return (getVarS("Acciaio")); } set { setVar("Acciaio", value); } }

        /// <summary>
        /// recalc reads gammaCls, gammaAcciaio and alfaCls into solaio.FRcSLU_c, FRcSLU_f and
        /// alfaCls. init restores 1.5, 1.15 and 0.85 when they are zero.
        /// </summary>
        [DisplayName("Fattore di resistenza cls"), Description("Fattore di resistenza per il cls"), Category(catMateriali)]
        public double gammaCls { get { return (getVarD("gammaCls")); } set { this.setVar("gammaCls", value); } }

        [DisplayName("Fattore di resistenza acciaio"), Description("Fattore di resistenza per l'acciaio"), Category(catMateriali)]
        public double gammaAcciaio { get { return (getVarD("gammaAcciaio")); } set { this.setVar("gammaAcciaio", value); } }

        [DisplayName("Coefficiente riduttivo"), Description("Coefficiente riduttivo per le resistenze di lunga durata del cls"), Category(catMateriali)]
        public double alfaCls { get { return (getVarD("alfaCls")); } set { this.setVar("alfaCls", value); } }

        /// <summary>
        /// recalc writes cPP, cG and cQ into row 3 of Solaio._cmb, at columns 1, 3 and 5, before
        /// the analysis runs.
        /// </summary>
        [DisplayName("Coeff.per i carichi permanenti"), Description("Coeff.per i carichi permanenti strutturali"), Category(catMateriali)]
        public double cPP { get { return (getVarD("cPP")); } set { this.setVar("cPP", value); } }

        [DisplayName("Coeff.per i carichi permanenti"), Description("Coeff.per i carichi permanenti non strutturali"), Category(catMateriali)]
        public double cG { get { return (getVarD("cG")); } set { this.setVar("cG", value); } }

        [DisplayName("Coeff.per i carichi accidentali"), Description("Coeff.per i sovraccarichi accidentali"), Category(catMateriali)]
        public double cQ { get { return (getVarD("cQ")); } set { this.setVar("cQ", value); } }

        #endregion

        #region geometria
        /// <summary>
        /// H and Hs must both be nonzero, or recalc returns false without building anything.
        /// </summary>
        [DisplayName("Altezza totale"), Description("Altezza totale del solaio"), Category(catGeometria)]
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        public double H { get { return getVarD("H"); } set { setVar("H", value); } }

        [DisplayName("Altezza soletta"), Description("Altezza soletta"), Category(catGeometria)]
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        public double Hs { get { return getVarD("Hs"); } set { setVar("Hs", value); } }

        /// <summary>
        /// Rib spacing in cm. Besides going to every segment, it divides every limit moment as
        /// It/100 in recalc, so a zero here makes those stored Mu values infinite or NaN.
        /// </summary>
        [DisplayName("Interasse travetto"), Description("Interasse travetto"), Category(catGeometria)]
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        public double It { get { return getVarD("It"); } set { setVar("It", value); } }

        [DisplayName("Larghezza travetto"), Description("Larghezza travetto"), Category(catGeometria)]
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        public double Lt { get { return getVarD("Lt"); } set { setVar("Lt", value); } }

        /// <summary>
        /// One cover value is used as bottom cover, top cover and the interf setting of the model.
        /// </summary>
        [Description("Copriferro"), Category(catGeometria)]
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        public double copriferro { get { return getVarD("copriferro"); } set { setVar("copriferro", value); } }
        #endregion

        #region Sbalzo Sx
        /// <summary>
        /// A length above zero adds the left cantilever as the first segment and sets
        /// solaio.bSbalzoSx. The value is in metres and is multiplied by 100 for the model's cm
        /// input.
        /// </summary>
        [DisplayName("Luce"), Description("Luce (0 per disattivare)"), Category(catSbalzoSx)]
        [SdMAttribute(uSdM.m, uSdM.inch)]
        public double LuceSx { get { return (getVarD("LuceSx")); } set { setVar("LuceSx", value); } }

        [DisplayName("Peso proprio"), Description("Peso proprio e carico permanente strutturale"), Category(catSbalzoSx)]
        [SdMAttribute(uSdM.kN_mq, uSdM.kN_mq)]
        public double PPSx { get { return (getVarD("PPSx")); } set { setVar("PPSx", value); } }

        [DisplayName("Carico permanente"), Description("Carico permanente non strutturale"), Category(catSbalzoSx)]
        [SdMAttribute(uSdM.kN_mq, uSdM.kN_mq)]
        public double G_Sx { get { return (getVarD("G_Sx")); } set { setVar("G_Sx", value); } }

        [DisplayName("Sovraccarico accidentale"), Description("Sovraccarico accidentale"), Category(catSbalzoSx)]
        [SdMAttribute(uSdM.kN_mq, uSdM.kN_mq)]
        public double Q_Sx { get { return (getVarD("Q_Sx")); } set { setVar("Q_Sx", value); } }
        #endregion

        #region campata1
        /// <summary>
        /// recalc does nothing while this is zero. A 4 m span becomes a 400 cm segment whose bottom
        /// rebar runs from 10 to 390 cm.
        /// </summary>
        [DisplayName("Luce"), Description("Luce (0 per disattivare)"), Category(catCampata1)]
        [SdMAttribute(uSdM.m, uSdM.inch)]
        public double Luce1 { get { return (getVarD("Luce1")); } set { setVar("Luce1", value); } }

        [DisplayName("Peso proprio"), Description("Peso proprio e carico permanente strutturale"), Category(catCampata1)]
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        public double PP1 { get { return (getVarD("PP1")); } set { setVar("PP1", value); } }

        [DisplayName("Carico permanente"), Description("Carico permanente non strutturale"), Category(catCampata1)]
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        public double G_1 { get { return (getVarD("G_1")); } set { setVar("G_1", value); } }

        [DisplayName("Sovraccarico accidentale"), Description("Sovraccarico accidentale"), Category(catCampata1)]
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        public double Q_1 { get { return (getVarD("Q_1")); } set { setVar("Q_1", value); } }

        /// <summary>
        /// Result fields have no setter, and only recalc stores them through setVarD. When recalc
        /// stops early, or a span is no longer analysed, the last stored value stays.
        /// </summary>
        [DisplayName("Momento massimo"), Description("Momento massimo"), Category(catCampata1)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        public double Mmax_c1 { get { return (getVarD("Mmax_c1")); } }

        /// <summary>
        /// Limit moment from getVerificaSLU at mid-span, divided by It/100 and rounded to two
        /// decimals. This turns the per-rib value into a per-metre one: with It = 50, a rib limit
        /// of 12 kNm is stored as 24.
        /// </summary>
        [DisplayName("Momento ultimo"), Description("Momento ultimo"), Category(catCampata1)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        public double Mu_c1 { get { return (getVarD("Mu_c1")); } }

        /// <summary>
        /// Bottom rebar for span 1. setGeometria sends its _ferri text, in the 1f12+1f16 form, to
        /// the model and shows a message naming it if addFerriCampata returns false.
        /// </summary>
        [DisplayName("Area di ferro"), Description("Area di ferro inferiore nel formato:\r\n1f12 o 1f12+1f16"), Category(catCampata1)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [SdMAttribute(uSdM.cmq, uSdM.cmq)]
        public csiFerriCA Af_c1
        {
            get
            {
                if (!this.iAf_c1._ferri.Equals(""))
                    return (this.iAf_c1);

                if (getVarS("Af_c1").Equals("0"))
                {

                }
                return (this.iAf_c1);
            }

            set
            {
            }
        }
        #endregion


        #region Sbalzo Dx
        /// <summary>
        /// LuceDx above zero adds the right cantilever as the last segment, after the chosen spans,
        /// and sets solaio.bSbalzoDx.
        /// </summary>
        [DisplayName("Luce"), Description("Luce (0 per disattivare)"), Category(catSbalzoDx)]
        [SdMAttribute(uSdM.m, uSdM.inch)]
        public double LuceDx { get { return (getVarD("LuceDx")); } set { setVar("LuceDx", value); } }

        [DisplayName("Peso proprio"), Description("Peso proprio e carico permanente strutturale"), Category(catSbalzoDx)]
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        public double PPDx { get { return (getVarD("PPDx")); } set { setVar("PPDx", value); } }

        [DisplayName("Carico permanente"), Description("Carico permanente non strutturale"), Category(catSbalzoDx)]
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        public double G_Dx { get { return (getVarD("G_Dx")); } set { setVar("G_Dx", value); } }

        [DisplayName("Sovraccarico accidentale"), Description("Sovraccarico accidentale"), Category(catSbalzoDx)]
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        public double Q_Dx { get { return (getVarD("Q_Dx")); } set { setVar("Q_Dx", value); } }

        #endregion

        #region Appoggio1

        /// <summary>
        /// Results for the first support come from span 1 at x = 0: the extreme top moment from
        /// getMaxInvSupM and the SLU limit there.
        /// </summary>
        [DisplayName("Momento minimo"), Description("Momento minimo"), Category(catAppoggio1)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        public double Mmin_a1 { get { return (getVarD("Mmin_a1")); } }

        [DisplayName("Momento ultimo"), Description("Momento ultimo"), Category(catAppoggio1)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        public double Mu_a1 { get { return (getVarD("Mu_a1")); } }

        /// <summary>
        /// setGeometria sends this to the model only when LuceSx is above zero, as support index 1
        /// with offsets 0 and 10.
        /// </summary>
        [DisplayName("Area di ferro"), Description("Area di ferro superiore nel formato:\r\n1f12 o 1f12+1f16"), Category(catAppoggio1)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [SdMAttribute(uSdM.cmq, uSdM.cmq)]
        public csiFerriCA Af_a1
        {
            get
            {
                if (!this.iAf_a1._ferri.Equals(""))
                    return (this.iAf_a1);

                if (getVarS("Af_a1").Equals("0"))
                {

                }
                return (this.iAf_a1);
            }

            set
            {
            }
        }
        #endregion


        #region Appoggio2

        /// <summary>
        /// Filled from span 1 at x = L, with L holding Luce1 at that point in recalc.
        /// </summary>
        [DisplayName("Momento minimo"), Description("Momento minimo"), Category(catAppoggio2)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        public double Mmin_a2 { get { return (getVarD("Mmin_a2")); } }

        [DisplayName("Momento ultimo"), Description("Momento ultimo"), Category(catAppoggio2)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        public double Mu_a2 { get { return (getVarD("Mu_a2")); } }

        /// <summary>
        /// setGeometria sends this to the model only when LuceDx is above zero, as support index 2
        /// with offsets -10 and 10.
        /// </summary>
        [DisplayName("Area di ferro"), Description("Area di ferro superiore nel formato:\r\n1f12 o 1f12+1f16"), Category(catAppoggio2)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [SdMAttribute(uSdM.cmq, uSdM.cmq)]
        public csiFerriCA Af_a2
        {
            get
            {
                if (!this.iAf_a2._ferri.Equals(""))
                    return (this.iAf_a2);

                if (getVarS("Af_a2").Equals("0"))
                {

                }
                return (this.iAf_a2);
            }

            set
            {
            }
        }
        #endregion

        #region campata2
        /// <summary>
        /// Read only when Campate is 2 or 3. recalc reads the value through getVarD("Luce2") rather
        /// than through this property.
        /// </summary>
        [DisplayName("Luce"), Description("Luce (0 per disattivare)"), Category(catCampata2)]
        [SdMAttribute(uSdM.m, uSdM.inch)]
        public double Luce2 { get { return (getVarD("Luce2")); } set { setVar("Luce2", value); } }

        [DisplayName("Peso proprio"), Description("Peso proprio e carico permanente strutturale"), Category(catCampata2)]
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        public double PP2 { get { return (getVarD("PP2")); } set { setVar("PP2", value); } }

        [DisplayName("Carico permanente"), Description("Carico permanente non strutturale"), Category(catCampata2)]
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        public double G_2 { get { return (getVarD("G_2")); } set { setVar("G_2", value); } }

        [DisplayName("Sovraccarico accidentale"), Description("Sovraccarico accidentale"), Category(catCampata2)]
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        public double Q_2 { get { return (getVarD("Q_2")); } set { setVar("Q_2", value); } }

        [DisplayName("Momento massimo"), Description("Momento massimo"), Category(catCampata2)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        public double Mmax_c2 { get { return (getVarD("Mmax_c2")); } }

        [DisplayName("Momento ultimo"), Description("Momento ultimo"), Category(catCampata2)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        public double Mu_c2 { get { return (getVarD("Mu_c2")); } }

        [DisplayName("Area di ferro"), Description("Area di ferro inferiore nel formato:\r\n1f12 o 1f12+1f16"), Category(catCampata2)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [SdMAttribute(uSdM.cmq, uSdM.cmq)]
        public csiFerriCA Af_c2
        {
            get
            {
                if (!this.iAf_c2._ferri.Equals(""))
                    return (this.iAf_c2);

                if (getVarS("Af_c2").Equals("0"))
                {

                }
                return (this.iAf_c2);
            }

            set
            {
            }
        }

        #endregion

        #region Appoggio3

        /// <summary>
        /// Computed from span 2 at x = Luce2, and only when there are two or three spans.
        /// </summary>
        [DisplayName("Momento minimo"), Description("Momento minimo"), Category(catAppoggio3)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        public double Mmin_a3 { get { return (getVarD("Mmin_a3")); } }

        [DisplayName("Momento ultimo"), Description("Momento ultimo"), Category(catAppoggio3)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        public double Mu_a3 { get { return (getVarD("Mu_a3")); } }

        /// <summary>
        /// setGeometria uses this when there are two or three spans, as support index 3 with
        /// offsets -10 and 10.
        /// </summary>
        [DisplayName("Area di ferro"), Description("Area di ferro superiore nel formato:\r\n1f12 o 1f12+1f16"), Category(catAppoggio3)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [SdMAttribute(uSdM.cmq, uSdM.cmq)]
        public csiFerriCA Af_a3
        {
            get
            {
                if (!this.iAf_a3._ferri.Equals(""))
                    return (this.iAf_a3);

                if (getVarS("Af_a3").Equals("0"))
                {

                }
                return (this.iAf_a3);
            }

            set
            {
            }
        }
        #endregion

        #region campata3
        /// <summary>
        /// Used only when Campate is 3, both for the third segment and for the span 3 and support 4
        /// results.
        /// </summary>
        [DisplayName("Luce"), Description("Luce (0 per disattivare)"), Category(catCampata3)]
        [SdMAttribute(uSdM.m, uSdM.inch)]
        public double Luce3 { get { return (getVarD("Luce3")); } set { setVar("Luce3", value); } }

        [DisplayName("Peso proprio"), Description("Peso proprio e carico permanente strutturale"), Category(catCampata3)]
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        public double PP3 { get { return (getVarD("PP3")); } set { setVar("PP3", value); } }

        [DisplayName("Carico permanente"), Description("Carico permanente non strutturale"), Category(catCampata3)]
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        public double G_3 { get { return (getVarD("G_3")); } set { setVar("G_3", value); } }

        [DisplayName("Sovraccarico accidentale"), Description("Sovraccarico accidentale"), Category(catCampata3)]
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        public double Q_3 { get { return (getVarD("Q_3")); } set { setVar("Q_3", value); } }

        [DisplayName("Momento massimo"), Description("Momento massimo"), Category(catCampata3)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        public double Mmax_c3 { get { return (getVarD("Mmax_c3")); } }

        [DisplayName("Momento ultimo"), Description("Momento ultimo"), Category(catCampata3)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        public double Mu_c3 { get { return (getVarD("Mu_c3")); } }

        [DisplayName("Area di ferro"), Description("Area di ferro inferiore nel formato:\r\n1f12 o 1f12+1f16"), Category(catCampata3)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [SdMAttribute(uSdM.cmq, uSdM.cmq)]
        public csiFerriCA Af_c3
        {
            get
            {
                if (!this.iAf_c3._ferri.Equals(""))
                    return (this.iAf_c3);

                if (getVarS("Af_c3").Equals("0"))
                {

                }
                return (this.iAf_c3);
            }

            set
            {
            }
        }

        #endregion

        #region Appoggio4
        [DisplayName("Momento minimo"), Description("Momento minimo"), Category(catAppoggio4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        public double Mmin_a4
        {
            get
            {
                double d = 0.0;
                if (!object.Equals(solaio, null))
                {
                    d = 0.0;
                }
                return (setVarD("Mmin_a4", d));
            }
        }

        [DisplayName("Momento ultimo"), Description("Momento ultimo"), Category(catAppoggio4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        public double Mu_a4
        {
            get
            {
                double d = 0.0;
                if (!object.Equals(solaio, null))
                {
                    d = 0.0;
                }
                return (setVarD("Mu_a4", d));
            }
        }

        /// <summary>
        /// Used only with three spans, as support index 4 with offsets -10 and 0.
        /// </summary>
        [DisplayName("Area di ferro"), Description("Area di ferro superiore nel formato:\r\n1f12 o 1f12+1f16"), Category(catAppoggio4)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [SdMAttribute(uSdM.cmq, uSdM.cmq)]
        public csiFerriCA Af_a4
        {
            get
            {
                if (!this.iAf_a4._ferri.Equals(""))
                    return (this.iAf_a4);

                if (getVarS("Af_a4").Equals("0"))
                {

                }
                return (this.iAf_a4);
            }

            set
            {
            }
        }

        #endregion

        #region get
        /// <summary>
        /// Supplies the dropdown lists for Campate and Sbalzi, choosing the list by the property
        /// name in the grid context. It reads the outer class's private static arrays, which a
        /// nested class may access.
        /// </summary>
        private class objStringConverter : StringConverter
            {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            /// <summary>
            /// Exclusive standard values limit the grid to the listed strings, so no other text can
            /// be typed in.
            /// </summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return (true);
            }

            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Campate"))
                    return new StandardValuesCollection(csiCalcSolaioLT._ListofNumCampate);
                if (context.PropertyDescriptor.Name.Equals("Sbalzi"))
                    return new StandardValuesCollection(csiCalcSolaioLT._ListofTipoSbalzi);
                // Any other property that uses this converter gets no list.
                return null;
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// Fixed type number that identifies this kind of object.
        /// </summary>
        public override int csiType()
        {
            return (3272);
        }

        public override int getIcon(int mode)
        {
            return (188);
        }

        /// <summary>
        /// Handles the lookup button of the two material fields. It opens a list of csiTipo entries
        /// filtered by category and returns the chosen Nome, or an empty string when nothing is
        /// picked. Any other variable gets its current value back unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Calcestruzzo"))
            {
                // The category in the filter matches the one recalc later passes to
                // component.getTipo, so a picked name can be resolved there.
                csiTipo tipo = (csiTipo)(csiActionCommand.SelectByListEditor(component.cmpTipiBase, this, "Seleziona", 262, "Categoria='Calcestruzzi'", true));
                if (!object.Equals(tipo, null))
                    return (tipo.Nome);
                else
                    return ("");
            }

            if (varname.Equals("Acciaio"))
            {
                csiTipo tipo = (csiTipo)(csiActionCommand.SelectByListEditor(component.cmpTipiBase, this, "Seleziona", 262, "Categoria='Acciai.ca'", true));
                if (!object.Equals(tipo, null))
                    return (tipo.Nome);
                else
                    return ("");
            }

            return value;
        }

        /// <summary>
        /// Builds the names of the properties to hide, first by span count and then by cantilever
        /// choice. With Campate 3 and Sbalzi Entrambi the list is empty.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> lp = new List<string>();
            // One span hides the fields of spans 2 and 3 and of supports 3 and 4. Two spans hide
            // only span 3 and support 4.
            if (this.Campate.Equals("1"))
            {
                lp.AddRange(new string[]{ "Luce2","PP2","G_2","Q_2","Mmax_c2","Mu_c2","Af_c2", // campata2
                                            "Mmin_a3","Mu_a3","Af_c3", // appoggio 3
                                            "Luce3","PP3","G_3","Q_3","Mmax_c3","Mu_c3","Af_c3", // campata3
                                            "Mmin_a4","Mu_a4","Af_c4" , // appoggio 4
                                            "Af_a3","Af_a4" //appoggio 3 e 4
                });
            }
            else if (this.Campate.Equals("2"))
            {
                lp.AddRange(new string[] { 
                                            "Luce3","PP3","G_3","Q_3","Mmax_c3","Mu_c3","Af_c3", // campata3
                                            "Mmin_a4","Mu_a4","Af_c4", // appoggio 4
                                            "Af_a4" //appoggio 4
                });
            }

            // Cantilever fields are hidden per side. The results and rebar of supports 1 and 2
            // stay visible in every case.
            if (this.Sbalzi.Equals("Nessuno"))
            {
                lp.AddRange(new string[]{
                                            "LuceSx","PPSx","G_Sx","Q_Sx", // sbalzo a sinistra
                                            "LuceDx","PPDx","G_Dx","Q_Dx"  // sbalzo a destra
                });
            }
            else if (this.Sbalzi.Equals("Sinistra"))
            {
                lp.AddRange(new string[]{
                                            "LuceDx","PPDx","G_Dx","Q_Dx"  // sbalzo a destra
                });
            }
            else if (this.Sbalzi.Equals("Destra"))
            {
                lp.AddRange(new string[]{
                                            "LuceSx","PPSx","G_Sx","Q_Sx" // sbalzo a sinistra
                                            
                });
            }

            return (lp.ToArray());
        }
            
        /// <summary>
        /// Picks an edit template per span count. A non-empty base name gets the suffix _1, _2 or
        /// _3 through ExtPath.AppendTo, and an empty one is returned as it is.
        /// </summary>
        public override string getDataEditTemplate(int mode)
        {
            string template = this.component.getDataEditTemplateFilename(this, mode);
            if (!template.Equals(""))
                template = ExtPath.AppendTo(template, "_" + this.Campate);
            return (template);
        }

        /// <summary>
        /// Fills solaio with segments, supports and rebar, so recalc must create solaio first. All
        /// segments go in before the supports and support rebar: the left cantilever first, then
        /// the spans in order, then the right cantilever.
        /// </summary>
        public virtual void setGeometria()
        {
            // Ns and Armatura stay zero, so every segment gets zero for these two arguments. Rebar
            // reaches the model only through the addFerri calls.
            int Ns = 0;
            double Armatura = 0.0;
            // Lengths are converted from metres to the model's cm input. H, Hs, Lt and It are
            // passed unchanged because their unit attributes are already cm.
            if (LuceSx > 0)
            {
                solaio.addLuce("", 100 * LuceSx, PPSx, G_Sx, Q_Sx, Ns, 0, 0, Armatura, H, Hs, Lt, It);
            }

            // campata1
            solaio.addLuce("", 100 * Luce1, PP1, G_1, Q_1, Ns, 0, 0, Armatura, H, Hs, Lt, It);
            // Bottom bars start 10 cm in from each end of the span. A false return is reported
            // with the bar text but does not stop the build.
            if (!solaio.addFerriCampata("", 1, iAf_c1._ferri, 10, 100 * Luce1 - 10))
                csiActionCommand.ShowMessage(this.component, this, "ferri non corretti: " + Af_c1);

            // Spans 2 and 3 are added only for the chosen count, so with three spans the model
            // receives span 1, span 2 and span 3 between the cantilevers.
            if (!Campate.Equals("1"))
            {
                solaio.addLuce("", 100 * Luce2, PP2, G_2, Q_2, Ns, 0, 0, Armatura, H, Hs, Lt, It);
                // campata2
                if (!solaio.addFerriCampata("", 2, iAf_c2._ferri, 10, 100 * Luce2 - 10))
                    csiActionCommand.ShowMessage(this.component, this, "ferri non corretti: " + Af_c2);
            }

            if (Campate.Equals("3"))
            {
                solaio.addLuce("", 100 * Luce3, PP3, G_3, Q_3, Ns, 0, 0, Armatura, H, Hs, Lt, It);
                // campata3
                if (!solaio.addFerriCampata("", 3, iAf_c3._ferri, 10, 100 * Luce3 - 10))
                    csiActionCommand.ShowMessage(this.component, this, "ferri non corretti: " + Af_c3);
            }

            if (LuceDx > 0)
            {
                solaio.addLuce("", 100 * LuceDx, PPDx, G_Dx, Q_Dx, Ns, 0, 0, Armatura, H, Hs, Lt, It);
            }

            // One support per span end, not counting cantilever tips, each 30 wide. Campate 1
            // gives 2 supports and Campate 3 gives 4.
            for(int ii = 1;ii <= (System.Convert.ToInt16(Campate) + 1);ii ++)
                solaio.addAppoggio("", 30);

            // Support bars follow the checks below: support 1 with a left cantilever, support 2
            // with a right cantilever, support 3 with two or more spans and support 4 with three.
            if (LuceSx > 0)
            {
                if (!solaio.addFerriAppoggio("", 1, iAf_a1._ferri, 0, 10))
                    csiActionCommand.ShowMessage(this.component, this, "ferri non corretti: " + Af_a1);
            }

            if (LuceDx > 0)
            {
                if (!solaio.addFerriAppoggio("", 2, iAf_a2._ferri, -10, 10))
                    csiActionCommand.ShowMessage(this.component, this, "ferri non corretti: " + Af_a2);
            }

            if (Campate.Equals("2") || Campate.Equals("3"))
            {
                if (!solaio.addFerriAppoggio("", 3, iAf_a3._ferri, -10, 10))
                    csiActionCommand.ShowMessage(this.component, this, "ferri non corretti: " + Af_a3);
            }

            if (Campate.Equals("3"))
            {
                if (!solaio.addFerriAppoggio("", 4, iAf_a4._ferri, -10, 0))
                    csiActionCommand.ShowMessage(this.component, this, "ferri non corretti: " + Af_a4);
            }
        }

        /// <summary>
        /// ricalcola le armature del solaio.
        /// </summary>
        public override bool recalc(string name)
        {
            // Names starting with @create return false without any analysis.
            if (name.StartsWith("@create")) return (false);

            // A zero depth, slab or first span also returns false before anything is built, so
            // earlier results stay in place.
            if (H == 0 || Hs == 0 || Luce1 == 0) return (false);
            // H e Hs non possono essere nulle

            solaio = new SolaioLC(component.bDebugMode);
            // Inputs are in cm, kN/m² and kN, and outputs in cm, cm², kN/m², kN and kNm. This is
            // why setGeometria scales lengths by 100 and results are read back in kNm.
            solaio.setInputSdM(uSdM.cm, uSdM.kN_mq, uSdM.kN);
            solaio.setOutputSdM(uSdM.cm, uSdM.cmq, uSdM.kN_mq, uSdM.kN, uSdM.kNm);
            solaio.Metodo = 1;

            // Material names are resolved in their categories. A missing one is reported and
            // recalc returns true without analysing, unlike the earlier false returns.
            csiTipo clsTipo = component.getTipo("Calcestruzzi", Calcestruzzo);
            if (object.Equals(clsTipo, null))
            {
                csiActionCommand.ShowMessage(component, this, "Tipo di calcestruzzo errato");
                return (true);
            }
            csiTipo acTipo = component.getTipo("Acciai.ca", Acciaio);
            if (object.Equals(acTipo, null))
            {
                csiActionCommand.ShowMessage(component, this, "Tipo di acciaio errato");
                return (true);
            }

            // The model's material data come from each csiTipo's parameters.
            solaio.Cls = clsTipo.getParameters();
            solaio.Acciaio = acTipo.getParameters();

            // The cantilever flags follow the lengths, not the Sbalzi choice.
            solaio.bSbalzoSx = LuceSx > 0;
            solaio.bSbalzoDx = LuceDx > 0;
            solaio.cinf = copriferro;
            solaio.csup = copriferro;
            solaio.interf = copriferro;

            // Geometry is built once the model has its materials, flags and covers, and before the
            // load factors and Verifica.
            setGeometria();

            // The load factors go into row 3 of the Solaio._cmb table, reached through the Solaio
            // name rather than the solaio instance.
            Solaio._cmb[3, 1] = cPP;
            Solaio._cmb[3, 3] = cG;
            Solaio._cmb[3, 5] = cQ;
            // la prima casualita' in _psi riguarda le combinazioni
            for (int jj = 1; jj <= 10; jj++)
            {
                // Every run sets column 0 of rows 0 to 9 of Solaio._psi to 1.
                Solaio._psi[jj - 1, 0] = 1;
            }

            // coefficienti secondari
            solaio.FRcSLU_c = gammaCls; // 1.5;
            solaio.FRcSLU_f = gammaAcciaio; // 1.15;
            solaio.alfaCls = alfaCls;// 0.85;
            solaio.bOpt_AfCompr = false;

            // If setGeometria left solaio.tratti empty, recalc stops here with false.
            if (solaio.tratti.Count == 0)
                return (false);

            // An exception from Verifica is shown as a message and not rethrown. The log is still
            // saved and the reads below still run on whatever state the model holds.
            try
            {
                solaio.Verifica();
            }
            catch (Exception ex)
            {
                csiActionCommand.ShowMessage(this.component, this, ex.Message);
            }
            // The log path joins the temp folder, the active file name and a fixed suffix.
            solaio.SaveLog(component.getTempPath() + component.getActiveFileName(2) + "-Solaio.log");

            verStructCA versA_c = null;

            // campata 1
            double L = Luce1;
            // Span 1 result: the maximum bottom moment found over span 1, and then the limit check
            // at mid-span, x = L/2.
            setVarD("Mmax_c1", solaio.getMaxInvInfM(1));
            versA_c = solaio.getVerificaSLU(1, L / 2);
            if (!object.Equals(versA_c, null))
            {
                setVarD("Mu_c1", Math.Round(versA_c.getMlim(uSdM.kNm) / (It / 100), 2));
            }

            // appoggio1
            setVarD("Mmin_a1", solaio.getMaxInvSupM(1, 0.0));
            // versA_c is reused for every section. When getVerificaSLU returns null, the earlier
            // Mu value for that section stays unchanged.
            versA_c = solaio.getVerificaSLU(1, 0.0);
            if (!object.Equals(versA_c, null))
            {
                setVarD("Mu_a1", Math.Round(versA_c.getMlim(uSdM.kNm) / (It / 100), 2));
            }

            // appoggio2
            setVarD("Mmin_a2", solaio.getMaxInvSupM(1, L));
            // Support 2 is checked at the far end of span 1, x = L, where L is still Luce1.
            versA_c = solaio.getVerificaSLU(1, L);
            if (!object.Equals(versA_c, null))
            {
                setVarD("Mu_a2", Math.Round(versA_c.getMlim(uSdM.kNm) / (It / 100), 2));
            }

            // Span 2 and support 3 results are computed only for two or three spans. With one
            // span, the values stored by earlier runs remain.
            if (Campate.Equals("2") || Campate.Equals("3"))
            {
                // campata 2
                L = getVarD("Luce2");
                // Same pattern as span 1, now with span index 2 and L set to Luce2.
                setVarD("Mmax_c2", solaio.getMaxInvInfM(2));
                versA_c = solaio.getVerificaSLU(2, L / 2);
                if (!object.Equals(versA_c, null))
                {
                    setVarD("Mu_c2", Math.Round(versA_c.getMlim(uSdM.kNm) / (It / 100), 2));
                }

                // appoggio3
                setVarD("Mmin_a3", solaio.getMaxInvSupM(2, getVarD("Luce2")));
                versA_c = solaio.getVerificaSLU(2, L);
                if (!object.Equals(versA_c, null))
                {
                    setVarD("Mu_a3", Math.Round(versA_c.getMlim(uSdM.kNm) / (It / 100), 2));
                }
            }

            // Span 3 and support 4 are read the same way, with span index 3 and L set to Luce3.
            if (Campate.Equals("3"))
            {
                // campata 3
                L = getVarD("Luce3");
                setVarD("Mmax_c3", solaio.getMaxInvInfM(3));
                versA_c = solaio.getVerificaSLU(3, L / 2);
                if (!object.Equals(versA_c, null))
                {
                    setVarD("Mu_c3", Math.Round(versA_c.getMlim(uSdM.kNm) / (It / 100), 2));
                }

                // appoggio4
                setVarD("Mmin_a4", solaio.getMaxInvSupM(3, getVarD("Luce3")));
                // Support 4 is checked at the end of span 3, x = Luce3.
                versA_c = solaio.getVerificaSLU(3, L);
                if (!object.Equals(versA_c, null))
                {
                    setVarD("Mu_a4", Math.Round(versA_c.getMlim(uSdM.kNm) / (It / 100), 2));
                }
            }

            // True is returned whenever the analysis path was reached, even when Verifica raised
            // an exception.
            return (true);
        }
    }
}
