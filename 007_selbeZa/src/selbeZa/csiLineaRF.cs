/*
 * Computes, for an external power or telecom line entering a structure, two yearly counts of
 * dangerous lightning events: NL for strikes on the line and NDJ for strikes on the adjacent
 * structure it connects to. Each choice property stores a display label. The getC* methods turn
 * that label into a coefficient by passing it to ExtStrings.lookup together with its label list
 * and a parallel coefficient array. The ground flash density NG comes from the csiStrutturaRF
 * object that getStruttura fetches. add builds a line from one parsed file row, and the NL and NDJ
 * getters recompute and store their result on every read.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Linea esterna (di energia o di telecomunicazione) che entra nella struttura, secondo CEI EN
    /// 62305-2. Dà il numero di eventi pericolosi per fulminazione della linea (NL) e della
    /// struttura adiacente alla quale è collegata (NDJ), letti dalle zone interne, e i dati dello
    /// schermo letti dagli impianti interni.
    /// </summary>
    public class csiLineaRF : csiObject
    {
        public const string catLinea = "A) Linea";
        public const string catSchermo = "B) Schermo";
        public const string catAdiacente = "C) Struttura adiacente";
        public const string catRisultati = "R) Risultati";

        public static string[] _ListofTipo = { "Linea di telecomunicazione", "Linea di energia" };
        public static string[] _ListofInstallazione = { "Aerea", "Interrata", "Interrata con maglia di terra" };
        /// <summary>
        /// Parallel to _ListofInstallazione: Aerea 1, Interrata 0.5, Interrata con maglia di terra
        /// 0.01. A label and its coefficient must keep the same position, so both arrays must be
        /// reordered or extended together.
        /// </summary>
        private double[] _Ci = { 1, .5, .01 };
        public static string[] _ListofTipoLinea = { "Linea BT, di telecomunicazione o dati", "Linea AT con trasformatore AT/BT" };
        private double[] _Ct = { 1, .2 };
        public static string[] _ListofAmbiente = { "Rurale", "Suburbano", "Urbano", "Urbano con edifici più alti di 20 m" };
        private double[] _Ce = { 1, .5, .1, .01 };
        /// <summary>
        /// Paired by position with csiStrutturaRF._ListofPosizione, so its order must follow that
        /// list.
        /// </summary>
        private double[] _Cdj = { .25, .5, 1, 2 }; // come csiStrutturaRF per _ListofPosizione

        /// <summary>
        /// Gives the property grid a fixed, exclusive drop-down for each choice property, chosen by
        /// property name. Any other property gets null, meaning no list.
        /// </summary>
        class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new TypeConverter.StandardValuesCollection(_ListofTipo);
                if (context.PropertyDescriptor.Name.Equals("Installazione"))
                    return new TypeConverter.StandardValuesCollection(_ListofInstallazione);
                if (context.PropertyDescriptor.Name.Equals("TipoLinea"))
                    return new TypeConverter.StandardValuesCollection(_ListofTipoLinea);
                if (context.PropertyDescriptor.Name.Equals("Ambiente"))
                    return new TypeConverter.StandardValuesCollection(_ListofAmbiente);
                if (context.PropertyDescriptor.Name.Equals("CDJ"))
                    return new TypeConverter.StandardValuesCollection(csiStrutturaRF._ListofPosizione);
                return null;
            }
        }

        public csiLineaRF(csiComponent component) : base(component)
        {
        }

        public csiLineaRF(csiComponent component, int index) : base(component, index)
        {
        }

        public csiLineaRF(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        /// <summary>
        /// Copies values from the object that the component returns for type 561, then takes the
        /// line number from component.getNextName. The result is parsed with Convert.ToInt32, so a
        /// non-numeric name throws.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            Num = Convert.ToInt32(component.getNextName(csiType(), "Num", ""));
        }

        public override string objectName()
        {
            return "LineaRF";
        }

        public override int csiType()
        {
            return 561;
        }

        /// <summary>
        /// Riga di una linea esterna del file LARS: tipo, lunghezza, installazione, tipo di linea,
        /// ambiente (posizioni negli elenchi), Lrs, schermo, schermo collegato, lunghezza,
        /// larghezza e altezza della struttura adiacente, sua posizione (posizione in
        /// csiStrutturaRF._ListofPosizione). Le voci dalla 13ª in poi non sono lette.
        /// </summary>
        public static void add(csiComponent component, string[] parameters)
        {
            csiLineaRF linea = new csiLineaRF(component);
            // The data row is created before setDefault, because setDefault already writes Num
            // through setVar.
            linea.createDataRow();
            linea.setDefault();
            try
            {
                // Replaces the number set in setDefault with the count of existing type-561
                // objects plus one. With two lines already present, the new one gets 3. The count
                // is taken before addNewObject, so the new line is not counted.
                linea.Num = component.getDataCount(561) + 1;
                // Index fields are parsed with Convert.ToInt16 and used as positions in the label
                // lists. For example, "1" gives "Linea di energia". A non-numeric value, an
                // out-of-range index or a row with fewer than 12 entries throws, and the catch
                // turns that into one generic Exception.
                linea.Tipo = _ListofTipo[Convert.ToInt16(parameters[0])];
                linea.LL = Convert.ToDouble(parameters[1]);
                linea.Installazione = _ListofInstallazione[Convert.ToInt16(parameters[2])];
                linea.TipoLinea = _ListofTipoLinea[Convert.ToInt16(parameters[3])];
                linea.Ambiente = _ListofAmbiente[Convert.ToInt16(parameters[4])];
                linea.Lrs = Convert.ToDouble(parameters[5]);
                // Convert.ToBoolean accepts "True" or "False" in any case. A value such as "1"
                // throws a FormatException, which lands in the catch.
                linea.Lb = Convert.ToBoolean(parameters[6]);
                linea.Ls = Convert.ToBoolean(parameters[7]);
                linea.LJ = Convert.ToDouble(parameters[8]);
                linea.WJ = Convert.ToDouble(parameters[9]);
                linea.HJ = Convert.ToDouble(parameters[10]);
                linea.CDJ = csiStrutturaRF._ListofPosizione[Convert.ToInt16(parameters[11])];
            }
            catch
            {
                throw new Exception("formato linea esterna errata");
            }
            // Reached only when every field parsed. After a failure the half-filled line is never
            // added to the component.
            component.addNewObject(linea);
        }

        public csiStrutturaRF getStruttura()
        {
            // Fetches the object of type 560 at index 1. The cast lets a null result through, and
            // getNG checks for it.
            return (csiStrutturaRF)component.getObject(560, 1);
        }

        /// <summary>
        /// colonna della tabella PLI degli impianti interni: 0 telecomunicazione, 1 energia
        /// </summary>
        public int getLType()
        {
            // Only the exact energy label gives 1. The telecom label, and any other stored text,
            // gives 0.
            return Tipo.Equals(_ListofTipo[1]) ? 1 : 0;
        }

        public double getCI() { return ExtStrings.lookup(Installazione, _ListofInstallazione, _Ci); }
        public double getCT() { return ExtStrings.lookup(TipoLinea, _ListofTipoLinea, _Ct); }
        public double getCE() { return ExtStrings.lookup(Ambiente, _ListofAmbiente, _Ce); }
        public double getCDJ() { return ExtStrings.lookup(CDJ, csiStrutturaRF._ListofPosizione, _Cdj); }

        public double getNG()
        {
            csiStrutturaRF str = getStruttura();
            // With no structure, NG is 0, so both calcNL and calcNDJ return 0.
            if (str == null) return 0;
            return str.NG;
        }

        public double calcAL() //area di raccolta dei fulmini sulla linea
        {
            // Collection area in square metres, for example LL = 1000 gives 40000.
            return 40 * LL;
        }

        public double calcADJ() //area di raccolta della struttura adiacente
        {
            // Example with LJ = 10, WJ = 10 and HJ = 5: 100 + 6·5·20 + 9π·25 ≈ 100 + 600 + 706.86
            // = 1406.86.
            return LJ * WJ + 6 * HJ * (LJ + WJ) + Math.PI * 9 * HJ * HJ;
        }

        public double calcNL() //eventi pericolosi per anno dovuti a fulmini sulla linea
        {
            // The factor 1E-06 turns square metres into square kilometres, the unit NG is given
            // per year in. Example with NG = 4, AL = 40000 and CI, CE and CT all 1: 4·40000·1e-6 =
            // 0.16.
            return getNG() * calcAL() * getCI() * getCE() * getCT() * 1E-06;
        }

        public double calcNDJ() //eventi pericolosi per anno dovuti a fulmini sulla struttura adiacente
        {
            // Unlike NL, this uses no installation or environment factor, only CDJ and CT. Example
            // with NG = 4, ADJ = 1406.86, a CDJ coefficient of 1 and CT = 1: about 0.0056.
            return getNG() * calcADJ() * getCDJ() * getCT() * 1E-06;
        }

        #region properties A) Linea
        [DisplayName("Numero")]
        [Description("Numero della linea")]
        [Category(catLinea)]
        public int Num
        {
            get { return getVarI("Num"); }
            set { setVar("Num", value); }
        }

        [DisplayName("Tipo")]
        [Description("Linea di energia o di telecomunicazione")]
        [Category(catLinea)]
        [TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            // The first label in the list is passed as the fallback for this choice.
            // Installazione, TipoLinea, Ambiente and CDJ follow the same pattern.
            get { return getCheckString("Tipo", _ListofTipo[0]); }
            set { setVar("Tipo", value); }
        }

        [DisplayName("Lunghezza")]
        [Description("Lunghezza della linea fino al primo nodo [m]")]
        [Category(catLinea)]
        public double LL
        {
            get { return getVarD("LL"); }
            set { setVar("LL", value); }
        }

        [DisplayName("Installazione")]
        [Description("Fattore di installazione della linea")]
        [Category(catLinea)]
        [TypeConverter(typeof(objStringConverter))]
        public string Installazione
        {
            get { return getCheckString("Installazione", _ListofInstallazione[0]); }
            set { setVar("Installazione", value); }
        }

        [DisplayName("Tipo di linea")]
        [Description("Fattore di tipo della linea")]
        [Category(catLinea)]
        [TypeConverter(typeof(objStringConverter))]
        public string TipoLinea
        {
            get { return getCheckString("TipoLinea", _ListofTipoLinea[0]); }
            set { setVar("TipoLinea", value); }
        }

        [DisplayName("Ambiente")]
        [Description("Fattore ambientale della linea")]
        [Category(catLinea)]
        [TypeConverter(typeof(objStringConverter))]
        public string Ambiente
        {
            get { return getCheckString("Ambiente", _ListofAmbiente[0]); }
            set { setVar("Ambiente", value); }
        }
        #endregion

        #region properties B) Schermo
        [DisplayName("Resistenza dello schermo")]
        [Description("Resistenza dello schermo del cavo [ohm/km]")]
        [Category(catSchermo)]
        public double Lrs
        {
            get { return getVarD("Lrs"); }
            set { setVar("Lrs", value); }
        }

        [TypeConverter(typeof(edsBooleanConverter))]
        [DisplayName("Linea schermata")]
        [Description("Linea con schermo")]
        [Category(catSchermo)]
        public bool Lb
        {
            get { return getVarB("Lb"); }
            set { setVar("Lb", value); }
        }

        [TypeConverter(typeof(edsBooleanConverter))]
        [DisplayName("Schermo collegato")]
        [Description("Schermo collegato alla stessa barra equipotenziale delle apparecchiature")]
        [Category(catSchermo)]
        public bool Ls
        {
            get { return getVarB("Ls"); }
            set { setVar("Ls", value); }
        }
        #endregion

        #region properties C) Struttura adiacente
        [DisplayName("Lunghezza")]
        [Description("Lunghezza della struttura adiacente [m]")]
        [Category(catAdiacente)]
        public double LJ
        {
            get { return getVarD("LJ"); }
            set { setVar("LJ", value); }
        }

        [DisplayName("Larghezza")]
        [Description("Larghezza della struttura adiacente [m]")]
        [Category(catAdiacente)]
        public double WJ
        {
            get { return getVarD("WJ"); }
            set { setVar("WJ", value); }
        }

        [DisplayName("Altezza")]
        [Description("Altezza della struttura adiacente [m]")]
        [Category(catAdiacente)]
        public double HJ
        {
            get { return getVarD("HJ"); }
            set { setVar("HJ", value); }
        }

        [DisplayName("Posizione")]
        [Description("Posizione della struttura adiacente")]
        [Category(catAdiacente)]
        [TypeConverter(typeof(objStringConverter))]
        public string CDJ
        {
            get { return getCheckString("CDJ", csiStrutturaRF._ListofPosizione[0]); }
            set { setVar("CDJ", value); }
        }
        #endregion

        #region properties R) Risultati
        [DisplayName("Fulminazione della linea")]
        [Description("Numero di eventi pericolosi per anno dovuti a fulmini sulla linea")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(4)]
        public double NL
        {
            // Has no setter, so the result cannot be edited. Each read runs calcNL, writes the
            // value through setVarD and returns what setVarD returns, so the stored NL follows the
            // latest inputs.
            get { return setVarD("NL", calcNL()); }
        }

        [DisplayName("Fulminazione della struttura adiacente")]
        [Description("Numero di eventi pericolosi per anno dovuti a fulmini sulla struttura adiacente")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(4)]
        public double NDJ
        {
            // Like NL, each read recomputes calcNDJ and stores it, so a change to LJ, WJ, HJ, CDJ,
            // TipoLinea or NG shows up on the next read.
            get { return setVarD("NDJ", calcNDJ()); }
        }
        #endregion
    }
}
