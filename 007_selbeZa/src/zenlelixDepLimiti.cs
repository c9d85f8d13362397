/*
 * Keeps one set of design limits as named values, exposed as typed properties with Category,
 * DisplayName and Description attributes for property-grid display, together with lookup tables
 * that turn a process quantity into a coefficient. Each property reads and writes through
 * getVar/setVar calls, using a key equal to its own name. Construction with an index, or with
 * bInit true, runs init, which calls base.init and then checkLimits to fill zero or empty values
 * with built-in defaults. The table methods read no properties or fields and depend only on their
 * arguments, so they can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace selbeZa { 
    public class zenlelixDepLimiti : zenlelixObject {
        /// <summary>
        /// Calls no init, so checkLimits does not run and zero or empty values stay unfilled until
        /// init is called.
        /// </summary>
        public zenlelixDepLimiti(zenlelixComponent component) :base(component) {
        }
        /// <summary>
        /// Always runs init, so the defaults from checkLimits are in place once the constructor
        /// returns.
        /// </summary>
        public zenlelixDepLimiti(zenlelixComponent component, int index) : base(component, index) {
            init();
        }
        /// <summary>
        /// With bInit false no defaults are filled, and the caller must call init itself before
        /// relying on them.
        /// </summary>
        public zenlelixDepLimiti(zenlelixComponent component, int index, bool bInit) : base(component, index) {
            if (bInit) init();
        }
        public override void setDefault() {
            base.setDefault();
            // base.setDefault runs first and copyFrom runs after it, so the copy can overwrite
            // what the base set; checkLimits is not called here.
            copyFrom(component.getObject(zenlelixType()));
        }
        public override void init() {
            // checkLimits then sees the values base.init leaves and fills only those still zero or
            // empty.
            base.init();
            checkLimits();
        }
        public override string objectName() {
            return "DepLimiti";
        }
        /// <summary>
        /// This type code is what setDefault passes to component.getObject to find the object to
        /// copy from.
        /// </summary>
        public override int zenlelixType() {
            return (int)H2O.TipiComponenti.CARICHI_DEP_LIMITI;
        }
        /// <summary>
        /// The mode argument is ignored; the same icon code is returned in every mode.
        /// </summary>
        public override int getIcon(int mode) {
                return (int)H2O.TipiIcone.depLimiti;
        }
        public override bool isSingle() {
            return true;
        }
        public override string[] getHideProperties() {
            // Nothing is added to the base names, so this returns the same entries in a new array.
            List<string> p = new List<string>(base.getHideProperties());
            return p.ToArray();
        }
        public zenlelixImpiantoDepurazione getImpianto() {
             // The explicit cast throws InvalidCastException if the object found at index 1 is of
             // another class; a null result passes through as null.
             return (zenlelixImpiantoDepurazione) component.getObject((int)H2O.TipiComponenti.IMPIANTO_DEPURAZIONE, 1);
        }
        /// <summary>
        /// Replaces each listed value that is 0, or whose text is empty or "0", with a fixed
        /// default; any other value, even a negative one, is kept. Because zero is read as unset, a
        /// property cannot stay at 0 after init: Ce = 0 comes back as 2. Properties not listed
        /// here, such as ccSST, DissTdetmin, SollTsmin, perdite_circuito and DissPaSpec, get no
        /// default.
        /// </summary>
        public void checkLimits() {
            // The range texts use a bracketed "low;high" form; this class only stores the text and
            // does not parse it. A value like "0.0" is not equal to "0" and so is kept.
            if (rangeFcoIbc.Equals("") || rangeFcoIbc.Equals("0")) rangeFcoIbc = "[0.15;0.3]";
            if (rangeFcoImc.Equals("") || rangeFcoImc.Equals("0")) rangeFcoImc = "[0.3;0.5]";
            if (rangeFcoIac.Equals("") || rangeFcoIac.Equals("0")) rangeFcoIac = "[0.5;1.0]";
            if (rangeFcoIap.Equals("") || rangeFcoIap.Equals("0")) rangeFcoIap = "[0.01;0.14]";
            if (rangeFcvIbc.Equals("") || rangeFcvIbc.Equals("0")) rangeFcvIbc = "[0.75;1.5]";
            if (rangeFcvImc.Equals("") || rangeFcvImc.Equals("0")) rangeFcvImc = "[1.51;2.5]";
            if (rangeFcvIac.Equals("") || rangeFcvIac.Equals("0")) rangeFcvIac = "[2.5;5.0]";
            if (rangeFcvIap.Equals("") || rangeFcvIap.Equals("0")) rangeFcvIap = "[0.35;0.7]";
            if (rangeFcvsst.Equals("") || rangeFcvsst.Equals("0")) rangeFcvsst = "[0.8;1.5]";

            // Numeric checks compare with exact 0, so a tiny nonzero value such as 0.001 counts as
            // set and is kept.
            if (CsO2 == 0) CsO2 = 2.7;
            if (Ce == 0) Ce = 2;
            if (Pmins_turbina == 0) Pmins_turbina = 20;
            if (eta_turbina == 0) eta_turbina = 0.8;

            if (Te_ma == 0) Te_ma = 20;
            if (Psst_lim == 0) Psst_lim = 7.5;

            // Va_max1 and Va_max2, like Qmax_stramazzo1 and Qmax_stramazzo2, get the same default
            // but are separate keys, so each can be changed alone.
            if (Va_max1 == 0) Va_max1 = 2.0;
            if (Va_max2 == 0) Va_max2 = 2.0;
            if (Tdet_min == 0) Tdet_min = 2.5;
            if (Tdet_max == 0) Tdet_max = 12;
            if (Qmax_stramazzo1 == 0) Qmax_stramazzo1 = 200;
            if (Qmax_stramazzo2 == 0) Qmax_stramazzo2 = 200;
            if (vo_max == 0) vo_max = 5; //mm/s
            if (rangeCisIbc.Equals("") || rangeCisIbc.Equals("0")) rangeCisIbc = "[0.05;0.4]";
            if (rangeCisIac.Equals("") || rangeCisIac.Equals("0")) rangeCisIac = "[0.50;1.8]";
        }

        /// <summary>
        /// Picks a pair by the first upper bound that Fc does not exceed, bounds included. Fc =
        /// 0.25 fails 0.1, 0.15 and 0.2, stops at 0.3, and returns {1.1, 1.9}. Anything above 0.6
        /// gets {0.7, 1.6}, and zero or negative input gets the first pair. A new array is built on
        /// every call, so callers may change it.
        /// </summary>
        public double[] getFcFo(double Fc) {
            if (Fc <= 0.1) return new[] { 1.6, 2.4 };
            else if (Fc <= 0.15) return new[] { 1.4, 2.15 };
            else if (Fc <= 0.2) return new[] { 1.2, 2.15 };
            else if (Fc <= 0.3) return new[] { 1.1, 1.9 };
            else if (Fc <= 0.4) return new[] { 0.9, 1.8 };
            else if (Fc <= 0.5) return new[] { 0.8d, 1.7 };
            else if (Fc <= 0.6) return new[] { 0.8d, 1.65 };
            else return new[] { 0.7, 1.6 };
        }
        /// <summary>
        /// Bands are 5 °C wide, with the lower bound included: T = 20 returns 9.2 and T = 19.9
        /// returns 10.2. Below 5 gives 14.1 and 30 or more gives 7.6; a NaN fails every comparison
        /// and also ends at 7.6.
        /// </summary>
        public double getZenlelixStar(double T) {
            //T (°C)
            if (T < 5) return 14.1;
            else if (T >= 5 && T < 10) return 12.8;
            else if (T >= 10 && T < 15) return 11.3;
            else if (T >= 15 && T < 20) return 10.2;
            else if (T >= 20 && T < 25) return 9.2;
            else if (T >= 25 && T < 30) return 8.4;
            else return 7.6;
        }
        /// <summary>
        /// Steps every 0.5 m with the lower bound included, rising by 1.2 per step from 4 below 0.5
        /// m to 13.6 at 4 m or more. For h = 2.7 the 2.5 to 3 band returns 10.
        /// </summary>
        public double getAssorbimentoO2(double h) {
            //Kg O2 / (mc bacino x d)
            //h profondità bacino di aerazione in m

            if (h < 0.5) return 4;
            else if (h >= 0.5 && h < 1) return 5.2;
            else if (h >= 1 && h < 1.5) return 6.4;
            else if (h >= 1.5 && h < 2) return 7.6;
            else if (h >= 2 && h < 2.5) return 8.8;
            else if (h >= 2.5 && h < 3) return 10;
            else if (h >= 3 && h < 3.5) return 11.2;
            else if (h >= 3.5 && h < 4) return 12.4;
            else return 13.6;
        }
        /// <summary>
        /// Steps every 0.2 with the lower bound included, each step adding about 0.77 to the 8.62
        /// returned below 2. dp = 3.1 falls in the 3 to 3.2 band and returns 13.23. From 5.8 upward
        /// the result stays at 24, through both the last band and the final else.
        /// </summary>
        public double getReqEforCompression(double dp) {
            //dp in mca
            //Req/E in Kw/(mc x d)

            if (dp < 2) return 8.62;
            else if (dp >= 2 && dp < 2.2) return 9.38;
            else if (dp >= 2.2 && dp < 2.4) return 10.15;
            else if (dp >= 2.4 && dp < 2.6) return 10.92;
            else if (dp >= 2.6 && dp < 2.8) return 11.69;
            else if (dp >= 2.8 && dp < 3) return 12.46;
            else if (dp >= 3 && dp < 3.2) return 13.23;
            else if (dp >= 3.2 && dp < 3.4) return 14.00;
            else if (dp >= 3.4 && dp < 3.6) return 14.77;
            else if (dp >= 3.6 && dp < 3.8) return 15.54;
            else if (dp >= 3.8 && dp < 4) return 16.31;
            else if (dp >= 4 && dp < 4.2) return 17.08;
            else if (dp >= 4.2 && dp < 4.4) return 17.85;
            else if (dp >= 4.4 && dp < 4.6) return 18.62;
            else if (dp >= 4.6 && dp < 4.8) return 19.38;
            else if (dp >= 4.8 && dp < 5) return 20.15;
            else if (dp >= 5 && dp < 5.2) return 20.92;
            else if (dp >= 5.2 && dp < 5.4) return 21.69;
            else if (dp >= 5.4 && dp < 5.6) return 22.46;
            else if (dp >= 5.6 && dp < 5.8) return 23.23;
            else if (dp >= 5.8 && dp < 6) return 24;

            else return  24;
        }
        /// <summary>
        /// The Ce parameter hides the Ce property inside this method, so the stored value is used
        /// only if the caller passes it. The result is 1 / (alfa · B1 · 1.024^(T−20)), with B1
        /// taken from the temperature table. For alfa = 0.8, Ce = 2 and T = 20, B1 = 7.2 / 9.2 ≈
        /// 0.783 and the result is about 1.60.
        /// </summary>
        public double calcOC20Star(double alfa, double Ce, double T) {
            double oc20star = getZenlelixStar(T);
            // 9.2 is the value getZenlelixStar returns for 20-25 °C, so B1 is 1 when Ce is 0 and T
            // is in that band.
            double B1 = (oc20star - Ce) / 9.2;
            // An alfa of 0, or a Ce equal to the table value, makes the divisor 0; double division
            // then yields Infinity instead of throwing, and a Ce above the table value makes the
            // result negative.
            double B2 = 1 / (alfa * B1 * Math.Pow(1.024, T-20));
            return B2;
        }
        /// <summary>
        /// Returns a factor that falls from 0.95 to 0.75 as Fc grows, with lower bounds included.
        /// Fc = 0.5 lies in the 0.4 to 0.6 band and gives 0.86, and Fc of 0.9 or more gives 0.75.
        /// </summary>
        public double getEtaFanghiAttivi(double Fc) {
            if (Fc < 0.1) return 0.95;
            else if (Fc >= 0.1 && Fc < 0.2) return 0.92;
            else if (Fc >= 0.2 && Fc < 0.3) return 0.9;
            else if (Fc >= 0.3 && Fc < 0.4) return 0.89;
            else if (Fc >= 0.4 && Fc < 0.6) return 0.86;
            else if (Fc >= 0.6 && Fc < 0.7) return 0.82;
            else if (Fc >= 0.7 && Fc < 0.75) return 0.80;
            else if (Fc >= 0.75 && Fc < 0.8) return 0.79;
            else if (Fc >= 0.8 && Fc < 0.9) return 0.76;
            else return 0.75;
        }
        /// <summary>
        /// A Windows Forms PropertyGrid lists categories alphabetically, so the letter prefixes on
        /// these category names fix the order A to H. The F.1 and F.2 groups sort right after F.
        /// </summary>
        public const string catConcentrazioni = "A) Concentrazioni limite";
        /// <summary>
        /// The three int cc limits are read with getVarI and the three double ones with getVarD;
        /// checkLimits gives none of them a default.
        /// </summary>
        [DisplayName("Solidi sospesi totali"), Description("Solidi sospesi totali inferiori a [mg/l]")]
        [Category(catConcentrazioni)]
        public int ccSST {
            get { return getVarI("ccSST"); }
            set { setVar("ccSST", value); }
        }
        [DisplayName("BOD5"), Description("BOD5 inferiore a [mg/l]")]
        [Category(catConcentrazioni)]
        public int ccBOD5 {
            get { return getVarI("ccBOD5"); }
            set { setVar("ccBOD5", value); }
        }
        [DisplayName("COD"), Description("COD inferiore a [mg/l]")]
        [Category(catConcentrazioni)]
        public int ccCOD {
            get { return getVarI("ccCOD"); }
            set { setVar("ccCOD", value); }
        }
        [DisplayName("Azoto ammoniacale"), Description("Azoto ammoniacale inferiore a [mg/l]")]
        [Category(catConcentrazioni)]
        public double ccNa {
            get { return getVarD("ccNa"); }
            set { setVar("ccNa", value); }
        }
        [DisplayName("Fosforo"), Description("Fosforo inferiore a [mg/l]")]
        [Category(catConcentrazioni)]
        public double ccP {
            get { return getVarD("ccP"); }
            set { setVar("ccP", value); }
        }
        [DisplayName("Fosforo in lago"), Description("Fosforo immissione in lago inferiore a [mg/l]")]
        [Category(catConcentrazioni)]
        public double ccPl {
            get { return getVarD("ccPl"); }
            set { setVar("ccPl", value); }
        }


        public const string catDissabbiatore = "B) Dissabbiatore";
        /// <summary>
        /// Stored as an int, so fractional minutes cannot be kept; checkLimits sets no default for
        /// it.
        /// </summary>
        [DisplayName("Tempo minimo detenzione"), Description("Tempo minimo di detenzione in tempo di pioggia"), SdMAttribute(uSdM.min, uSdM.min)]
        [Category(catDissabbiatore)]
        public int DissTdetmin {
            get { return getVarI("DissTdetmin"); }
            set { setVar("DissTdetmin", value); }
        }
        /// <summary>
        /// Unlike the numeric limits, this value is held as free text through getVarS and has no
        /// default.
        /// </summary>
        [DisplayName("Potenza specifica insuflazione aria"), Description("Potenza specifica insuflazione aria W/mc")]
        [Category(catDissabbiatore)]
        public System.String DissPaSpec {
            get { return getVarS("DissPaSpec"); }
            set { setVar("DissPaSpec", value); }
        }


        public const string catSollevamento = "C) Stazione di sollevamento";

        /// <summary>
        /// Int-typed like DissTdetmin, and likewise left without a default by checkLimits.
        /// </summary>
        [DisplayName("Tempo minimo stazionamento"), Description("Tempo minimo di stazionamento in vasca"), SdMAttribute(uSdM.min, uSdM.min)]
        [Category(catSollevamento)]
        public int SollTsmin {
            get { return getVarI("SollTsmin"); }
            set { setVar("SollTsmin", value); }
        }

        public const string catSedimentatore1 = "D) Sedimentazione primaria";
        /// <summary>
        /// Defaults to 200 in checkLimits. It shares its display name with Qmax_stramazzo2, so only
        /// the category tells the two apart in a grid.
        /// </summary>
        [DisplayName("Qmax stramazzo"), Description("Portata massima allo stramazzo [mc/h x m]")]
        [Category(catSedimentatore1)]
        public double Qmax_stramazzo1 {
            get { return getVarD("Qmax_stramazzo1"); }
            set { setVar("Qmax_stramazzo1", value); }
        }
        /// <summary>
        /// Defaults to 5 in checkLimits, in the mm/s unit noted there.
        /// </summary>
        [DisplayName("Vo max"), Description("Massima velocità orizzontale del flusso in tempo pioggia [mm/s]")]
        [Category(catSedimentatore1)]
        public double vo_max {
            get { return getVarD("vo_max"); }
            set { setVar("vo_max", value); }
        }
        [DisplayName("Vel.ascenzionale max"), Description("Velocità ascenzionale massima sulla portata nera [m/h]")]
        [Category(catSedimentatore1)]
        public double Va_max1 {
            get { return getVarD("Va_max1"); }
            set { setVar("Va_max1", value); }
        }
        [DisplayName("Tempo di detenzione min"), Description("Tempo di detenzione minimo Qmedia [ore]")]
        [Category(catSedimentatore1)]
        public double Tdet_min {
            get { return getVarD("Tdet_min"); }
            set { setVar("Tdet_min", value); }
        }

        public const string catSedimentatore2 = "E) Sedimentazione secondaria";
        /// <summary>
        /// Defaults to 7.5 in checkLimits.
        /// </summary>
        [DisplayName("Max carico superficiale SST"), Description("Max carico superficiale di SST [Kg SST/mq x h]")]
        [Category(catSedimentatore2)]
        public double Psst_lim {
            get { return getVarD("Psst_lim"); }
            set { setVar("Psst_lim", value); }
        }
        [DisplayName("Vel.ascenzionale max"), Description("Velocità ascenzionale massima sulla portata nera [m/h]")]
        [Category(catSedimentatore2)]
        public double Va_max2 {
            get { return getVarD("Va_max2"); }
            set { setVar("Va_max2", value); }
        }
        [DisplayName("Tempo di detenzione max"), Description("Tempo di detenzione massimo Qnera [ore]")]
        [Category(catSedimentatore2)]
        public double Tdet_max {
            get { return getVarD("Tdet_max"); }
            set { setVar("Tdet_max", value); }
        }
        [DisplayName("Qmax stramazzo"), Description("Portata massima allo stramazzo [mc/h x m]")]
        [Category(catSedimentatore2)]
        public double Qmax_stramazzo2 {
            get { return getVarD("Qmax_stramazzo2"); }
            set { setVar("Qmax_stramazzo2", value); }
        }

        public const string catFanghiAttivi = "F) Fanghi attivi";
        public const string catFA_AerazioneSuperficiale = "F.1) Aerazione superficiale";
        public const string catFA_AriaInsufflata = "F.2) Aria insufflata";

        /// <summary>
        /// Each of the eight range properties in this group is plain text that checkLimits fills
        /// when it is empty or "0"; the getter and setter do not check the text.
        /// </summary>
        [DisplayName("FCO impianti basso carico"), Description("Fattore di carico organico per impianti a basso carico Kg BOD/d x Kg SS")]
        [Category(catFanghiAttivi)]
        public System.String rangeFcoIbc {
            get { return getVarS("rangeFcoIbc"); }
            set { setVar("rangeFcoIbc", value); }
        }
        [DisplayName("FCO impianti medio carico"), Description("Fattore di carico organico per impianti a medio carico Kg BOD/d x Kg SS")]
        [Category(catFanghiAttivi)]
        public System.String rangeFcoImc {
            get { return getVarS("rangeFcoImc"); }
            set { setVar("rangeFcoImc", value); }
        }
        [DisplayName("FCO impianti alto carico"), Description("Fattore di carico organico per impianti a alto carico Kg BOD/d x Kg SS")]
        [Category(catFanghiAttivi)]
        public System.String rangeFcoIac {
            get { return getVarS("rangeFcoIac"); }
            set { setVar("rangeFcoIac", value); }
        }
        [DisplayName("FCO impianti azione prolungata"), Description("Fattore di carico organico per impianti ad azione prolungata Kg BOD/d x Kg SS")]
        [Category(catFanghiAttivi)]
        public System.String rangeFcoIap {
            get { return getVarS("rangeFcoIap"); }
            set { setVar("rangeFcoIap", value); }
        }
        [DisplayName("FCV impianti basso carico"), Description("Fattore di carico volumetrico per impianti a basso carico Kg BOD/d x Kg SS")]
        [Category(catFanghiAttivi)]
        public System.String rangeFcvIbc {
            get { return getVarS("rangeFcvIbc"); }
            set { setVar("rangeFcvIbc", value); }
        }
        [DisplayName("FCV impianti medio carico"), Description("Fattore di carico volumetrico per impianti a medio carico Kg BOD/d x Kg SS")]
        [Category(catFanghiAttivi)]
        public System.String rangeFcvImc {
            get { return getVarS("rangeFcvImc"); }
            set { setVar("rangeFcvImc", value); }
        }
        [DisplayName("FCV impianti alto carico"), Description("Fattore di carico volumetrico per impianti a alto carico Kg BOD/d x Kg SS")]
        [Category(catFanghiAttivi)]
        public System.String rangeFcvIac {
            get { return getVarS("rangeFcvIac"); }
            set { setVar("rangeFcvIac", value); }
        }
        [DisplayName("FCV impianti azione prolungata"), Description("Fattore di carico volumetrico per impianti ad azione prolungata Kg BOD/d x Kg SS")]
        [Category(catFanghiAttivi)]
        public System.String rangeFcvIap {
            get { return getVarS("rangeFcvIap"); }
            set { setVar("rangeFcvIap", value); }
        }
        /// <summary>
        /// Defaults to 20 in checkLimits.
        /// </summary>
        [DisplayName("Te miscela areata"), Description("Temperatura di esercizio della miscela areata [°C]")]
        [Category(catFA_AerazioneSuperficiale)]
        public double Te_ma {
            get { return getVarD("Te_ma"); }
            set { setVar("Te_ma", value); }
        }
        /// <summary>
        /// Defaults to 2 in checkLimits, so an explicit 0 does not survive init.
        /// </summary>
        [DisplayName("Concentrazione O2 disciolto"), Description("Concentrazione di ossigeno disciolto nella miscela [mg/l]")]
        [Category(catFA_AerazioneSuperficiale)]
        public double Ce {
            get { return getVarD("Ce"); }
            set { setVar("Ce", value); }
        }
        [DisplayName("Capacità O2 turbine"), Description("Capacità di ossigenazione turbine [kgO2/kW]")]
        [Category(catFA_AerazioneSuperficiale)]
        public double CsO2 {
            get { return getVarD("CsO2"); }
            set { setVar("CsO2", value); }
        }

        [DisplayName("Potenza minima specifica"), Description("Potenza specifica minima turbine [W/mc]")]
        [Category(catFA_AerazioneSuperficiale)]
        public double Pmins_turbina {
            get { return getVarD("Pmins_turbina"); }
            set { setVar("Pmins_turbina", value); }
        }
        [DisplayName("Rendimento gruppo"), Description("Rendimento gruppo turbina")]
        [Category(catFA_AerazioneSuperficiale)]
        public double eta_turbina {
            get { return getVarD("eta_turbina"); }
            set { setVar("eta_turbina", value); }
        }

        /// <summary>
        /// Gets no default from checkLimits, so it keeps whatever value is stored.
        /// </summary>
        [DisplayName("Perdite circuito"), Description("Perdite nel circuito di compressione()")]
        [Category(catFA_AriaInsufflata)]
        public double perdite_circuito {
            get { return getVarD("perdite_circuito"); }
            set { setVar("perdite_circuito", value); }
        }


        public const string catDigestioneAnaerobica = "G) Digestione anaerobica";
        /// <summary>
        /// Public static and not const, so one value is shared by every instance, and a change to
        /// it lasts for the rest of the process.
        /// </summary>
        public static double TminDigestore = 10;
        /// <summary>
        /// Defaults to "[0.8;1.5]" in checkLimits, in the same text range form as the rangeFco
        /// values.
        /// </summary>
        [DisplayName("Fattore di carico volumetrico"), Description("Fattore di carico volumetrico SST Kg SST/mc x d")]
        [Category(catDigestioneAnaerobica)]
        public System.String rangeFcvsst {
            get { return getVarS("rangeFcvsst"); }
            set { setVar("rangeFcvsst", value); }
        }
        /// <summary>
        /// Static, unlike getEtaFanghiAttivi above, whose name differs from this one only by the
        /// accented letter. Bands are 0.01 wide, with the lower bound included. Values fall from
        /// 100 below 0.03 to 6 in the 0.21 to 0.22 band, and Fc of 0.22 or more gives 1. For
        /// example, Fc = 0.125 gives 13.
        /// </summary>
        public static double getEtàFanghiAttivi(double Fc) {
            if (Fc < 0.01) return 100;
            else if (Fc >= 0.01 && Fc < 0.02) return 100;
            else if (Fc >= 0.02 && Fc < 0.03) return 100;
            else if (Fc >= 0.03 && Fc < 0.04) return 60;
            else if (Fc >= 0.04 && Fc < 0.05) return 45;
            else if (Fc >= 0.05 && Fc < 0.06) return 35;
            else if (Fc >= 0.06 && Fc < 0.07) return 30;
            else if (Fc >= 0.07 && Fc < 0.08) return 25;
            else if (Fc >= 0.08 && Fc < 0.09) return 20;
            else if (Fc >= 0.08 && Fc < 0.09) return 18;
            else if (Fc >= 0.09 && Fc < 0.1) return 16;
            else if (Fc >= 0.1 && Fc < 0.11) return 15;
            else if (Fc >= 0.11 && Fc < 0.12) return 14;
            else if (Fc >= 0.12 && Fc < 0.13) return 13;
            else if (Fc >= 0.13 && Fc < 0.14) return 10;
            else if (Fc >= 0.14 && Fc < 0.15) return 10;
            else if (Fc >= 0.15 && Fc < 0.16) return 9;
            else if (Fc >= 0.16 && Fc < 0.17) return 8;
            else if (Fc >= 0.17 && Fc < 0.18) return 8;
            else if (Fc >= 0.18 && Fc < 0.19) return 7;
            else if (Fc >= 0.19 && Fc < 0.2) return 7;
            else if (Fc >= 0.2 && Fc < 0.21) return 6.5;
            else if (Fc >= 0.21 && Fc < 0.22) return 6;
            else return 1;

        }
        /// <summary>
        /// Straight-line interpolation through (x1, y1) and (x2, y2). It does not clamp, so an x
        /// outside the pair extrapolates. interpola(67, 200, 20, 25, 133.5) = 20 + (5 / 133) · 66.5
        /// = 22.5. Equal x1 and x2 divide by zero and give Infinity or NaN instead of an exception.
        /// </summary>
        public static double interpola(double x1, double x2, double y1, double y2, double x) {
            return y1 + ((y2 - y1) / (x2 - x1)) * (x - x1);
        }
        /// <summary>
        /// Below 67 the result is a flat 15 and above 2000 a flat 60; in between, each band
        /// interpolates linearly. A shared end point goes to the first band that includes it, so
        /// TxE = 200 is read from the 67 to 200 band as 25. TxE = 700 gives interpola(500, 900, 35,
        /// 40, 700) = 37.5.
        /// </summary>
        public static double getPercRiduzioneSSV(double TxE) {
            if (TxE < 67) return 15;
            else if (TxE >= 67 && TxE <= 200) return interpola(67, 200, 20, 25, TxE);
            else if (TxE >= 200 && TxE <= 240) return interpola(200, 240, 25, 30, TxE);
            else if (TxE >= 240 && TxE <= 320) return interpola(240, 320, 30, 35, TxE);
            else if (TxE >= 320 && TxE <= 500) return interpola(320, 500, 30, 35, TxE);
            else if (TxE >= 500 && TxE <= 900) return interpola(500, 900, 35, 40, TxE);
            else if (TxE >= 900 && TxE <= 1300) return interpola(900, 1300, 40, 45, TxE);
            else if (TxE >= 1300 && TxE <= 1700) return interpola(1300, 1700, 45, 50, TxE);
            else if (TxE >= 1700 && TxE <= 2000) return interpola(1700, 2000, 50, 55, TxE);
            else return 60;

        }
        /// <summary>
        /// Maps rSSV to a TxE value, a flat 67 below 15 and 2000 above 55. rSSV = 22.5 uses the 20
        /// to 25 band, where interpola(20, 25, 67, 200, 22.5) = 133.5, and
        /// getPercRiduzioneSSV(133.5) returns 22.5 again.
        /// </summary>
        public static double getTxEByPercSSV (double rSSV) {
            if (rSSV < 15) return 67;
            else if (rSSV >= 15 && rSSV <= 20) return interpola(15, 20, 0, 67, rSSV);
            else if (rSSV >= 20 && rSSV <= 25) return interpola(20, 25, 67, 200, rSSV);
            else if (rSSV >= 25 && rSSV <= 30) return interpola(25, 30, 200, 240, rSSV);
            else if (rSSV >= 30 && rSSV <= 35) return interpola(30, 35, 240, 320, rSSV);
            else if (rSSV >= 35 && rSSV <= 40) return interpola(35, 40, 320, 500, rSSV);
            else if (rSSV >= 40 && rSSV <= 45) return interpola(40, 50, 500, 900, rSSV);
            else if (rSSV >= 45 && rSSV <= 50) return interpola(50, 55, 900, 1300, rSSV);
            else if (rSSV >= 50 && rSSV <= 55) return interpola(55, 60, 1300, 1700, rSSV);
            else return 2000;

        }
        /// <summary>
        /// A falling factor of età: 1.1 below 1.9, linear pieces between the listed points, and 0.4
        /// above 100. età = 5 lies in the 3.5 to 6.5 band, giving 0.9 + (−0.05 / 3) · 1.5 = 0.875.
        /// At a shared end point the earlier band answers, and both bands give the same value
        /// there.
        /// </summary>
        public static double getIpfByEtà(double età) {
            if (età < 1.9) return 1.1;
            else if (età >= 1.9 && età <= 2) return interpola(1.9, 2, 1.1, 1, età);
            else if (età >= 2 && età <= 3) return interpola(2, 3, 1, 0.95, età);
            else if (età >= 3 && età <= 3.5) return interpola(3, 3.5, 0.95, 0.9, età);
            else if (età >= 3.5 && età <= 6.5) return interpola(3.5, 6.5, 0.9, 0.85, età);
            else if (età >= 6.5 && età <= 9) return interpola(6.5, 9, 0.85, 0.8, età);
            else if (età >= 9 && età <= 15) return interpola(9, 15, 0.8, 0.75, età);
            else if (età >= 15 && età <= 16) return interpola(15, 16, 0.75, 0.7, età);
            else if (età >= 16 && età <= 18) return interpola(16, 18, 0.7, 0.68, età);
            else if (età >= 18 && età <= 35) return interpola(18, 35, 0.68, 0.65, età);
            else if (età >= 35 && età <= 45) return interpola(35, 45, 0.65, 0.6, età);
            else if (età >= 45 && età <= 60) return interpola(45, 60, 0.6, 0.55, età);
            else if (età >= 60 && età <= 100) return interpola(60, 100, 0.55, 0.5, età);
            else return 0.4;

        }
        /// <summary>
        /// Steps with the upper bound included: età = 15 gives 4.5, età = 10 still gives 6, and
        /// anything above 100 gives 1.
        /// </summary>
        public static double getO2endogByEtà(double età) {
            if (età <= 10) return 6;
            else if (età <= 20) return 4.5;
            else if (età <= 40) return 2.5;
            else if (età <= 60) return 2;
            else if (età <= 80) return 1.8;
            else if (età <= 100) return 1.5;
            else if (età <= 120) return 1;
            else if (età <= 140) return 1;
            else if (età <= 160) return 1;
            else return 1;

        }
        /// <summary>
        /// Chooses by T band and by which of bSed1 and bSed2 is true, with both true giving the
        /// largest value in each band. T = 22 with only bSed1 gives 2.3. Band ends are included on
        /// both sides, so the earlier block answers at a shared end: T = 20 returns the 15 to 20
        /// values, such as 1.2 with both flags. With both flags false every block falls through and
        /// the result is 0, as it is for NaN.
        /// </summary>
        public static double getFcvSST(double T, bool bSed1, bool bSed2) {
            if (T < 10) {
                if (bSed1 && bSed2) return 0.6;
                if (bSed1) return 0.3;
                if (bSed2) return 0.35;
            }
            if (T >= 10 && T <= 15) {
                if (bSed1 && bSed2) return 1.2;
                if (bSed1) return 0.7;
                if (bSed2) return 0.8;
            }
            if (T >= 15 && T <= 20) {
                if (bSed1 && bSed2) return 1.2;
                if (bSed1) return 0.7;
                if (bSed2) return 0.8;
            }
            if (T >= 20 && T <= 25) {
                if (bSed1 && bSed2) return 3.5;
                if (bSed1) return 2.3;
                if (bSed2) return 2.4;
            }
            if (T >= 25 && T <= 30) {
                if (bSed1 && bSed2) return 3.5;
                if (bSed1) return 2.3;
                if (bSed2) return 2.4;
            }
            if (T > 30) {
                if (bSed1 && bSed2) return 4;
                if (bSed1) return 2.8;
                if (bSed2) return 3;
            }
            return 0;
        }
        public const string catFiltriPercolatori = "H) Filtri percolatori";
        /// <summary>
        /// rangeCisIbc and rangeCisIac are text ranges that checkLimits fills when empty or "0",
        /// like the rangeFco and rangeFcv values.
        /// </summary>
        [DisplayName("Cis impianti basso carico"), Description("Limiti del carico idrico superficiale per impianti a basso carico(<=0.40) in mc/mq x h")]
        [Category(catFiltriPercolatori)]
        public System.String rangeCisIbc {
            get { return getVarS("rangeCisIbc"); }
            set { setVar("rangeCisIbc", value); }
        }
        [DisplayName("Cis impianti alto carico"), Description("Limiti del carico idrico superficiale per impianti ad alto carico(<0.40) in mc/mq x h")]
        [Category(catFiltriPercolatori)]
        public System.String rangeCisIac {
            get { return getVarS("rangeCisIac"); }
            set { setVar("rangeCisIac", value); }
        }


        /// <summary>
        /// These four fields and etaAerazione are public static fields rather than properties. They
        /// carry no category, are not stored through setVar, and any assignment changes them for
        /// every instance.
        /// </summary>
        public static double PercSSVfangodigerito = 40;
        public static double TmaxFango = 20;
        public static double MaxRichiestaO2Fango = 1.6;
        public static double PercIncrementoO2Nitrificazione = 30;

        public static double etaAerazione = .95;
    }
}
