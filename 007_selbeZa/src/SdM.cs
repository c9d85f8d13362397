/*
 * Unit-of-measure support. Convert(uSdM, uSdM) covers a fixed list of unit pairs. The per-quantity
 * enums (uSdM_L, uSdM_S, uSdM_V, uSdM_M, uSdM_E, uSdM_P) use factor tables instead: result =
 * conv[in] / conv[out] × value, where the enum's integer value indexes the table, so the enum
 * order and the table order must agree. getString and getType give a bracketed label and a
 * quantity category for uSdM. The getSdM_* methods and findUnitL turn text into the per-quantity
 * enums, and getConversionTable lists a length in every unit named in _unitàL.
 */
using System;

namespace selbeZa
{
    public static class SdM
    {
        public static string[] _unitàL = new string[] { "mm", "cm", "inch", "ft", "yd", "m", "km", "mi" };
        /// <summary>
        /// Millimetres per unit, in the same order as _unitàL; for example, 1 mi = 1 609 344 mm.
        /// </summary>
        public static double[] _convL = new double[] { 1, 10, 25.4, 304.8, 914.4, 1000, 1000000, 1609344 };
        public static string[] _unitàS = new string[] { "mmq", "cmq", "mq", "kmq", "inchsq", "ftsq", "ydsq", "misq" };
        public static string[] _unitàV = new string[] { "cmc", "cu in", "dmc", "cu ft", "cu yd", "mc" };
        /// <summary>
        /// Factors relative to cmc, whose factor is 1; cubic inch, foot and yard are 2.54³, 30.48³
        /// and 91.44³ cm³.
        /// </summary>
        public static double[] _convV = new double[] { 1, Math.Pow(2.54, 3), 10000, Math.Pow(30.48, 3), Math.Pow(91.44, 3), Math.Pow(100, 3) };
        public static string[] _unitàM = new string[] { "g", "N", "kg", "daN", "kN", "t" };
        /// <summary>
        /// Grams per unit; the force units N, daN and kN are taken as the mass they weigh under
        /// standard gravity, so 1 N ≈ 101.97 g.
        /// </summary>
        public static double[] _convM = new double[] { 1, 101.971621, 1000, 1019.71621, 101971.621, 1000000 };
        public static string[] _unitàE = new string[] { "J", "kJ", "MJ", "Wh", "kWh", "cal", "kcal" };
        public static double[] _convE = new double[] { 1, 1000, 1000000, 0.000277778, 2.77778e-07, 0.239006, 0.000239006 };
        public static string[] _unitàP = new string[] { "kPa", "MPa", "bar", "kg_cmq", "N_mq", "t_mq", "kN_cmq", "atm", "mca", "mmH20" };
        public static double[] _convP = new double[] { 1, 1000, 1000000, 0.000277778, 2.77778e-07, 0.239006, 0.000239006, 0, 0, 0 };

        /// <summary>
        /// Conversione di unità di misura
        /// </summary>
        public static double Convert(uSdM uIn, uSdM uOut, double value)
        {
            // Only the pairs listed here are converted. Any other pair, including the same unit on
            // both sides or the reverse of a listed pair such as m to cm, returns value unchanged.
            if ((uIn == uSdM.mm) & (uOut == uSdM.cm))
                return value / 10;
            if ((uIn == uSdM.mm) & (uOut == uSdM.m))
                return value / 1000;
            if ((uIn == uSdM.cm) & (uOut == uSdM.m))
                return value / 100;
            if ((uIn == uSdM.cm) & (uOut == uSdM.mm))
                return value * 10;
            if ((uIn == uSdM.m) & (uOut == uSdM.km))
                return value / 1000;
            if ((uIn == uSdM.km) & (uOut == uSdM.m))
                return value * 1000;
            if ((uIn == uSdM.cm) & (uOut == uSdM.ft))
                return value / 30.48;
            if ((uIn == uSdM.cm) & (uOut == uSdM.inch))
                return value / 2.54;
            if ((uIn == uSdM.m) & (uOut == uSdM.yd))
                return value / 0.9144;
            if ((uIn == uSdM.km) & (uOut == uSdM.mi))
                return value / 1.6093;
            if ((uIn == uSdM.mq) & (uOut == uSdM.ftsq))
                return value / 0.09290304;
            if ((uIn == uSdM.mmH2O) & (uOut == uSdM.bar))
                return value * 0.0980665;
            if ((uIn == uSdM.m) & (uOut == uSdM.ft))
                return value / 0.3048;
            return value;
        }

        public static string getString(uSdM u)
        {
            // The enum name is the default label. Names with an underscore or symbol get a
            // readable form below, and every label is wrapped in brackets: kN_m gives "[kN/m]" and
            // mm gives "[mm]".
            string s = u.ToString();
            if (u == uSdM.inch) s = "in";
            else if (u == uSdM.litri_sec) s = "l/s";
            else if (u == uSdM.mc_sec) s = "mc/s";
            else if (u == uSdM.m_sec) s = "m/s";
            else if (u == uSdM.mm_sec) s = "mm/s";
            else if (u == uSdM.mm_gg) s = "mm/gg";
            else if (u == uSdM.km_h) s = "km/h";
            else if (u == uSdM.kg_sec) s = "kg/s";
            else if (u == uSdM.m_s2) s = "m/s^2";

            else if (u == uSdM.kN_m) s = "kN/m";
            else if (u == uSdM.kN_mq) s = "kN/mq";
            else if (u == uSdM.kN_cmq) s = "kN/cmq";
            else if (u == uSdM.kN_cm) s = "kN/cm";
            else if (u == uSdM.kN_mmq) s = "kN/mmq";
            else if (u == uSdM.N_mq) s = "N/mq";
            else if (u == uSdM.kN_mc) s = "kN/mc";
            else if (u == uSdM.kg_mc) s = "kg/mc";
            else if (u == uSdM.grado_sg) s = "°";
            else if (u == uSdM.grado_sd) s = "°d";
            else if (u == uSdM.grado_c) s = "°c";
            else if (u == uSdM.rad) s = "rad";
            else if (u == uSdM.kg_m) s = "kg/m";
            else if (u == uSdM.kg_mq) s = "kg/mq";
            else if (u == uSdM.t_mq) s = "t/mq";
            else if (u == uSdM.daN_mq) s = "daN/mq";
            else if (u == uSdM.W_mK) s = "W/mK";
            else if (u == uSdM.W_mq) s = "W/mq";
            else if (u == uSdM.W_mc) s = "W/mc";
            else if (u == uSdM.mqK_W) s = "mqK/W";
            else if (u == uSdM.gradoc) s = "°C";
            else if (u == uSdM.gradoK) s = "°K";
            else if (u == uSdM.gradoF) s = "°F";
            else if (u == uSdM.litri_h) s = "litri/h";
            else if (u == uSdM.litri_min) s = "litri/min";
            else if (u == uSdM.mm_h) s = "mm/h";
            else if (u == uSdM.mc_h) s = "mc/h";
            else if (u == uSdM.mmH2O_m) s = "mmH2O/m";
            else if (u == uSdM.cm4) s = "cm^4";
            else if (u == uSdM.cm3) s = "cm^3";
            else if (u == uSdM.kPa_m) s = "kPa/m";
            else if (u == uSdM.litri_sec_ha) s = "l/s/ha";
            else if (u == uSdM.cf) s = "cubic feet";
            else if (u == uSdM.kJ_mc) s = "kJ/mc";
            else if (u == uSdM.mq_sec) s = "mq/sec";
            else if (u == uSdM.V) s = "volt";
            else if (u == uSdM.Hz) s = "herz";
            else if (u == uSdM.amp) s = "ampere";
            else if (u == uSdM.mc_ha) s = "mc/ha";
            else if (u == uSdM.kcal_h) s = "kcal/h";
            else if (u == uSdM.MJ_mq) s = "MJ/mq";
            return "[" + s + "]";
        }

        /// <summary>
        /// Ritorna il tipo di grandezza
        /// </summary>
        public static uSdM_Type getType(uSdM u)
        {
            // Units not named below, and some that are (kg_sec, kg_m, the W_ units), report
            // undefined.
            uSdM_Type t = uSdM_Type.undefined;
            if (u == uSdM.inch) t = uSdM_Type.lunghezza;
            else if (u == uSdM.mm) t = uSdM_Type.lunghezza;
            else if (u == uSdM.cm) t = uSdM_Type.lunghezza;
            else if (u == uSdM.m) t = uSdM_Type.lunghezza;
            else if (u == uSdM.litri_sec) t = uSdM_Type.portata;
            else if (u == uSdM.mc_sec) t = uSdM_Type.portata;
            else if (u == uSdM.m_sec) t = uSdM_Type.velocità;
            else if (u == uSdM.kg_sec) t = uSdM_Type.undefined;
            else if (u == uSdM.m_s2) t = uSdM_Type.undefined;
            else if (u == uSdM.kN_m) t = uSdM_Type.carico;
            else if (u == uSdM.kN_mq) t = uSdM_Type.pressione;
            else if (u == uSdM.kN_cmq) t = uSdM_Type.pressione;
            else if (u == uSdM.N_mq) t = uSdM_Type.pressione;
            else if (u == uSdM.kN_mc) t = uSdM_Type.densità;
            else if (u == uSdM.kg_mc) t = uSdM_Type.densità;
            else if (u == uSdM.grado_sg) t = uSdM_Type.angolo;
            else if (u == uSdM.grado_sd) t = uSdM_Type.angolo;
            else if (u == uSdM.grado_c) t = uSdM_Type.angolo;
            else if (u == uSdM.rad) t = uSdM_Type.angolo;
            else if (u == uSdM.kg_m) t = uSdM_Type.undefined;
            else if (u == uSdM.kg_mq) t = uSdM_Type.pressione;
            else if (u == uSdM.t_mq) t = uSdM_Type.pressione;
            else if (u == uSdM.daN_mq) t = uSdM_Type.pressione;
            else if (u == uSdM.W_mK) t = uSdM_Type.undefined;
            else if (u == uSdM.W_mq) t = uSdM_Type.undefined;
            else if (u == uSdM.W_mc) t = uSdM_Type.undefined;
            else if (u == uSdM.mqK_W) t = uSdM_Type.undefined;
            else if (u == uSdM.gradoc) t = uSdM_Type.temperatura;
            else if (u == uSdM.gradoK) t = uSdM_Type.temperatura;
            else if (u == uSdM.gradoF) t = uSdM_Type.temperatura;
            else if (u == uSdM.litri_h) t = uSdM_Type.portata;
            else if (u == uSdM.litri_min) t = uSdM_Type.portata;
            else if (u == uSdM.mm_h) t = uSdM_Type.intensità;
            else if (u == uSdM.mmH2O_m) t = uSdM_Type.perdita_carico;
            else if (u == uSdM.kcal_h) t = uSdM_Type.potenza;
            else if (u == uSdM.W) t = uSdM_Type.potenza;
            else if (u == uSdM.kW) t = uSdM_Type.potenza;
            else if (u == uSdM.kPa) t = uSdM_Type.pressione;
            else if (u == uSdM.MPa) t = uSdM_Type.pressione;
            return t;
        }

        public static double Convert(uSdM_L uIn, uSdM_L uOut, double value)
        {
            int i = System.Convert.ToInt16(uIn);
            int o = System.Convert.ToInt16(uOut);
            // An index outside the eight table entries returns 0, not the input value. Example: 2
            // ft to inch is 304.8 / 25.4 × 2 = 24.
            if (i < 0 || i > 7 || o < 0 || o > 7) return 0;
            return _convL[i] / _convL[o] * value;
        }



        public static double Convert(uSdM_S uIn, uSdM_S uOut, double value)
        {
            int i = System.Convert.ToInt16(uIn);
            int o = System.Convert.ToInt16(uOut);
            if (i < 0 || i > 7 || o < 0 || o > 7) return 0;
            // Squares the length factor at the same index as the surface enum, so position i in
            // uSdM_S is scaled by _convL[i]².
            double uscita = Math.Pow(_convL[i], 2) / Math.Pow(_convL[o], 2) * value;
            return uscita;
        }


        public static double Convert(uSdM_V uIn, uSdM_V uOut, double value)
        {
            int i = System.Convert.ToInt16(uIn);
            int o = System.Convert.ToInt16(uOut);
            // The bounds come from the name table, which has as many entries as _convV.
            if (i < 0 || i > _unitàV.Length - 1 || o < 0 || o > _unitàV.Length - 1) return 0;
            double uscita = _convV[i] / _convV[o] * value;
            return uscita;
        }

        public static double Convert(uSdM_M uIn, uSdM_M uOut, double value)
        {
            int i = System.Convert.ToInt16(uIn);
            int o = System.Convert.ToInt16(uOut);
            if (i < 0 || i > 6 || o < 0 || o > 6) return 0;
            double uscita = _convM[i] / _convM[o] * value;
            return uscita;
        }

        public static double Convert(uSdM_E uIn, uSdM_E uOut, double value)
        {
            int i = System.Convert.ToInt16(uIn);
            int o = System.Convert.ToInt16(uOut);
            if (i < 0 || i > 6 || o < 0 || o > 6) return 0;
            double uscita = _convE[i] / _convE[o] * value;
            return uscita;
        }

        public static double Convert(uSdM_P uIn, uSdM_P uOut, double value)
        {
            int len = 10;
            int i = System.Convert.ToInt16(uIn);
            int o = System.Convert.ToInt16(uOut);
            if (i < 0 || i > len || o < 0 || o > len) return 0;
            double uscita = _convP[i] / _convP[o] * value;
            return uscita;
        }

        public static uSdM_L getSdM_L(string sdmL)
        {
            // Matching is exact and case-sensitive; unknown text falls back to the first unit of
            // the enum (mm here), as in each getSdM_* method.
            if (sdmL.Equals("mm")) return uSdM_L.mm;
            if (sdmL.Equals("cm")) return uSdM_L.cm;
            if (sdmL.Equals("m")) return uSdM_L.m;
            if (sdmL.Equals("km")) return uSdM_L.km;
            if (sdmL.Equals("inch")) return uSdM_L.inch;
            if (sdmL.Equals("ft")) return uSdM_L.ft;
            if (sdmL.Equals("yd")) return uSdM_L.yd;
            if (sdmL.Equals("mi")) return uSdM_L.mi;
            return uSdM_L.mm;
        }

        public static uSdM_S getSdM_S(string sdmS)
        {
            if (sdmS.Equals("mmq")) return uSdM_S.mmq;
            if (sdmS.Equals("cmq")) return uSdM_S.cmq;
            if (sdmS.Equals("mq")) return uSdM_S.mq;
            if (sdmS.Equals("kmq")) return uSdM_S.kmq;
            if (sdmS.Equals("inchsq")) return uSdM_S.inchsq;
            if (sdmS.Equals("ftsq")) return uSdM_S.ftsq;
            if (sdmS.Equals("ydsq")) return uSdM_S.ydsq;
            if (sdmS.Equals("misq")) return uSdM_S.misq;
            return uSdM_S.mmq;
        }

        public static uSdM_V getSdM_V(string sdmV)
        {
            if (sdmV.Equals("cmc")) return uSdM_V.cmc;
            if (sdmV.Equals("cu in")) return uSdM_V.cu_in;
            if (sdmV.Equals("dmc")) return uSdM_V.dmc;
            if (sdmV.Equals("cu ft")) return uSdM_V.cu_ft;
            if (sdmV.Equals("cu yd")) return uSdM_V.cu_yd;
            if (sdmV.Equals("mc")) return uSdM_V.mc;
            return uSdM_V.cmc;
        }

        public static uSdM_M getSdM_M(string sdmM)
        {
            if (sdmM.Equals("g")) return uSdM_M.g;
            if (sdmM.Equals("N")) return uSdM_M.N;
            if (sdmM.Equals("kg")) return uSdM_M.kg;
            if (sdmM.Equals("daN")) return uSdM_M.daN;
            if (sdmM.Equals("kN")) return uSdM_M.kN;
            if (sdmM.Equals("t")) return uSdM_M.t;
            return uSdM_M.g;
        }

        public static uSdM_E getSdM_E(string sdmE)
        {
            if (sdmE.Equals("J")) return uSdM_E.J;
            if (sdmE.Equals("kJ")) return uSdM_E.kJ;
            if (sdmE.Equals("MJ")) return uSdM_E.MJ;
            if (sdmE.Equals("Wh")) return uSdM_E.Wh;
            if (sdmE.Equals("kWh")) return uSdM_E.kWh;
            if (sdmE.Equals("cal")) return uSdM_E.cal;
            if (sdmE.Equals("kcal")) return uSdM_E.kcal;
            return uSdM_E.J;
        }

        public static string getConversionTable(uSdM_Type ut, uSdM u, double value)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            if (ut == uSdM_Type.lunghezza)
            {
                for (int i = 1; i <= _unitàL.Length; i++)
                {
                    // Each length name is parsed into the general uSdM enum ignoring case, and
                    // then converted with the pairwise Convert. Pairs not listed there print the
                    // input value unchanged beside the new unit's name.
                    uSdM uTemp = (uSdM)Enum.Parse(typeof(uSdM), _unitàL[i - 1], true);
                    double val = Convert(u, uTemp, value);
                    sb.AppendLine(val + " " + _unitàL[i - 1]);
                }
            }
            else sb.AppendLine(u + " " + value.ToString("0.####"));

            return sb.ToString();
        }


        public static uSdM_L findUnitL(string source, uSdM_L def)
        {
            // Checks run in this order so that longer names win over the bare "m" they contain:
            // "mm/s" gives mm, "km/h" gives km and "mi" gives mi. Only text with none of these
            // falls back to def, and the match is case-sensitive.
            if (source.Contains("mm")) return uSdM_L.mm;
            if (source.Contains("cm")) return uSdM_L.cm;
            if (source.Contains("km")) return uSdM_L.km;
            if (source.Contains("inch")) return uSdM_L.inch;
            if (source.Contains("ft")) return uSdM_L.ft;
            if (source.Contains("yd")) return uSdM_L.yd;
            if (source.Contains("mi")) return uSdM_L.mi;
            if (source.Contains("m")) return uSdM_L.m;
            return def;
        }
    }
}
