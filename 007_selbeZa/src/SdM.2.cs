using System;

namespace selbeZa
{
    #region Enumeratori
    /// <summary>
    /// Enumeratore tipo interno
    /// </summary>
    public enum uSdM_Type
    {
        /// <summary>
        /// indefinito
        /// </summary>
        undefined,
        /// <summary>
        /// lunghezza
        /// </summary>
        lunghezza,
        /// <summary>
        /// portata
        /// </summary>
        portata,
        /// <summary>
        /// velocità
        /// </summary>
        velocità,
        /// <summary>
        /// carico distribuito su una superficie (linea)
        /// </summary>
        carico,
        /// <summary>
        /// pressione (forza per area)
        /// </summary>
        pressione,
        /// <summary>
        /// densità (forza per volume)
        /// </summary>
        densità,
        /// <summary>
        /// angolo
        /// </summary>
        angolo,
        /// <summary>
        /// temperatura
        /// </summary>
        temperatura,
        /// <summary>
        /// intensità (mm/h)
        /// </summary>
        intensità,
        /// <summary>
        /// potenze
        /// </summary>
        potenza,
        /// <summary>
        /// perdite di carico (m.H20 / m)
        /// </summary>
        perdita_carico,
        /// <summary>
        /// pressioni (m.H20)
        /// </summary>
        pressioni,
        /// <summary>
        /// volume, metri cubi
        /// </summary>
        mc
    }

    /// <summary>
    /// indica il tipo di micro-unità di misura
    /// </summary>
    public enum uSdM
    {
        /// <summary>
        /// indefinita
        /// </summary>
        undefinited,

        /// <summary>
        /// pollice [2.54 cm] = 1in
        /// </summary>
        inch,
             /// <summary>
             /// millimetro = _ * 1
             /// </summary>
        mm,
        /// <summary>
        /// centimetro = _ * 10
        /// </summary>
        cm,
             /// <summary>
             /// metro = _ * 1000
             /// </summary>
        m,


        /// <summary>
        /// litri/secondo
        /// </summary>
        litri_sec,
        /// <summary>
        /// metri cubi/secondo
        /// </summary>
        mc_sec,
        /// <summary>
        /// metri al secondo
        /// </summary>
        m_sec,
        /// <summary>
        /// millimetri al secondo
        /// </summary>
        mm_sec,
        /// <summary>
        /// millimetri su giorno
        /// </summary>
        mm_gg,
        /// <summary>
        /// chilometri all'ora
        /// </summary>
        km_h,
        /// <summary>
        /// chilogrammi al secondo
        /// </summary>
        kg_sec,
        /// <summary>
        /// metro al secondo al quadrato
        /// </summary>
        m_s2,

        /// <summary>
        /// kilo-newton al metro
        /// </summary>
        kN_m,
        /// <summary>
        /// kilo-newton al metro quadrato
        /// </summary>
        kN_mq,
        /// <summary>
        /// kilo-newton al centimetro quadrato
        /// </summary>
        kN_cmq,
        /// <summary>
        /// kilo-newton al centimetro
        /// </summary>
        kN_cm,
        /// <summary>
        /// kilo-newton al millimetro quadrato
        /// </summary>
        kN_mmq,
        /// <summary>
        /// newton al metro quadrato
        /// </summary>
        N_mq,
        /// <summary>
        /// kilo-newton al metro cubo
        /// </summary>
        kN_mc,
        /// <summary>
        /// chilogrammi al metro cubo
        /// </summary>
        kg_mc,
        /// <summary>
        /// grado sessagesimale
        /// </summary>
        grado_sg,
        /// <summary>
        /// grado sessadecimale
        /// </summary>
        grado_sd,
        /// <summary>
        /// grado centesimale
        /// </summary>
        grado_c,
        /// <summary>
        /// radiante
        /// </summary>
        rad,
        /// <summary>
        /// chilogrammi al metro
        /// </summary>
        kg_m,
        /// <summary>
        /// chilogrammi al quadro
        /// </summary>
        kg_mq,
        /// <summary>
        /// tonnellate al metro quadrato
        /// </summary>
        t_mq,
        /// <summary>
        /// decanewton al metro quadrato
        /// </summary>
        daN_mq,
        /// <summary>
        /// Watt metro Kelvin
        /// </summary>
        W_mK,
        /// <summary>
        /// Watt al metro quadrato
        /// </summary>
        W_mq,
        /// <summary>
        /// Watt al metro cubo
        /// </summary>
        W_mc,
        /// <summary>
        /// metro quadro Kelvin al Watt
        /// </summary>
        mqK_W,
        /// <summary>
        /// grado Celsius
        /// </summary>
        gradoc,
        /// <summary>
        /// grado Kelvin
        /// </summary>
        gradoK,
        /// <summary>
        /// grado Fahrenheit
        /// </summary>
        gradoF,
        /// <summary>
        /// litro all'ora
        /// </summary>
        litri_h,
        /// <summary>
        /// litro al minuto
        /// </summary>
        litri_min,
        /// <summary>
        /// millimetro all'ora
        /// </summary>
        mm_h,
        /// <summary>
        /// metro cubo all'ora
        /// </summary>
        mc_h,
        /// <summary>
        /// millimetro di acqua al metro
        /// </summary>
        mmH2O_m,
        /// <summary>
        /// centimetro alla quarta
        /// </summary>
        cm4,
        /// <summary>
        /// centimetro cubo
        /// </summary>
        cm3,
        /// <summary>
        /// kilopascal al metro
        /// </summary>
        kPa_m,
        /// <summary>
        /// litri al secondo per ettaro
        /// </summary>
        litri_sec_ha,
        /// <summary>
        /// piedi cubi
        /// </summary>
        cf,
        /// <summary>
        /// kilo joules per metro cubo
        /// </summary>
        kJ_mc,
        /// <summary>
        /// metri quadri al secondo
        /// </summary>
        mq_sec,
        /// <summary>
        /// piedi
        /// </summary>
        ft,
        /// <summary>
        /// volt
        /// </summary>
        V,
        /// <summary>
        /// herz
        /// </summary>
        Hz,
        /// <summary>
        /// ampère
        /// </summary>
        amp,
        /// <summary>
        /// metro cubo all'ettaro
        /// </summary>
        mc_ha,
        /// <summary>
        /// kilocalorie all'ora
        /// </summary>
        kcal_h,
        /// <summary>
        /// MJ/mq
        /// </summary>
        MJ_mq,
        /// <summary>
        /// watt
        /// </summary>
        W,
        /// <summary>
        /// kilowatt
        /// </summary>
        kW,
        /// <summary>
        /// kilopascal
        /// </summary>
        kPa,
        /// <summary>
        /// megapascal
        /// </summary>
        MPa,
        /// <summary>
        /// chilometro
        /// </summary>
        km,
        /// <summary>
        /// jarda
        /// </summary>
        yd,
        /// <summary>
        /// miglio
        /// </summary>
        mi,
        /// <summary>
        /// metro quadro
        /// </summary>
        mq,
        /// <summary>
        /// piede quadro
        /// </summary>
        ftsq,
        /// <summary>
        /// millimetro di acqua
        /// </summary>
        mmH2O,
        /// <summary>
        /// bar
        /// </summary>
        bar,
        /// <summary>
        /// kilonewton
        /// </summary>
        kN,
        /// <summary>
        /// kilonewton per metro (momento)
        /// </summary>
        kNm,
        /// <summary>
        /// metro cubo
        /// </summary>
        mc,
        /// <summary>
        /// metri di colonna d'acqua
        /// </summary>
        mca,
        /// <summary>
        /// centimetro quadrato
        /// </summary>
        cmq,
        /// <summary>
        /// newton al millimetro quadrato
        /// </summary>
        N_mmq,
        /// <summary>
        /// minuti
        /// </summary>
        min,
        /// <summary>
        /// ore
        /// </summary>
        ore,
        /// <summary>
        /// kilowattora
        /// </summary>
        kWh,
        /// <summary>
        /// secondi
        /// </summary>
        sec,
        /// <summary>
        /// millibar
        /// </summary>
        mbar,
        /// <summary>
        /// tonnellate per metro (momento)
        /// </summary>
        tm,
        /// <summary>
        /// millimetro quadrato
        /// </summary>
        mmq,
        /// <summary>
        /// giorni
        /// </summary>
        gg,
        /// <summary>
        /// litri
        /// </summary>
        litri,
        /// <summary>
        /// ettaro
        /// </summary>
        ha,
        /// <summary>
        /// pascal
        /// </summary>
        Pa,
        /// <summary>
        /// chilogrammi
        /// </summary>
        kg,
        /// <summary>
        /// anni
        /// </summary>
        anno,
        /// <summary>
        /// chilometro quadrato
        /// </summary>
        kmq,
        /// <summary>
        /// grado (latitudine e longitudine)
        /// </summary>
        g,
        /// <summary>
        /// chilogrammi al centimetro quadrato
        /// </summary>
        kg_cmq,
        /// <summary>
        /// megajoule
        /// </summary>
        MJ,
        /// <summary>
        /// indefinita, come undefinited
        /// </summary>
        undefined = undefinited,
        /// <summary>
        /// nessuna unità, come undefinited
        /// </summary>
        None = undefinited,
        /// <summary>
        /// nessuna unità, come undefinited
        /// </summary>
        none = undefinited
    }

    /// <summary>
    /// Pressure units for Convert(uSdM_P, ...). The position of each member is the index into
    /// _unitàP and _convP, so reordering or inserting a member changes which factor a unit uses.
    /// </summary>
    public enum uSdM_P
    {
        kPa,
        MPa,
        bar,
        kg_cmq,
        N_mq,
        t_mq,
        kN_cmq,
        ba,
        mca,
        mmH20
    }

    /// <summary>
    /// indica il tipo di micro-unità di misura di una lunghezza
    /// </summary>
    public enum uSdM_L
    {
        /// <summary>
        /// millimetro
        /// </summary>
        mm,
        /// <summary>
        /// centimetro
        /// </summary>
        cm,
        /// <summary>
        /// pollice [2.54 cm] = 1in
        /// </summary>
        inch,
        /// <summary>
        /// piede [12 inch] = 1ft
        /// </summary>
        ft,
        /// <summary>
        /// jarda [3 ft] = 1yd
        /// </summary>
        yd,
        /// <summary>
        /// metro
        /// </summary>
        m,
        /// <summary>
        /// chilometro
        /// </summary>
        km,
        /// <summary>
        /// miglio [1.609344 km]
        /// </summary>
        mi
    }

    /// <summary>
    /// indica il tipo di micro-unità di misura di una superficie
    /// </summary>
    public enum uSdM_S
    {
        /// <summary>
        /// millimetro quadrato
        /// </summary>
        mmq,
        /// <summary>
        /// centimetro quadrato
        /// </summary>
        cmq,
        /// <summary>
        /// metro quadro
        /// </summary>
        mq,
        /// <summary>
        /// chilometro quadrato
        /// </summary>
        kmq,
        /// <summary>
        /// pollice quadro
        /// </summary>
        inchsq,
        /// <summary>
        /// piede quadro
        /// </summary>
        ftsq,
        /// <summary>
        /// jarda quadra
        /// </summary>
        ydsq,
        /// <summary>
        /// miglio quadro
        /// </summary>
        misq
    }

    /// <summary>
    /// indica il tipo di micro-unità di misura di un volume
    /// </summary>
    public enum uSdM_V
    {
        /// <summary>
        /// centimetro cubo
        /// </summary>
        cmc,
        /// <summary>
        /// pollice cubo
        /// </summary>
        cu_in,
        /// <summary>
        /// decimetro cubo
        /// </summary>
        dmc,
        /// <summary>
        /// piede cubo
        /// </summary>
        cu_ft,
        /// <summary>
        /// jarda cuba
        /// </summary>
        cu_yd,
        /// <summary>
        /// metro cubo
        /// </summary>
        mc
    }

    /// <summary>
    /// indica il tipo di micro-unità di misura di una massa
    /// </summary>
    public enum uSdM_M
    {
        /// <summary>
        /// grammi
        /// </summary>
        g,
        /// <summary>
        /// newton
        /// </summary>
        N,
        /// <summary>
        /// chilogrammi
        /// </summary>
        kg,
        /// <summary>
        /// decanewton
        /// </summary>
        daN,
        /// <summary>
        /// kilonewton
        /// </summary>
        kN,
        /// <summary>
        /// tonnellata
        /// </summary>
        t
    }

    /// <summary>
    /// indica il tipo di micro-unità di misura di un'energia
    /// </summary>
    public enum uSdM_E
    {
        /// <summary>
        /// joule
        /// </summary>
        J,
        /// <summary>
        /// kilojoule
        /// </summary>
        kJ,
        /// <summary>
        /// megajoule
        /// </summary>
        MJ,
        /// <summary>
        /// wattora
        /// </summary>
        Wh,
        /// <summary>
        /// kilowattora
        /// </summary>
        kWh,
        /// <summary>
        /// caloria
        /// </summary>
        cal,
        /// <summary>
        /// kilocaloria
        /// </summary>
        kcal,
    }
    #endregion

    /// <summary>
    /// Static tables and helpers for unit conversion and unit labels. Each _unitàX label array is
    /// parallel to the matching uSdM_X enum: the label at index i names the member whose integer
    /// value is i.
    /// </summary>
    static public class SdM
    {
        #region Campi
        /// <summary>
        /// Array di tutte le unità di misura lineare
        /// </summary>
        public static string[] _unitàL = new string[] { "mm", "cm", "inch", "ft", "yd", "m", "km", "mi" };

        /// <summary>
        /// Factors to millimetres, aligned with uSdM_L. Convert divides the source factor by the
        /// target factor, so 1 ft to m gives 304.8 / 1000 = 0.3048. Convert(uSdM_S, ...) also
        /// indexes this array.
        /// </summary>
        public static double[] _convL = new double[] { 1, 10, 25.4, 304.8, 914.4, 1000, 1000000, 1609344 };

        /// <summary>
        /// The square-unit labels follow the same order as the lengths in _unitàL (mmq with mm, cmq
        /// with cm, and so on). Convert(uSdM_S, ...) squares _convL by the same index, so both
        /// arrays must keep that order.
        /// </summary>
        public static string[] _unitàS = new string[] { "mmq", "cmq", "mq", "kmq", "inchsq", "ftsq", "ydsq", "misq" };

        /// <summary>
        /// Some labels contain a space ("cu in"). getSdM_V matches exactly these strings.
        /// </summary>
        public static string[] _unitàV = new string[] { "cmc", "cu in", "dmc", "cu ft", "cu yd", "mc" };

        /// <summary>
        /// Factors to cubic centimetres, aligned with uSdM_V. For example cu_ft = 30.48^3 ≈ 28316.8
        /// cmc, and mc = 100^3 = 1,000,000 cmc.
        /// </summary>
        public static double[] _convV = new double[] { 1, Math.Pow(2.54, 3.0), 1000, Math.Pow(30.48, 3.0), Math.Pow(91.44, 3.0), Math.Pow(100.0, 3.0) };

        public static string[] _unitàM = new string[] { "g", "N", "kg", "daN", "kN", "t" };

        /// <summary>
        /// Factors to grams, aligned with uSdM_M. Newton-based units are turned into mass with 1 N
        /// ≈ 101.97 g, so 1 kN / 1 kg gives 101971.621 / 1000 ≈ 101.97.
        /// </summary>
        public static double[] _convM = new double[] { 1, 101.971621, 1000, 1019.71621, 101971.621, 1000000 };

        public static string[] _unitàE = new string[] { "J", "kJ", "MJ", "Wh", "kWh", "cal", "kcal" };

        /// <summary>
        /// Unlike the length and mass tables, these entries are amounts per joule rather than
        /// joules per unit. For example Wh is 0.000277778 because 1 J ≈ 0.000277778 Wh.
        /// </summary>
        public static double[] _convE = new double[] { 1, 1000, 1000000, 0.000277778, 0.000000277778, 0.239006, 0.000239006 };

        /// <summary>
        /// _unitàP and _convP must have the same length and follow the order of uSdM_P, since
        /// Convert(uSdM_P, ...) indexes _convP by the enum value.
        /// </summary>
        public static string[] _unitàP = new string[] { "kPa", "MPa", "bar", "kg_cmq", "N_mq", "t_mq", "kN_cmq", "atm", "mca", "mmH20" };
        /// <summary>
        /// The last three entries are 0. A conversion with one of them as the target divides by
        /// zero and returns infinity or NaN.
        /// </summary>
        public static double[] _convP = new double[] { 1, 1000, 1000000, 0.000277778, 0.000000277778, 0.239006, 0.000239006, 0, 0, 0 };
        #endregion

        #region Metodi
        /// <summary>
        /// Conversione dei dati in ingresso da un tipo di micro-unità di misura ad un altro
        /// </summary>
        /// <param name="uIn">L'unità di misura di origine</param>
        /// <param name="uOut">L'unità di misura di destinazione</param>
        /// <param name="value">Il valore da convertire</param>
        /// <returns></returns>
        public static double Convert(uSdM uIn, uSdM uOut, double value)
        {
            // Only the unit pairs listed below are converted. Any other pair, including the
            // reverse of a listed pair, falls through and returns value unchanged, so m to mm
            // returns the input as it is.
            if (uIn == uSdM.mm && uOut == uSdM.cm)
                return value / 10;
            else if (uIn == uSdM.mm && uOut == uSdM.m)
                return value / 1000;
            else if (uIn == uSdM.cm && uOut == uSdM.m)
                return value / 100;
            else if (uIn == uSdM.cm && uOut == uSdM.mm)
                return value * 10;
            else if (uIn == uSdM.m && uOut == uSdM.km)
                return value / 1000;
            else if (uIn == uSdM.km && uOut == uSdM.m)
                return value * 1000;
            else if (uIn == uSdM.cm && uOut == uSdM.ft)
                return value / 30.48;
            else if (uIn == uSdM.cm && uOut == uSdM.inch)
                return value / 2.54;
            else if (uIn == uSdM.m && uOut == uSdM.yd)
                return value / 0.9144;
            else if (uIn == uSdM.km && uOut == uSdM.mi)
                return value / 1.6093;
            else if (uIn == uSdM.mq && uOut == uSdM.ftsq)
                return value / .09290304;
            else if (uIn == uSdM.mmH2O && uOut == uSdM.bar)
                return value * .0980665;
            else if (uIn == uSdM.m && uOut == uSdM.ft)
                return value / .3048;
            else
                return value;
        }

        /// <summary>
        /// Torna la stringa che identifica una grandezza con le unità di misura
        /// </summary>
        /// <param name="u">Unità di misura</param>
        /// <returns></returns>
        public static string getString(uSdM u)
        {
            // By default the label is the enum member name. The branches below replace it only for
            // units that have a written symbol.
            string s = u.ToString();
            if (u == uSdM.inch)
                s = "in";
            else if (u == uSdM.litri_sec)
                s = "l/s";
            else if (u == uSdM.mc_sec)
                s = "mc/s";
            else if (u == uSdM.m_sec)
                s = "m/s";
            else if (u == uSdM.mm_sec)
                s = "mm/s";
            else if (u == uSdM.mm_gg)
                s = "mm/gg";
            else if (u == uSdM.km_h)
                s = "km/h";
            else if (u == uSdM.kg_sec)
                s = "kg/s";
            else if (u == uSdM.m_s2)
                s = "m/s^2";
            else if (u == uSdM.kN_m)
                s = "kN/m";
            else if (u == uSdM.kN_mq)
                s = "kN/mq";
            else if (u == uSdM.kN_cmq)
                s = "kN/cmq";

            else if (u == uSdM.kN_cm)
                s = "kN/cm";
            else if (u == uSdM.kN_mmq)
                s = "kN/mmq";
            else if (u == uSdM.N_mq)
                s = "N/mq";
            else if (u == uSdM.kN_mc)
                s = "kN/mc";
            else if (u == uSdM.kg_mc)
                s = "kg/mc";


            else if (u == uSdM.grado_sg)
                s = "°";
            else if (u == uSdM.grado_sd)
                s = "°d";
            else if (u == uSdM.grado_c)
                s = "°c";
            else if (u == uSdM.rad)
                s = "rad";
            else if (u == uSdM.kg_m)
                s = "kg/m";
            else if (u == uSdM.kg_mq)
                s = "kg/mq";
            else if (u == uSdM.t_mq)
                s = "t/mq";
            else if (u == uSdM.daN_mq)
                s = "daN/mq";
            else if (u == uSdM.W_mK)
                s = "W/mK";
            else if (u == uSdM.W_mq)
                s = "W/mq";
            else if (u == uSdM.W_mc)
                s = "W/mc";
            else if (u == uSdM.mqK_W)
                s = "mqK/W";
            else if (u == uSdM.gradoc)
                s = "°C";
            else if (u == uSdM.gradoK)
                s = "°K";
            else if (u == uSdM.gradoF)
                s = "°F";
            else if (u == uSdM.litri_h)
                s = "litri/h";
            else if (u == uSdM.litri_min)
                s = "litri/min";
            else if (u == uSdM.mm_h)
                s = "mm/h";
            else if (u == uSdM.mc_h)
                s = "mc/h";
            else if (u == uSdM.mmH2O_m)
                s = "mmH2O/m";
            else if (u == uSdM.cm4)
                s = "cm^4";
            else if (u == uSdM.cm3)
                s = "cm^3";
            else if (u == uSdM.kPa_m)
                s = "kPa/m";
            else if (u == uSdM.litri_sec_ha)
                s = "l/s/ha";
            else if (u == uSdM.cf)
                s = "cubic feet";
            else if (u == uSdM.kJ_mc)
                s = "kJ/mc";
            else if (u == uSdM.mq_sec)
                s = "mq/sec";
            else if (u == uSdM.V)
                s = "volt";
            else if (u == uSdM.Hz)
                s = "herz";
            else if (u == uSdM.amp)
                s = "ampere";
            else if (u == uSdM.mc_ha)
                s = "mc/ha";
            else if (u == uSdM.kcal_h)
                s = "kcal/h";
            else if (u == uSdM.MJ_mq)
                s = "MJ/mq";
            else if (u == uSdM.N_mmq)
                s = "N/mmq";
            else if (u == uSdM.kg_cmq)
                s = "kg/cmq";
            else if (u == uSdM.g)
                s = "°";

            // The label is always wrapped in square brackets, for example "[kN/m]".
            return "[" + s + "]";
        }

        /// <summary>
        /// Torna il tipo dell'unità di misura
        /// </summary>
        /// <param name="u">Unità di misura</param>
        /// <returns></returns>
        public static uSdM_Type getType(uSdM u)
        {
            // Any unit not listed below keeps undefined, for example km, ft, bar and mc_sec's
            // neighbours such as mm_sec.
            uSdM_Type t = uSdM_Type.undefined;
            if (u == uSdM.inch)
                t = uSdM_Type.lunghezza;
            else if (u == uSdM.mm)
                t = uSdM_Type.lunghezza;
            else if (u == uSdM.cm)
                t = uSdM_Type.lunghezza;
            else if (u == uSdM.m)
                t = uSdM_Type.lunghezza;
            else if (u == uSdM.litri_sec)
                t = uSdM_Type.portata;
            else if (u == uSdM.mc_sec)
                t = uSdM_Type.portata;
            else if (u == uSdM.m_sec)
                t = uSdM_Type.velocità;
            else if (u == uSdM.kg_sec)
                t = uSdM_Type.undefined;
            else if (u == uSdM.m_s2)
                t = uSdM_Type.undefined;
            else if (u == uSdM.kN_m)
                t = uSdM_Type.carico;
            else if (u == uSdM.kN_mq)
                t = uSdM_Type.pressione;
            else if (u == uSdM.kN_cmq)
                t = uSdM_Type.pressione;
            else if (u == uSdM.N_mq)
                t = uSdM_Type.pressione;
            else if (u == uSdM.kN_mc)
                t = uSdM_Type.densità;
            else if (u == uSdM.kg_mc)
                t = uSdM_Type.densità;
            else if (u == uSdM.grado_sg)
                t = uSdM_Type.angolo;
            else if (u == uSdM.grado_sd)
                t = uSdM_Type.angolo;
            else if (u == uSdM.grado_c)
                t = uSdM_Type.angolo;
            else if (u == uSdM.rad)
                t = uSdM_Type.angolo;
            else if (u == uSdM.kg_m)
                t = uSdM_Type.undefined;
            else if (u == uSdM.kg_mq)
                t = uSdM_Type.pressione;
            else if (u == uSdM.t_mq)
                t = uSdM_Type.pressione;
            else if (u == uSdM.daN_mq)
                t = uSdM_Type.pressione;
            else if (u == uSdM.W_mK)
                t = uSdM_Type.undefined;
            else if (u == uSdM.W_mq)
                t = uSdM_Type.undefined;
            else if (u == uSdM.W_mc)
                t = uSdM_Type.undefined;
            else if (u == uSdM.mqK_W)
                t = uSdM_Type.undefined;
            else if (u == uSdM.gradoc)
                t = uSdM_Type.temperatura;
            else if (u == uSdM.gradoK)
                t = uSdM_Type.temperatura;
            else if (u == uSdM.gradoF)
                t = uSdM_Type.temperatura;
            else if (u == uSdM.litri_h)
                t = uSdM_Type.portata;
            else if (u == uSdM.litri_min)
                t = uSdM_Type.portata;
            else if (u == uSdM.mm_h)
                t = uSdM_Type.intensità;
            else if (u == uSdM.mmH2O_m)
                t = uSdM_Type.perdita_carico;

            else if (u == uSdM.kcal_h)
                t = uSdM_Type.potenza;

            else if (u == uSdM.W)
                t = uSdM_Type.potenza;

            else if (u == uSdM.kW)
                t = uSdM_Type.potenza;

            else if (u == uSdM.kPa)
                t = uSdM_Type.pressione;

            else if (u == uSdM.MPa)
                t = uSdM_Type.pressione;
            else if (u == uSdM.N_mmq || u == uSdM.Pa || u == uSdM.mbar || u == uSdM.kg_cmq)
                t = uSdM_Type.pressione;
            else if (u == uSdM.mca)
                t = uSdM_Type.pressioni;
            else if (u == uSdM.mc)
                t = uSdM_Type.mc;
            else if (u == uSdM.g)
                t = uSdM_Type.angolo;
            // The result is undefined both for units with no category and for units that are
            // simply not listed.
            return t;
        }

        /// <summary>
        /// Converte una lunghezza in istanza di micro unità
        /// </summary>
        /// <param name="uIn"></param>
        /// <param name="uOut"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double Convert(uSdM_L uIn, uSdM_L uOut, double value)
        {
            // The enum member's integer value is used directly as the index into _convL.
            short iIn = System.Convert.ToInt16(uIn);
            short iOut = System.Convert.ToInt16(uOut);
            // An out-of-range enum value gives 0 instead of an exception. Valid indexes are 0 to
            // 7, matching the eight entries of _convL.
            if (iIn < 0 || iIn > 7 || iOut < 0 || iOut > 7)
                return 0;
            else
                return _convL[iIn] / _convL[iOut] * value;
        }

        /// <summary>
        /// Converts areas by squaring the length factors. For example 1 mq to cmq gives 1000² / 10²
        /// = 10,000.
        /// </summary>
        public static double Convert(uSdM_S uIn, uSdM_S uOut, double value)
        {
            short iIn = System.Convert.ToInt16(uIn);
            short iOut = System.Convert.ToInt16(uOut);
            // The area enum also has eight members, and their order lines up with _convL, so the
            // same 0 to 7 bounds apply.
            if (iIn < 0 || iIn > 7 || iOut < 0 || iOut > 7)
                return 0;
            else
                return Math.Pow(_convL[iIn], 2.0) / Math.Pow(_convL[iOut], 2.0) * value;
        }

        /// <summary>
        /// Bounds come from the label array, so they follow the size of _unitàV.
        /// </summary>
        public static double Convert(uSdM_V uIn, uSdM_V uOut, double value)
        {
            short iIn = System.Convert.ToInt16(uIn);
            short iOut = System.Convert.ToInt16(uOut);
            // Indexes outside 0 to _unitàV.Length - 1 return 0.
            if (iIn < 0 || iIn > _unitàV.Length - 1 || iOut < 0 || iOut > _unitàV.Length - 1)
                return 0;
            else
                return _convV[iIn] / _convV[iOut] * value;
        }

        /// <summary>
        /// Converts by dividing gram factors, for example 1 t to kg gives 1,000,000 / 1000 = 1000.
        /// </summary>
        public static double Convert(uSdM_M uIn, uSdM_M uOut, double value)
        {
            short iIn = System.Convert.ToInt16(uIn);
            short iOut = System.Convert.ToInt16(uOut);
            // The bound 6 allows index 6, but _convM has only six entries (0 to 5). Enum values
            // above 5 exist only through a cast.
            if (iIn < 0 || iIn > 6 || iOut < 0 || iOut > 6)
                return 0;
            else
                return _convM[iIn] / _convM[iOut] * value;
        }

        /// <summary>
        /// Because _convE stores amounts per joule, dividing source by target multiplies in the
        /// opposite direction from the length table.
        /// </summary>
        public static double Convert(uSdM_E uIn, uSdM_E uOut, double value)
        {
            short iIn = System.Convert.ToInt16(uIn);
            short iOut = System.Convert.ToInt16(uOut);
            if (iIn < 0 || iIn > 6 || iOut < 0 || iOut > 6)
                return 0;
            else
                return _convE[iIn] / _convE[iOut] * value;
        }

        /// <summary>
        /// The bound check allows index 10 although _convP has entries 0 to 9.
        /// </summary>
        public static double Convert(uSdM_P uIn, uSdM_P uOut, double value)
        {
            short length = 10;
            short iIn = System.Convert.ToInt16(uIn);
            short iOut = System.Convert.ToInt16(uOut);
            if (iIn < 0 || iIn > length || iOut < 0 || iOut > length)
                return 0;
            else
                return _convP[iIn] / _convP[iOut] * value;
        }

        /// <summary>
        /// Ritorna l'unità di misura lineare da una stringa
        /// </summary>
        /// <param name="sdmL">Stringa</param>
        /// <returns></returns>
        public static uSdM_L getSdM_L(string sdmL)
        {
            // Matching is exact and case-sensitive. Unrecognised text returns mm, and a null
            // argument throws.
            if (sdmL.Equals("mm"))
                return uSdM_L.mm;
            else if (sdmL.Equals("cm"))
                return uSdM_L.cm;
            else if (sdmL.Equals("m"))
                return uSdM_L.m;
            else if (sdmL.Equals("km"))
                return uSdM_L.km;
            else if (sdmL.Equals("inch"))
                return uSdM_L.inch;
            else if (sdmL.Equals("ft"))
                return uSdM_L.ft;
            else if (sdmL.Equals("yd"))
                return uSdM_L.yd;
            else if (sdmL.Equals("mi"))
                return uSdM_L.mi;
            else
                return uSdM_L.mm;
        }

        /// <summary>
        /// Ritorna l'unità di misura di una superficie da una stringa
        /// </summary>
        /// <param name="sdmS">Stringa</param>
        /// <returns></returns>
        public static uSdM_S getSdM_S(string sdmS)
        {
            // Unrecognised text falls back to mmq.
            if (sdmS.Equals("mmq"))
                return uSdM_S.mmq;
            else if (sdmS.Equals("cmq"))
                return uSdM_S.cmq;
            else if (sdmS.Equals("mq"))
                return uSdM_S.mq;
            else if (sdmS.Equals("kmq"))
                return uSdM_S.kmq;
            else if (sdmS.Equals("inchsq"))
                return uSdM_S.inchsq;
            else if (sdmS.Equals("ftsq"))
                return uSdM_S.ftsq;
            else if (sdmS.Equals("ydsq"))
                return uSdM_S.ydsq;
            else if (sdmS.Equals("misq"))
                return uSdM_S.misq;
            else
                return uSdM_S.mmq;
        }

        /// <summary>
        /// Ritorna l'unità di misura di un volume da una stringa
        /// </summary>
        /// <param name="sdmV">Stringa</param>
        /// <returns></returns>
        public static uSdM_V getSdM_V(string sdmV)
        {
            // Unrecognised text falls back to cmc.
            if (sdmV.Equals("cmc"))
                return uSdM_V.cmc;
            else if (sdmV.Equals("cu in"))
                return uSdM_V.cu_in;
            else if (sdmV.Equals("dmc"))
                return uSdM_V.dmc;
            else if (sdmV.Equals("cu ft"))
                return uSdM_V.cu_ft;
            else if (sdmV.Equals("cu yd"))
                return uSdM_V.cu_yd;
            else if (sdmV.Equals("mc"))
                return uSdM_V.mc;
            else
                return uSdM_V.cmc;
        }

        /// <summary>
        /// Ritorna l'unità di misura di una massa da una stringa
        /// </summary>
        /// <param name="sdmM">Stringa</param>
        /// <returns></returns>
        public static uSdM_M getSdM_M(string sdmM)
        {
            // Unrecognised text falls back to g.
            if (sdmM.Equals("g"))
                return uSdM_M.g;
            else if (sdmM.Equals("N"))
                return uSdM_M.N;
            else if (sdmM.Equals("kg"))
                return uSdM_M.kg;
            else if (sdmM.Equals("daN"))
                return uSdM_M.daN;
            else if (sdmM.Equals("kN"))
                return uSdM_M.kN;
            else if (sdmM.Equals("t"))
                return uSdM_M.t;
            else
                return uSdM_M.g;
        }
        /// <summary>
        /// Return a measure unit from string
        /// </summary>
        public static uSdM_E getSdM_E(string sdmE)
        {
            // Unrecognised text falls back to J.
            if (sdmE.Equals("J"))
                return uSdM_E.J;
            else if (sdmE.Equals("kJ"))
                return uSdM_E.kJ;
            else if (sdmE.Equals("MJ"))
                return uSdM_E.MJ;
            else if (sdmE.Equals("Wh"))
                return uSdM_E.Wh;
            else if (sdmE.Equals("kWh"))
                return uSdM_E.kWh;
            else if (sdmE.Equals("cal"))
                return uSdM_E.cal;
            else if (sdmE.Equals("kcal"))
                return uSdM_E.kcal;
            else
                return uSdM_E.J;
        }
        /// <summary>
        /// Torna la tabella di conversione di una quantità, cioè tutti i valori riferiti
        /// </summary>
        /// <param name="ut">Tipo di unità di misura</param>
        /// <param name="u">Unità di misura</param>
        /// <param name="value">Valore</param>
        /// <returns></returns>
        public static string getConversionTable(uSdM_Type ut, uSdM u, double value)
        {
            // For lengths, one line is written for each label in _unitàL. Any other category
            // writes a single "unit value" line with up to four decimals.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            if (ut == uSdM_Type.lunghezza)
            {
                // Every label must parse as a uSdM member, ignoring case. A label with no matching
                // member, such as "inch" vs "in", throws from Enum.Parse if it is missing.
                for (int i = 1; i <= _unitàL.Length; i++)
                {
                    // The general Convert(uSdM, ...) is used here, so pairs it does not list are
                    // written unconverted.
                    uSdM uOut = (uSdM)Enum.Parse(typeof(uSdM), _unitàL[i - 1], true);
                    double val = Convert(u, uOut, value);
                    sb.AppendLine(val.ToString() + " " + _unitàL[i - 1]);
                }
            }
            else
                sb.AppendLine(u.ToString() + " " + value.ToString("0.####"));
            return sb.ToString();
        }

        /// <summary>
        /// Finds a length unit by substring. Longer symbols are tested before those they contain:
        /// "mm" and "km" before "m", and "mi" before "m". Moving "m" earlier would capture them.
        /// The default def is returned when nothing matches.
        /// </summary>
        public static uSdM_L findUnitL(string source, uSdM_L def)
        {
            // A null source throws.
            if (source.Contains("mm"))
                return uSdM_L.mm;
            else if (source.Contains("cm"))
                return uSdM_L.cm;
            else if (source.Contains("km"))
                return uSdM_L.km;
            else if (source.Contains("mi"))
                return uSdM_L.mi;
            else if (source.Contains("m"))
                return uSdM_L.m;
            else if (source.Contains("inch"))
                return uSdM_L.inch;
            else if (source.Contains("ft"))
                return uSdM_L.ft;
            else if (source.Contains("yd"))
                return uSdM_L.yd;
            else
                return def;
        }
        #endregion
    }
}
