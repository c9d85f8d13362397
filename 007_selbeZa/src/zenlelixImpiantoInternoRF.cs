/*
 * Models one internal installation in a lightning risk calculation. Its settings live as named
 * variables in the component's data row: four choice properties hold option text, and each option
 * list runs in parallel with a coefficient array of the same length, read through
 * ExtStrings.lookup. The calc methods multiply these coefficients with values read on each call
 * from a structure object and from the line object chosen by Linea, giving probability factors.
 * Derived values are cached as variables: cKS3 and cKS4 by init and by the KS3 and UW setters, and
 * cSpd, cCld and cCli by forcesUpdate.
 */
using System;

namespace selbeZa
{
    public class csiImpiantoInternoRF : csiObject {
        public const string catImpianto = "A) Impianto";
        public const string catProtezione = "P) Misure di protezione";
        public const string catMisure = "S) Misure di prevenzione";

        private csiStrutturaRF _str;
        private csiLineaRF _line;
        /// <summary>
        /// Each coefficient array has one entry per option in the list of the same name below:
        /// _Pspd has 7 for _ListofSPD, _Cld and _Cli have 10 for _ListofCldi, _Ks3 has 4 and _Uw
        /// has 5. Adding an option means adding a value here at the same position.
        /// </summary>
        private double[] _Pspd = new double[] { 1.0, 0.05, 0.02, 0.01, 0.005, 0.002, 0.001 };
        private double[] _Cld = new double[] { 1.0, 1.0, 1.0, 1.0, 1.0, 1.0, 1.0, 0.0, 0, 0 };
        private double[] _Cli = new double[] { 1.0, 1.0, 0.2, 0.3, 0.1, 0, 0, 0, 0, 0 };
        private double[] _Ks3 = new double[] { 1.0, 0.2, 0.01, 0.0001 };
        private double[] _Uw = new double[] { 1.0, 1.5, 2.5, 4.0, 6.0 };

        /// <summary>
        /// Rows follow the order of _ListofUw, found by getUWIndex. Columns are the Lrs bands
        /// returned by rangelrs: 0 for 5 &lt; Lrs ≤ 20, 1 for 1 &lt; Lrs ≤ 5, and 2 for Lrs ≤ 1.
        /// </summary>
        private double[,] _PLD = new double[,] {{1.0,0.9,0.6},
                                                {1.0,0.8,0.4},
                                                {0.95,0.6,0.2},
                                                {0.9,0.3,0.04},
                                                {0.8,0.1,0.02}};

        /// <summary>
        /// Rows follow the UW index. There are only two columns, so getLtype must return 0 or 1, or
        /// calcPLI throws IndexOutOfRangeException.
        /// </summary>
        private double[,] _PLI = new double[,] {{1.0,1.0},
                                                {0.5,0.6},
                                                {0.2,0.3},
                                                {0.08,0.16},
                                                {0.04,0.1}};

        public csiImpiantoInternoRF(csiComponent component) : base(component) {
        }


        public csiImpiantoInternoRF(csiComponent component, int index) : base(component, index) {
        }

        /// <summary>
        /// Only this overload fills the cached cKS3 and cKS4 at construction time, and only when
        /// bInit is true.
        /// </summary>
        public csiImpiantoInternoRF(csiComponent component, int index, bool bInit) : base(component, index) {
            if (bInit) init();
        }

        /// <summary>
        /// Refreshes the cached KS3 and KS4 coefficients after the base init, so a loaded object
        /// shows values that match its stored KS3 and UW choices.
        /// </summary>
        public override void init() {
            base.init();
            setVar("cKS3", getKS3());
            setVar("cKS4", getKS4());
        }

        /// <summary>
        /// Copies settings from the object the component returns for this type. The number from
        /// getNextName then replaces any Num copied with them.
        /// </summary>
        public override void setDefault() {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            Num = Convert.ToInt32(component.getNextName(csiType(), "Num", ""));
        }

        public override string objectName() {
            return "ImpiantoInternoRF";
        }

        public override int csiType() {
            return 574;
        }

        /// <summary>
        /// Every installation passes its check whatever the mode.
        /// </summary>
        public override csiCheck getCheck(checkMode mode) {
            return csiCheck.getTrue();
        }

        public override int getIcon(int mode) {
            return 1124;
        }

        /// <summary>
        /// Builds an installation from 12 strings, in this order: zone list, line number, SPD
        /// option index, Cldi option index, InShield, SPD4, KS2, KS3 option index, UW option index,
        /// PTU0, PTU1, PTU2. Index parameters select text from the static option lists. An index
        /// out of range fails like any bad conversion.
        /// </summary>
        public static void add(csiComponent component, string[] parameters) {
            csiImpiantoInternoRF _imp = new csiImpiantoInternoRF(component);
            _imp.createDataRow();
            _imp.setDefault();

            try {
                // Replaces the Num set by setDefault with the count of existing objects of this
                // type plus one. With 3 installations already present, the new one gets 4.
                _imp.Num = component.getDataCount(574) + 1;
                _imp.Zone = parameters[0];
                _imp.Linea = Convert.ToInt32(parameters[1]);
                _imp.Spd = _ListofSPD[Convert.ToInt16(parameters[2])];
                _imp.Cldi = _ListofCldi[Convert.ToInt16(parameters[3])];
                _imp.InShield = Convert.ToBoolean(parameters[4]);
                _imp.SPD4 = Convert.ToBoolean(parameters[5]);
                _imp.KS2 = Convert.ToDouble(parameters[6]);
                _imp.KS3 = _ListofKs3[Convert.ToInt16(parameters[7])];
                _imp.UW = _ListofUw[Convert.ToInt16(parameters[8])];
                _imp.PTU0 = Convert.ToBoolean(parameters[9]);
                _imp.PTU1 = Convert.ToBoolean(parameters[10]);
                _imp.PTU2 = Convert.ToBoolean(parameters[11]);
            }
            catch (Exception e) {
                // Any missing parameter, failed conversion or bad index ends up here. The original
                // exception is dropped, and the object is never added to the component.
                throw new Exception("formato impianto interno errata");
            }

            component.addNewObject(_imp);
        }

        /// <summary>
        /// Looked up again on every call, so structure changes show up in the next calculation.
        /// _str only keeps the most recent result.
        /// </summary>
        private csiStrutturaRF getStruttura() {
            return (csiStrutturaRF)component.getObject(560, 1);
        }

        /// <summary>
        /// Returns 0 when no structure exists, which makes calcPMS and calcPM return 0.
        /// </summary>
        private int getKs1(){
            if ((_str = getStruttura()) == null) return 0;
            return _str.Ks1;
        }

        private double getPeb() {
            if ((_str = getStruttura()) == null) return 0;
            return _str.getPEB();
        }

        /// <summary>
        /// Picks the line whose "Num" variable equals the text of this Linea. When none matches,
        /// the getters below return 0 or false.
        /// </summary>
        private csiLineaRF getLinea(){
            return (csiLineaRF)component.getObject(561, "Num", Linea.ToString());
        }

        private double getLrs() {
            if ((_line = getLinea()) == null) return 0;
            return _line.Lrs;
        }

        /// <summary>
        /// This helper and getLBond read the line's Lb and Ls flags. calcPLD needs both to be true,
        /// so either missing flag gives PLD 1.0.
        /// </summary>
        private bool getLsShield() {
            if ((_line = getLinea()) == null) return false;
            return _line.Lb;
        }

        private bool getLBond() {
            if ((_line = getLinea()) == null) return false;
            return _line.Ls;
        }

        private int getLtype() {
            if ((_line = getLinea()) == null) return 0;
            return _line.getLType();
        }

        
        //tabella di coordinamento
        private double getSPD() {
            return ExtStrings.lookup(Spd, _ListofSPD, _Pspd);
        }
        
        //linee
        private double getCLD() {
            return ExtStrings.lookup(Cldi, _ListofCldi, _Cld);
        }

        private double getCLI() {
            return ExtStrings.lookup(Cldi, _ListofCldi, _Cli);
        }

        
        //tensione
        private double getUW() {
            return ExtStrings.lookup(UW, _ListofUw, _Uw);
        }

        /// <summary>
        /// Array.IndexOf returns -1 for text not in the list; mapping that to 0 keeps the table
        /// rows in range and treats such a value as "1 kV".
        /// </summary>
        private int getUWIndex() {
            int _idx = Array.IndexOf(_ListofUw, UW);
            return _idx < 0 ? 0 : _idx;
        }
        
        //attenuazione impianto interno
        private double getKS3() {
            return ExtStrings.lookup(KS3, _ListofKs3, _Ks3);
        }

        /// <summary>
        /// KS4 is the reciprocal of the withstand voltage in kV. For example, "4 kV" gives 1 / 4.0
        /// = 0.25.
        /// </summary>
        private double getKS4() {
            return 1.0 / getUW();
        }

        //tabella 10
        public double calcPC() {
            // Without InShield the result is the SPD coefficient alone. With it, that coefficient
            // is multiplied by Cld. For example, "LPL II" gives 0.02, and with InShield and a Cld
            // of 1.0 it stays 0.02.
            double _ret = 0.0;
            if (!InShield)
                _ret = ExtStrings.lookup(Spd, _ListofSPD, _Pspd);
            else
                _ret = ExtStrings.lookup(Spd, _ListofSPD, _Pspd) * ExtStrings.lookup(Cldi, _ListofCldi, _Cld);

            return _ret;
        }

        //tabella 11
        public double calcPMS() {
            // The last Cldi option forces PMS to 0 before any product is formed.
            if (Cldi.Equals(_ListofCldi[9])) return 0.0;
            // Uses the table KS3 and KS4 values directly rather than the cached variables. For
            // example, Ks1 = 1, KS2 = 1, KS3 coefficient 0.2 and UW "4 kV" (KS4 0.25) give (0.05)²
            // = 0.0025.
            return Math.Pow(getKs1() * KS2 * getKS3() * getKS4(), 2);
        }

        //tabella 11
        public double calcPM() {
            // When SPD4 is set, PMS is scaled by the SPD coefficient. With "LPL I" (0.01) and the
            // PMS above, the result is 0.000025.
            if (!SPD4) 
                return calcPMS();
            else
                return ExtStrings.lookup(Spd, _ListofSPD, _Pspd) * calcPMS();
        }
        
        //tabella 13
        public int rangelrs() {
            // Lrs is truncated to int before banding, so 20.9 falls in band 0 and 5.9 in band 1.
            // Negative values land in band 2. Anything from 21 up throws, but only when calcPLD
            // reaches this call.
            int _lrs = (int)getLrs();
            if (_lrs <= 20 && _lrs > 5) return 0;
            if (_lrs <= 5 && _lrs > 1) return 1;
            if (_lrs <= 1) return 2;
            throw new Exception("rangelrs()");
        }

        /// <summary>
        /// For example, UW "2,5 kV" (row 2), Lrs 3 (band 1) and both line flags set give 0.6.
        /// </summary>
        public double calcPLD() {
            if(getLsShield() && getLBond())
                return _PLD[getUWIndex(), rangelrs()];
            else
                return 1.0;
        }

        public double calcPTU0() {
            if (PTU0)
                return 0.1;
            else 
                return 1.0;
        }

        public double calcPTU1() {
            if (PTU1)
                return 0.01;
            else
                return 1.0;
        }

        public double calcPTU2() {
            if (PTU2)
                return 0.01;
            else
                return 1.0;
        }

        /// <summary>
        /// Each active measure multiplies in its factor. With all three set the result is 0.1 ×
        /// 0.01 × 0.01 = 0.00001, and with none it is 1.0.
        /// </summary>
        public double calcPTU() {
            return calcPTU0() * calcPTU1() * calcPTU2();
        }

        //tabella 17
        public double calcPU() {
            // getPeb returns 0 without a structure, so this result and calcPV are then 0.
            return calcPTU() * getPeb() * calcPLD() * getCLD();
        }

        //tabella 17
        public double calcPV() {
            return getPeb() * calcPLD() * getCLD();
        }

        //tabella 17
        public double calcPW() {
            // Shares PLD and Cld with calcPU and calcPV but takes the SPD coefficient in place of
            // Peb.
            return ExtStrings.lookup(Spd, _ListofSPD, _Pspd) * calcPLD() * getCLD();
        }

        //tabella 17
        public double calcPLI() {
            // getLtype returns 0 when no line matches, which selects the first column.
            return _PLI[getUWIndex(), getLtype()];
        }

        //tabella 17
        public double calcPZ() {
            // Uses the Cli column of the Cldi choice, whereas the PLD-based factors use Cld.
            return ExtStrings.lookup(Spd, _ListofSPD, _Pspd) * calcPLI() * getCLI();
        }

        /// <summary>
        /// Recomputes the hidden cSpd, cCld and cCli variables from the current choices. Until this
        /// runs, they can be out of date with Spd and Cldi.
        /// </summary>
        public override void forcesUpdate() {
            setVar("cSpd", getSPD());
            setVar("cCld", getCLD());
            setVar("cCli", getCLI());
        }

        /// <summary>
        /// The parameter Num hides the Num property, so the zone number passed in is what gets
        /// searched.
        /// </summary>
        public bool serveZona(int Num) {
            // Zone is a list of zone numbers separated by spaces. Repeated spaces produce no empty
            // entries, and an empty Zone gives an empty array and returns false.
            string[] _lst = Zone.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

            // Matches the zone number as text and returns true only when ExtStrings.indexOf
            // reports a position greater than zero.
            if (_lst != null && _lst.Length > 0)
                return ExtStrings.indexOf(Num.ToString(), _lst) > 0;

            return false;
        }

        /// <summary>
        /// Gives the property grid a fixed drop-down for Spd, Cldi, KS3 and UW. Being exclusive, it
        /// lets the user pick only listed text, which keeps those values usable by the lookups.
        /// </summary>
        private class objStringConverter : System.ComponentModel.StringConverter {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context) {
                return true;
            }

            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context) {
                return true;
            }

            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context) {
                if (context.PropertyDescriptor.Name.Equals("Spd"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofSPD);

                if (context.PropertyDescriptor.Name.Equals("Cldi"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofCldi);

                if (context.PropertyDescriptor.Name.Equals("KS3"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofKs3);

                if (context.PropertyDescriptor.Name.Equals("UW"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofUw);

                // Other properties get no standard values.
                return null;
            }
        }

        /// <summary>
        /// The order of these lists is the index order used by add's parameters and by the
        /// coefficient arrays above, so entries must not be reordered independently.
        /// </summary>
        public static string[] _ListofSPD = new string[] { "Nessun sistema di SPD", "LPL III-IV", "LPL II", "LPL I", "SPD a protezione rinforzata (1.5x)", "SPD a protezione rinforzata (2x)", "SPD a protezione rinforzata (3x)"};
        public static string[] _ListofCldi = new string[] { "Linea aerea non schermata", "Linea interrata non schermata", "Linea di energia sistema TN-CS", "Linea interrata schermata", "Linea aerea schermata", 
                                                            "Linea interrata schermata", "Linea aerea schermata", "Cavi protetti contro i fulmini", "Nessuna linea esterna", "Ogni tipo di linea"};
        public static string[] _ListofKs3 = new string[] { "Cavi non schermati con area spire 50 mq", "Cavi non schermati con area spire 10 mq", "Cavi non schermati con area spire 0.5 mq", "Cavi schermati" };
        public static string[] _ListofUw = new string[] { "1 kV", "1,5 kV", "2,5 kV", "4 kV", "6 kV" };

        //*************************** GRUPPO CATEGORIA: A) IMPIANTO ***************************\\
        [System.ComponentModel.DisplayName("Numero")]
        [System.ComponentModel.Description("Numero di impianto")]
        [System.ComponentModel.Category(catImpianto)]
        public int Num {
            get { return getVarI("Num"); }
            set { setVar("Num", value); }
        }

        [System.ComponentModel.Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter(typeof(edsMultilineStringConverter))]
        [System.ComponentModel.Description("Descrizione")]
        [System.ComponentModel.Category(catImpianto)]
        public string Descrizione {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [System.ComponentModel.Description("Zone servite:\r\nImmettere i numeri di zona separati da spazio")]
        [System.ComponentModel.Category(catImpianto)]
        public string Zone {
            get { return getVarS("Zone"); }
            set { setVar("Zone", value); }
        }

        [System.ComponentModel.Description("Linea")]
        [System.ComponentModel.Category(catImpianto)]
        public int Linea {
            get { return getVarI("Linea"); }
            set { setVar("Linea", value); }
        }

        //*************************** GRUPPO CATEGORIA: P) MISURE DI PROTEZIONE ***************************\\
        [System.ComponentModel.DisplayName("Sistema coordinato")]
        [System.ComponentModel.Description("Sistema coordinato di Spd")]
        [System.ComponentModel.Category(catProtezione)]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Spd {
            // Falls back to the first option when no value is stored, so an unset choice reads as
            // no SPD system.
            get { return getCheckString("Spd", _ListofSPD[0]); }
            set { setVar("Spd", value); }
        }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Category(catProtezione)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double cSpd {
            // Hidden cache written by forcesUpdate. The calc methods do not read it; they call the
            // lookup again.
            get { return getVarD("cSpd"); }
            set { setVar("cSpd", value); }
        }

        [System.ComponentModel.DisplayName("Coefficienti Cld e Cli")]
        [System.ComponentModel.Description("Coefficienti Cld e Cli")]
        [System.ComponentModel.Category(catProtezione)]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Cldi {
            // The default first option maps to Cld 1.0 and Cli 1.0.
            get { return getCheckString("Cldi", _ListofCldi[0]); }
            set { setVar("Cldi", value); }
        }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Category(catProtezione)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double cCld {
            get { return getVarD("cCld"); }
            set { setVar("cCld", value); }
        }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Category(catProtezione)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double cCli {
            get { return getVarD("cCli"); }
            set { setVar("cCli", value); }
        }

        [System.ComponentModel.TypeConverter(typeof(edsBooleanConverter))]
        [System.ComponentModel.DisplayName("Impianto schermato")]
        [System.ComponentModel.Description("InShield - Impianto interno schermato")]
        [System.ComponentModel.Category(catProtezione)]
        public bool InShield {
            get { return getVarB("InShield"); }
            set { setVar("InShield", value); }
        }

        [System.ComponentModel.TypeConverter(typeof(edsBooleanConverter))]
        [System.ComponentModel.DisplayName("Sistema SPD")]
        [System.ComponentModel.Description("Sistema di SPD conforme a IEC 62305-4")]
        [System.ComponentModel.Category(catProtezione)]
        public bool SPD4 {
            get { return getVarB("SPD4"); }
            set { setVar("SPD4", value); }
        }

        [System.ComponentModel.DisplayName("LPS schermatura interna")]
        [System.ComponentModel.Description("LPS schermatura interna")]
        [System.ComponentModel.Category(catProtezione)]
        public double KS2 {
            // Multiplied directly into calcPMS, so a value of 0 makes PMS and PM zero.
            get { return getVarD("KS2"); }
            set { setVar("KS2", value); }
        }

        #region Condutture interne e tensione di tenutra

        [System.ComponentModel.DisplayName("Condutture interne")]
        [System.ComponentModel.Description("Caratteristiche delle condutture interne")]
        [System.ComponentModel.Category(catProtezione)]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string KS3 {
            get { return getCheckString("KS3", _ListofKs3[0]); }
            set {
                // The cached coefficient is refreshed right after the choice is stored, so cKS3
                // follows every KS3 assignment, including those made in add.
                setVar("KS3", value);
                setVar("cKS3", getKS3());
            }
        }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [System.ComponentModel.Category(catProtezione)]
        public double cKS3 {
            // Read-only here; it is written only through setVar in init and in the KS3 setter.
            get { return getVarD("cKS3"); }
        }

        [System.ComponentModel.DisplayName("Tensione di tenuta")]
        [System.ComponentModel.Description("Tensione di tenuta degli apparati")]
        [System.ComponentModel.Category(catProtezione)]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string UW {
            get { return getCheckString("UW", _ListofUw[0]); }
            set {
                // cKS4 is refreshed after the new UW is stored, because getKS4 reads UW.
                setVar("UW", value);
                setVar("cKS4", getKS4());
            }
        }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
        [System.ComponentModel.Category(catProtezione)]
        public double cKS4 {
            // Read-only here; it is written only through setVar in init and in the UW setter.
            get { return getVarD("cKS4"); }
        }

        #endregion

        //*************************** GRUPPO CATEGORIA: S) MISURE DI PREVENZIONE ***************************\\
        [System.ComponentModel.TypeConverter(typeof(edsBooleanConverter))]
        [System.ComponentModel.DisplayName("Presenza cartelli")]
        [System.ComponentModel.Description("Presenza di cartelli monitori")]
        [System.ComponentModel.Category(catMisure)]
        public bool PTU0 {
            // Each of the three measures only selects a factor in calcPTU: 0.1 for this one, 0.01
            // for PTU1 and PTU2, or 1.0 when unset.
            get { return getVarB("PTU0"); }
            set { setVar("PTU0", value); }
        }

        [System.ComponentModel.TypeConverter(typeof(edsBooleanConverter))]
        [System.ComponentModel.DisplayName("Isolamento elettrico")]
        [System.ComponentModel.Description("Isolamento elettrico")]
        [System.ComponentModel.Category(catMisure)]
        public bool PTU1 {
            get { return getVarB("PTU1"); }
            set { setVar("PTU1", value); }
        }

        [System.ComponentModel.TypeConverter(typeof(edsBooleanConverter))]
        [System.ComponentModel.DisplayName("Barriere")]
        [System.ComponentModel.Description("Barriere")]
        [System.ComponentModel.Category(catMisure)]
        public bool PTU2 {
            get { return getVarB("PTU2"); }
            set { setVar("PTU2", value); }
        }
    }
}
