/*
 * Builds editable coefficient tables from fixed defaults, and computes seismic spectra, snow loads
 * and wind pressures from input fields. Each table has three parts: a getTable method parses a
 * whitespace, comma or semicolon separated string into a DataTable, a getData method turns the
 * table back into that string, and a getPrint method makes readable text. Sisma holds all its
 * state in static fields, so calc must run before Se, Sve or the derived fields are read. Neve and
 * Vento are instance classes: set their public fields, call calc, then read results or call the
 * pressure methods.
 */
using System;
using System.Data;
using System.Globalization;

namespace selbeZa
{
    /// <summary>
    /// Static holder for the coefficient tables, shared option lists and the three load
    /// calculators; it keeps no per-instance state.
    /// </summary>
    public static class NTC08
    {
        /// <summary>
        /// Returns a 12-row table with three coefficients per category, filled from the defaults
        /// below or from a 36-number string, and returns null on any other count. data must not be
        /// null, because Equals is called on it.
        /// </summary>
        public static DataTable getTableTab2_5_I(string data)
        {
            // The column order is fixed: the getData and getPrint methods read the columns by
            // index 0 to 3.
            DataTable dtmo = new DataTable("tab2_5_I");
            dtmo.Columns.Add("Descrizione", typeof(string));
            dtmo.Columns.Add("Psi0i", typeof(double));
            dtmo.Columns.Add("Psi1i", typeof(double));
            dtmo.Columns.Add("Psi2i", typeof(double));

            // Row labels, one for each row of the Psi array; both arrays must keep the same order
            // and length 12.
            string[] Des = {
                "Categoria A Ambienti ad uso residenziale",
                "Categoria B Uffici",
                "Categoria C Ambienti suscettibili di affollamento",
                "Categoria D Ambienti ad uso commerciale",
                "Categoria E Biblioteche, archivi, magazzini e ambienti ad uso industriale",
                "Categoria F Rimesse e parcheggi (per autoveicoli di peso ≤ 30 kN)",
                "Categoria G Rimesse e parcheggi (per autoveicoli di peso > 30 kN)",
                "Categoria H Coperture",
                "Vento",
                "Neve (a quota ≤ 1000 m s.l.m.)",
                "Neve (a quota > 1000 m s.l.m.)",
                "Variazioni termiche",
            };
            // Default coefficients, one row per label, holding the three values in column order.
            double[,] Psi = {
                {0.7, 0.5, 0.3},
                {0.7, 0.5, 0.3},
                {0.7, 0.7, 0.6},
                {0.7, 0.7, 0.6},
                {1.0, 0.9, 0.8},
                {0.7, 0.7, 0.6},
                {0.7, 0.5, 0.3},
                {0.0, 0.0, 0.0},
                {0.6, 0.2, 0.0},
                {0.5, 0.2, 0},
                {0.7, 0.5, 0.2},
                {0.6, 0.5, 0}
            };
            // An empty string keeps the defaults; any other string must supply every value.
            if (!data.Equals(""))
            {
                // Comma is a separator, so numbers must use a dot decimal point: "0,7" splits into
                // the two tokens "0" and "7" and changes the count.
                string[] split = data.Split(new Char[] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
                // Values are read row by row, three per row, so token k goes to row k/3 and column
                // k%3, e.g. token 7 becomes row 2, column 1.
                if (split != null && split.Length == 36)
                {
                    for (int i = 1; i <= 12; i++)
                    {
                        Psi[i - 1, 0] = Convert.ToDouble(split[(i - 1) * 3], CultureInfo.InvariantCulture);
                        Psi[i - 1, 1] = Convert.ToDouble(split[(i - 1) * 3 + 1], CultureInfo.InvariantCulture);
                        Psi[i - 1, 2] = Convert.ToDouble(split[(i - 1) * 3 + 2], CultureInfo.InvariantCulture);
                    }
                }
                else
                {
                    // A wrong token count gives null, not the defaults, so callers must check the
                    // result.
                    return null;
                }
            }
            for (int i = 1; i <= 12; i++)
            {
                dtmo.Rows.Add(Des[i - 1], Psi[i - 1, 0], Psi[i - 1, 1], Psi[i - 1, 2]);
            }
            return dtmo;
        }
        /// <summary>
        /// Writes the 36 coefficients as space separated invariant-culture numbers, in the same
        /// row-major order that getTableTab2_5_I reads, so the output parses back to the same
        /// values. The table must have at least 12 rows.
        /// </summary>
        public static string getDataTab2_5_I(DataTable data)
        {
            string ss = "";
            for (int i = 1; i <= 12; i++)
            {
                // Invariant culture keeps the decimal point a dot, because a comma would be read
                // as a separator when the string is parsed again.
                ss += Convert.ToString(data.Rows[i - 1][1], CultureInfo.InvariantCulture) + " " + Convert.ToString(data.Rows[i - 1][2], CultureInfo.InvariantCulture) + " " + Convert.ToString(data.Rows[i - 1][3], CultureInfo.InvariantCulture);
                if (i < 12)
                    ss += " ";
            }
            return ss;
        }
        /// <summary>
        /// Makes one text line per row, shaped "label: a,b,c" and ending with a space followed by
        /// "\n\r".
        /// </summary>
        public static string getPrintTab2_5_I(DataTable data)
        {
            string ss = "";
            for (int i = 1; i <= 12; i++)
            {
                ss += data.Rows[i - 1][0] + ": " + Convert.ToString(data.Rows[i - 1][1], CultureInfo.InvariantCulture) + "," + Convert.ToString(data.Rows[i - 1][2], CultureInfo.InvariantCulture) + "," + Convert.ToString(data.Rows[i - 1][3], CultureInfo.InvariantCulture) + " \n\r";
            }
            return ss;
        }
        /// <summary>
        /// Parses and prints in one step; an empty string prints the defaults.
        /// </summary>
        public static string getPrintTab2_5_I(string data)
        {
            return getPrintTab2_5_I(getTableTab2_5_I(data));
        }
        /// <summary>
        /// Same parse rules as getTableTab2_5_I, but with three rows of one factor each, so the
        /// string must hold exactly 3 numbers or the result is null.
        /// </summary>
        public static DataTable getTableTab2_6_I(string data)
        {
            DataTable dtmo = new DataTable("tab2_6_I");
            dtmo.Columns.Add("Descrizione", typeof(string));
            dtmo.Columns.Add("gamma", typeof(double));

            string[] Des = {
                "Carichi permanenti (gammaG1)",
                "Carichi permanenti non strutturali (gammaG2)",
                "Carichi variabili (gammaQi)",
            };
            // Default factors, in the same order as the labels above.
            double[] Psi = {
                1.1,
                1.1,
                1.5,
            };
            // An empty string keeps the defaults; a non-empty string replaces all three values, in
            // order.
            if (!data.Equals(""))
            {
                string[] split = data.Split(new Char[] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
                if (split != null && split.Length == 3)
                {
                    for (int i = 1; i <= 3; i++)
                    {
                        Psi[i - 1] = Convert.ToDouble(split[i - 1], CultureInfo.InvariantCulture);
                    }
                }
                else
                {
                    return null;
                }
            }
            for (int i = 1; i <= 3; i++)
            {
                dtmo.Rows.Add(Des[i - 1], Psi[i - 1]);
            }
            return dtmo;
        }
        /// <summary>
        /// Inverse of getTableTab2_6_I: three space separated invariant-culture numbers.
        /// </summary>
        public static string getDataTab2_6_I(DataTable data)
        {
            string ss = "";
            for (int i = 1; i <= 3; i++)
            {
                ss += Convert.ToString(data.Rows[i - 1][1], CultureInfo.InvariantCulture);
                if (i < 3)
                    ss += " ";
            }
            return ss;
        }
        /// <summary>
        /// One "label=value" line per row, each ending with " \n\r".
        /// </summary>
        public static string getPrintTab2_6_I(DataTable data)
        {
            string ss = "";
            for (int i = 1; i <= 3; i++)
            {
                ss += data.Rows[i - 1][0] + "=" + Convert.ToString(data.Rows[i - 1][1], CultureInfo.InvariantCulture) + " \n\r";
            }
            return ss;
        }
        public static string getPrintTab2_6_I(string data)
        {
            return getPrintTab2_6_I(getTableTab2_6_I(data));
        }
        /// <summary>
        /// Six-row table of one factor per material or state; the string form must hold exactly 6
        /// numbers, empty keeps the defaults and any other count gives null.
        /// </summary>
        public static DataTable getTableTab4_4_III(string data)
        {
            DataTable dtmo = new DataTable("tab4_4_III");
            dtmo.Columns.Add("Descrizione", typeof(string));
            dtmo.Columns.Add("gamma", typeof(double));

            string[] Des = {
                "Legno massiccio (SLU)",
                "Legno Lamellare incollato (SLU)",
                "Pannelli di particelle o di fibre (SLU)",
                "Compensato, pannelli di scaglie orientate (SLU)",
                "Unioni (SLU)",
                "SLE",
            };
            // Default factors, matched by position to the six labels above.
            double[] Cri = {
                1.50,
                1.45,
                1.50,
                1.40,
                1.50,
                1.0
            };
            if (!data.Equals(""))
            {
                string[] split = data.Split(new Char[] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
                if (split != null && split.Length == 6)
                {
                    for (int i = 1; i <= 6; i++)
                    {
                        Cri[i - 1] = Convert.ToDouble(split[i - 1], CultureInfo.InvariantCulture);
                    }
                }
                else
                {
                    return null;
                }
            }
            for (int i = 1; i <= 6; i++)
            {
                dtmo.Rows.Add(Des[i - 1], Cri[i - 1]);
            }
            return dtmo;
        }
        /// <summary>
        /// Inverse of getTableTab4_4_III: six space separated invariant-culture numbers.
        /// </summary>
        public static string getDataTab4_4_III(DataTable data)
        {
            string ss = "";
            for (int i = 1; i <= 6; i++)
            {
                ss += Convert.ToString(data.Rows[i - 1][1], CultureInfo.InvariantCulture);
                if (i < 6)
                    ss += " ";
            }
            return ss;
        }
        /// <summary>
        /// One "label=value" line per row, in the fixed row order.
        /// </summary>
        public static string getPrintTab4_4_III(DataTable data)
        {
            string ss = "";
            for (int i = 1; i <= 6; i++)
            {
                ss += data.Rows[i - 1][0] + "=" + Convert.ToString(data.Rows[i - 1][1], CultureInfo.InvariantCulture) + " \n\r";
            }
            return ss;
        }
        public static string getPrintTab4_4_III(string data)
        {
            return getPrintTab4_4_III(getTableTab4_4_III(data));
        }

        public static string località = "";

        /// <summary>
        /// Shared option lists; their text is shown as is and is not used in the calculations in
        /// this class.
        /// </summary>
        public static string[] _ListofCombinazioniSL = { "Quasi permanente", "Frequente", "Rara", "Ultima", "Ultima sismica" };
        public static string[] _ListofCombinazioniTA = { "Tensioni ammissibili" };
        public static string[] _ListofTipoAmbiente = { "ordinario", "aggressivo", "molto aggressivo" };
        public static string[] _ListofTipoArmatura = { "sensibile", "poco sensibile" };
        public static string[] _ListofClasseServizio = { "1: T=20°C U<65%", "2: U>85% poche settim.", "3: U>85%" };
        public static string[] _ListofDurataCarico = { "Permanente", "Lunga", "Media", "Breve", "Istantanea" };


        /// <summary>
        /// Seismic calculator with only static members: one global state shared by all callers. Set
        /// ag, Tc_star, Fo, suolo and topografia, then call calc before reading S, Tc, Tb, Td, Kh
        /// or Kv, or calling Se or Sve.
        /// </summary>
        public class Sisma
        {
            /// <summary>
            /// Gravity used to turn ag into a fraction of g in every formula below.
            /// </summary>
            public const double const_g = 9.81;
            /// <summary>
            /// Index order matters for _ListofStatiLimite and _ListofClasseUso: getVPr and getCu
            /// compare their input with these entries by position.
            /// </summary>
            public static string[] _ListofCatSuolo = { "A", "B", "C", "D", "E", "S1", "S2" };
            public static string[] _ListofTopografia = { "T1", "T2", "T3", "T4" };
            public static string[] _ListofTipoCostruzione = { "Opere provvisorie", "Opere ordinarie,opere infrastrutturali di ordinaria importanza", "Grandi opere di importanza strategica" };
            public static string[] _ListofClasseUso = { "Presenza occasionale di persone", "Normali affollamenti,industrie non pericolose", "Affollamenti significativi,industrie pericolose", "Opere strategiche,industrie molto pericolose" };
            public static string[] _ListofStatiLimite = { "SLO", "SLD", "SLV", "SLC" };
            public static string[] _ListofTipoStruttura = { "Telaio cemento armato", "Telaio acciaio", "Altro" };

            /// <summary>
            /// ag is compared with const_g in the formulas, so it is an acceleration in the same
            /// units as 9.81.
            /// </summary>
            public static double ag = 0.15;
            public static double Tc_star = 0.0;
            public static string suolo = "A";
            public static string topografia = "T1";

            /// <summary>
            /// The fields from here down are outputs of calc, apart from eta, Fo, the vertical
            /// constants and rKvKh, which calc reads but never sets.
            /// </summary>
            public static double Ss = 1.0;
            public static double St = 1.0;
            /// <summary>
            /// Static initializers run once, when the type is first used, so S, agmax, Tc, Tb, Td
            /// and amax hold their startup values (Tc and Tb are 0 because Tc_star is 0) until calc
            /// runs. calc never updates agmax.
            /// </summary>
            public static double S = Ss * St;
            public static double eta = 1.0;
            public static double agmax = ag * S * eta;
            public static double Fo = 2.2;
            public static double Cc = 1.0;
            public static double Tc = Cc * Tc_star;
            public static double Tb = Tc / 3.0;
            public static double Td = ((4.0 * ag) / 9.81 + 1.6);
            public static double Ss_v = 1.0;
            public static double Tc_v = 0.15;
            public static double Tb_v = 0.05;
            public static double Td_v = 1.0;
            public static double agg = 0;
            public static double amax = ag * S;
            public static double beta = 0.31;
            public static double Kh = 1.0;
            public static double Kv = 1.0;
            public static double rKvKh = 0.5;
            /// <summary>
            /// Recomputes the amplification factors, corner periods and seismic coefficients from
            /// ag, Fo, Tc_star, suolo and topografia. Results are written to the shared static
            /// fields.
            /// </summary>
            public static void calc()
            {
                // Topography sets St. An unknown code leaves St at its previous value.
                if (topografia.Equals("T1"))
                    St = 1.0;
                else if (topografia.Equals("T2"))
                    St = 1.2;
                else if (topografia.Equals("T3"))
                    St = 1.3;
                else if (topografia.Equals("T4"))
                    St = 1.4;
                // Soil class sets Ss and Cc. Values not matched here (such as "S1" or "S2") leave
                // both at their previous values.
                if (suolo.Equals("A"))
                {
                    Ss = 1.0;
                    Cc = 1.0;
                }
                else if (suolo.Equals("B"))
                {
                    // Ss goes down as ag rises and is clamped to 1.0–1.20. For example, ag=2.0 and
                    // Fo=2.2 give 1.40 − 0.4·2.2·2.0/9.81 = 1.221, which is clamped to 1.20.
                    Ss = 1.40 - 0.40 * Fo * ag / const_g;
                    if (Ss < 1.0) Ss = 1.0;
                    if (Ss > 1.20) Ss = 1.20;
                    // The guard avoids Math.Pow(0, negative), which is infinity. With Tc_star=0.3,
                    // Cc = 1.1·0.3^−0.2 ≈ 1.40.
                    if (Tc_star != 0.0)
                        Cc = 1.10 * Math.Pow(Tc_star, -0.20);
                }
                else if (suolo.Equals("C"))
                {
                    Ss = 1.70 - 0.60 * Fo * ag / const_g;
                    if (Ss < 1.0) Ss = 1.0;
                    if (Ss > 1.50) Ss = 1.50;
                    if (Tc_star != 0.0)
                        Cc = 1.25 * Math.Pow(Tc_star, -0.33);
                }
                else if (suolo.Equals("D"))
                {
                    Ss = 2.40 - 1.50 * Fo * ag / const_g;
                    // Class D is the one branch with a lower bound below 1.0 (0.90).
                    if (Ss < 0.90) Ss = 0.90;
                    if (Ss > 1.80) Ss = 1.80;
                    if (Tc_star != 0.0)
                        Cc = 1.05 * Math.Pow(Tc_star, -0.50);
                }
                else if (suolo.Equals("E"))
                {
                    Ss = 2.00 - 1.10 * Fo * ag / const_g;
                    if (Ss < 1.0) Ss = 1.0;
                    if (Ss > 1.60) Ss = 1.60;
                    if (Tc_star != 0.0)
                        Cc = 1.15 * Math.Pow(Tc_star, -0.40);
                }
                // These values depend on Ss, St and Cc, so they must come after the soil and
                // topography branches.
                S = St * Ss;
                Tc = Cc * Tc_star;
                Tb = Tc / 3.0;
                Td = ((4.0 * ag) / const_g + 1.6);
                amax = ag * S;
                // agg is ag as a fraction of g, used only to pick beta.
                agg = ag / const_g;

                // beta is reset first and then lowered in steps. agg > 0.20 keeps 0.31; 0.10 < agg
                // ≤ 0.20 gives 0.29 on soil A or 0.24 otherwise; agg ≤ 0.10 gives 0.20 or 0.18.
                beta = 0.31;
                if (agg > 0.10 && agg <= 0.20)
                {
                    if (suolo.Equals("A")) beta = 0.29;
                    else beta = 0.24;
                }
                if (agg <= 0.10)
                {
                    if (suolo.Equals("A")) beta = 0.20;
                    else beta = 0.18;
                }
                // Example: ag=2.0 on soil A gives amax=2.0 and agg≈0.204, so beta=0.31 and Kh =
                // 2.0/9.81·0.31 ≈ 0.063. Kv is rKvKh times Kh, 0.032 here.
                Kh = amax / const_g * beta;
                Kv = rKvKh * Kh;
            }
            /// <summary>
            /// Horizontal elastic spectral value at period T, in four ranges split by Tb, Tc and Td
            /// from the last calc. The result has the units of ag.
            /// </summary>
            public static double Se(double T)
            {
                // If T is NaN, no branch below matches and the method returns 0.
                double se = 0f;
                if (T < Tb)
                {
                    // Rising branch, from ag·S at T=0 (the bracket becomes 1/(eta·Fo)) up to the
                    // plateau ag·S·eta·Fo at T=Tb.
                    se = ag * S * eta * Fo * (T / Tb + 1.0 / (eta * Fo) * (1.0 - T / Tb));
                }
                else
                    if (T < Tc)
                {
                    se = ag * S * eta * Fo;
                }
                else
                        if (T < Td)
                {
                    // Falls as 1/T after Tc. At T=Tc it equals the plateau, so the curve is
                    // continuous.
                    se = ag * S * eta * Fo * Tc / T;
                }
                else
                            if (T >= Td)
                {
                    // Falls as 1/T² after Td. It is continuous with the previous range at T=Td.
                    se = ag * S * eta * Fo * Tc * Td / Math.Pow(T, 2.0);
                }
                return se;
            }
            /// <summary>
            /// Vertical spectral value: same shape as Se, but with the fixed corner periods Tb_v,
            /// Tc_v and Td_v and the factor Fov in place of Fo.
            /// </summary>
            public static double Sve(double T)
            {
                double se = 0f;
                // Fov grows with the square root of ag/g. For example, ag=2.0 and Fo=2.2 give
                // 1.35·2.2·√0.204 ≈ 1.34.
                double Fov = 1.35 * Fo * Math.Pow(ag / const_g, 0.50);
                if (T < Tb_v)
                {
                    se = ag * S * eta * Fov * (T / Tb + 1.0 / (eta * Fo) * (1.0 - T / Tb));
                }
                else if (T < Tc_v)
                {
                    se = ag * S * eta * Fov;
                }
                else if (T < Td_v)
                {
                    se = ag * S * eta * Fov * Tc / T;
                }
                else if (T >= Td_v)
                {
                    se = ag * S * eta * Fov * Tc * Td / Math.Pow(T, 2.0);
                }
                return se;
            }
            /// <summary>
            /// Maps a limit-state name, by exact match with _ListofStatiLimite, to a probability.
            /// Any other string returns 0.
            /// </summary>
            public static double getVPr(string StatoLimite)
            {
                if (StatoLimite.Equals(_ListofStatiLimite[0]))
                    return 0.81;
                if (StatoLimite.Equals(_ListofStatiLimite[1]))
                    return 0.63;
                if (StatoLimite.Equals(_ListofStatiLimite[2]))
                    return 0.10;
                if (StatoLimite.Equals(_ListofStatiLimite[3]))
                    return 0.05;
                return 0;
            }
            /// <summary>
            /// Maps a use-class label, by exact match with _ListofClasseUso, to a multiplier.
            /// Unknown labels return 0.
            /// </summary>
            public static double getCu(string ClasseUso)
            {
                if (ClasseUso.Equals(_ListofClasseUso[0]))
                    return 0.7;
                if (ClasseUso.Equals(_ListofClasseUso[1]))
                    return 1.0;
                if (ClasseUso.Equals(_ListofClasseUso[2]))
                    return 1.5;
                if (ClasseUso.Equals(_ListofClasseUso[3]))
                    return 2.0;
                return 0;
            }
            /// <summary>
            /// Return period from a reference period Vr and a probability p, using −Vr/ln(1−p). For
            /// example, Vr=50 and p=0.10 give −50/ln(0.9) ≈ 474.6. p must be in (0,1): p=0 divides
            /// by zero.
            /// </summary>
            public static double getTr(double Vr, double p)
            {
                return -Vr / Math.Log(1.0 - p);
            }
        }
        /// <summary>
        /// Snow-load calculator. Set zona (1–4), esp (1–3), a_s, roof angles and bParapetto, then
        /// call calc to fill qsk, qs and fqs1 to fqs4.
        /// </summary>
        public class Neve
        {
            public static string[] _ListofZona = { "Zona I - Alpina", "Zona I - Mediterranea", "Zona II", "Zona III" };
            public static string[] _ListofCatEsposizione = { "Topografia battuta dai venti", "Topografia normale", "Topografia riparata" };
            public static string[] _ListofTipoCopertura = { "a una falda", "a due falde" };

            /// <summary>
            /// zona and esp are 1-based codes that pick a switch case in calc. A value outside the
            /// cases leaves the dependent field unchanged.
            /// </summary>
            public int zona;
            public double Ce = 1.0;
            public double Ct = 1.0;
            public double alfa = 33.0;
            public double alfa1 = 33.0;
            public double alfa2 = 33.0;
            public double mu = 0.8;
            public double mu2 = 0.8;
            public int esp;
            public double a_s;
            public double qsk;
            public double qs;
            public double qs2;
            public bool bParapetto;
            public int copertura = 1;
            public bool bVento;
            public double fqs1;
            public double fqs2;
            public double fqs3;
            public double fqs4;

            /// <summary>
            /// Zone 1 is the default. esp starts at 0, so Ce keeps its initial 1.0 unless esp is
            /// set.
            /// </summary>
            public Neve()
            {
                zona = 1;
            }
            /// <summary>
            /// Computes the ground snow load qsk from zone and altitude a_s, the exposure factor
            /// Ce, and the shape factors for the main slope and for two slopes.
            /// </summary>
            public void calc()
            {
                switch (zona)
                {
                    case 1:
                        // Flat value up to altitude 200, then quadratic growth. For example, zone
                        // 1 at a_s=728 gives 1.39·(1+1)=2.78.
                        if (a_s <= 200)
                            qsk = 1.50;
                        else
                            qsk = 1.39 * (1 + Math.Pow(a_s / 728.0, 2.0));
                        break;
                    case 2:
                        if (a_s <= 200)
                            qsk = 1.50;
                        else
                            qsk = 1.35 * (1 + Math.Pow(a_s / 602.0, 2.0));
                        break;
                    case 3:
                        if (a_s <= 200)
                            qsk = 1.00;
                        else
                            qsk = 0.85 * (1 + Math.Pow(a_s / 481.0, 2.0));
                        break;
                    case 4:
                        if (a_s <= 200)
                            qsk = 0.60;
                        else
                            qsk = 0.51 * (1 + Math.Pow(a_s / 481.0, 2.0));
                        break;
                }
                // Exposure code: 1 gives 0.90, 2 gives 1.0 and 3 gives 1.10.
                switch (esp)
                {
                    case 1:
                        Ce = 0.90;
                        break;
                    case 2:
                        Ce = 1;
                        break;
                    case 3:
                        Ce = 1.10;
                        break;
                }
                // Shape factor from the slope in degrees: 0.8 up to 30°, falling linearly to 0 at
                // 60°. For example, alfa=45 gives 0.8·15/30 = 0.4.
                if (alfa >= 60.0)
                    mu = 0;
                else if (alfa > 30.0)
                    mu = 0.8 * (60.0 - alfa) / 30.0;
                else
                    mu = 0.8;
                // A parapet forces the full factor whatever the slope.
                if (bParapetto) mu = 0.8;
                qs = mu * qsk * Ce * Ct;

                // mu is reused here: after qs has been taken from alfa, mu is overwritten with the
                // value for alfa1, and fqs1 and fqs3 use that value.
                if (alfa1 >= 60.0)
                    mu = 0;
                else if (alfa1 > 30.0)
                    mu = 0.8 * (60.0 - alfa1) / 30.0;
                else
                    mu = 0.8;
                if (bParapetto) mu = 0.8;
                if (alfa2 >= 60.0)
                    mu2 = 0;
                else if (alfa2 > 30.0)
                    mu2 = 0.8 * (60.0 - alfa2) / 30.0;
                else
                    mu2 = 0.8;
                if (bParapetto) mu2 = 0.8;

                // fqs1 and fqs2 are the full loads on the two slopes; fqs3 and fqs4 are half of
                // each.
                fqs1 = mu * qsk * Ce * Ct;
                fqs2 = mu2 * qsk * Ce * Ct;
                fqs3 = 0.5 * (mu * qsk * Ce * Ct);
                fqs4 = 0.5 * (mu2 * qsk * Ce * Ct);
            }
        }

        /// <summary>
        /// Wind calculator. Set zona, a_s, Tr, cat_Esp and the roof and opening fields, then call
        /// calc to fill vref, vr, kr, z0, zmin, vm, vp and qb. The pressure methods read qb and the
        /// exposure fields, so they must run after calc.
        /// </summary>
        public class Vento
        {
            public static string[] _ListofCatEsposizione = { "I", "II", "III", "IV", "V" };
            public static string[] _ListofTipoCopertura = { "piana", "a falde" };
            public static string[] _ListofTipoAperture = { "costruzione con una parete aperta per meno del 33% della superficie totale",
                                                    "costruzione con una parete sopravento aperta per non meno del 33% della superficie totale",
                                                    "costruzione con una parete sottovento o parallela alla direzione del vento aperta per non meno del 33% della superficie totale",
                                                    "costruzione con due pareti in direzione normale al vento aperte per non meno del 33% della superficie totale"
            };
            public static string[] _ListofTipoRugosità = { "A)", "B)", "C)", "D)" };
            public int zona;
            public double vref0;
            public double a0;
            public double vref;
            public double Tr;
            public double dist_costa;
            public int rugosita;
            public double ka;
            public double a_s;
            public int cat_Esp;
            public double kr;
            public double z0;
            public double zmin;
            public double vr;
            public double ct = 1.0;
            public double cev;
            public double vm;
            public double vp;
            public double qb;
            public double da = 1.25;
            public int copertura;
            public int aperture;
            public double cd = 1;
            public double alfa = 35f;
            public double Hcolmo = 10;
            public double Hgronda = 5;

            /// <summary>
            /// Defaults: zone 1, return period 50, altitude 0 and exposure category 1.
            /// </summary>
            public Vento()
            {
                zona = 1;
                Tr = 50.0;
                a_s = 0.0;
                cat_Esp = 1;
            }
            public Vento(int zona, double Tr, double a_s, int cat_Esp)
            {
                this.zona = zona;
                this.Tr = Tr;
                this.a_s = a_s;
                this.cat_Esp = cat_Esp;
            }
            /// <summary>
            /// The zone comes from region and province text through getZona, so an unrecognized
            /// pair gives zone 0 and calc then sets no zone values.
            /// </summary>
            public Vento(string codReg, string prov, double Tr, double a_s, int cat_Esp)
            {
                zona = getZona(codReg, prov);
                this.Tr = Tr;
                this.a_s = a_s;
                this.cat_Esp = cat_Esp;
            }
            /// <summary>
            /// Picks a zone from the start of the region name, then lets some province codes
            /// override it. For example, Reg "Calabria" gives 3, but prov "RC" changes that to 4.
            /// The result is 0 when nothing matches.
            /// </summary>
            public static int getZona(string Reg, string prov)
            {
                int zona = 0;
                if (Reg.StartsWith("Lombardia") || Reg.StartsWith("Piemonte") ||
                    Reg.StartsWith("Veneto") || Reg.StartsWith("Friuli") ||
                    Reg.StartsWith("Trentino") || Reg.StartsWith("Valle"))
                    zona = 1;
                else if (Reg.StartsWith("Emilia"))
                    zona = 2;
                else if (Reg.StartsWith("Toscana") || Reg.StartsWith("Lazio") || Reg.StartsWith("Umbria") ||
                        Reg.StartsWith("Marche") || Reg.StartsWith("Abruzzo") || Reg.StartsWith("Molise") ||
                        Reg.StartsWith("Puglia") || Reg.StartsWith("Campania") || Reg.StartsWith("Basilicata") ||
                        Reg.StartsWith("Calabria"))
                    zona = 3;
                else if (Reg.StartsWith("Sicilia"))
                    zona = 4;
                else if (Reg.StartsWith("Sardegna"))
                    zona = 5;
                else if (Reg.StartsWith("Liguria"))
                    zona = 7;
                // The province checks run after the region checks, so they win when both match.
                if (prov.Equals("TS"))
                    zona = 8;
                else if (prov.Equals("RC"))
                    zona = 4;
                else if (prov.Equals("CI") || prov.Equals("VS") || prov.Equals("OR") || prov.Equals("SS"))
                    zona = 6;
                return zona;
            }
            /// <summary>
            /// Exposure category from zone, roughness code and coast distance. Every case not
            /// handled below returns 0.
            /// </summary>
            public static int getCatEsposizione(int zona, int rugosita, double dist_costa, double a_s)
            {
                // For zones 1–5, a coast distance of 2 or less always gives category 1, whatever
                // the roughness.
                if (zona <= 5)
                {
                    if (dist_costa <= 2)
                        return 1;
                    if (dist_costa <= 10)
                    {
                        if (rugosita == 1)
                            return 4;
                        else if (rugosita == 2)
                            return 3;
                        else if (rugosita == 3)
                        {
                            if (zona == 5) return 3;
                            return 2;
                        }
                        else if (rugosita == 4)
                            return 2;
                        return 0;
                    }
                    else
                        return 0;
                }
                else
                {
                    // For zones above 5, only zone 9 gives a nonzero category here.
                    if (zona == 6) return 0;
                    else if (zona == 7 || zona == 8)
                        return 0;
                    else if (zona == 9)
                        return 1;
                    return 0;
                }
            }
            /// <summary>
            /// Fills the zone constants, the reference speed at altitude, the return-period speed,
            /// the exposure parameters, and the mean and peak values, then the reference pressure
            /// qb.
            /// </summary>
            public void calc()
            {
                switch (zona)
                {
                    case 1:
                        vref0 = 25.0;
                        a0 = 1000;
                        ka = 0.010;
                        break;
                    case 2:
                        vref0 = 25.0;
                        a0 = 750;
                        ka = 0.015;
                        break;
                    case 3:
                        vref0 = 27.0;
                        a0 = 500;
                        ka = 0.020;
                        break;
                    case 4:
                        vref0 = 28.0;
                        a0 = 500;
                        ka = 0.020;
                        break;
                    case 5:
                        vref0 = 28.0;
                        a0 = 750;
                        ka = 0.015;
                        break;
                    case 6:
                        vref0 = 28.0;
                        a0 = 500;
                        ka = 0.020;
                        break;
                    case 7:
                        vref0 = 28.0;
                        a0 = 1000;
                        ka = 0.015;
                        break;
                    case 8:
                        vref0 = 30.0;
                        a0 = 1500;
                        ka = 0.010;
                        break;
                    case 9:
                        vref0 = 31.0;
                        a0 = 500;
                        ka = 0.020;
                        break;
                }
                // The reference speed grows linearly above altitude a0. For example, zone 3 at
                // a_s=700 gives 27 + 0.02·(700−500) = 31.
                if (a_s <= a0)
                    vref = vref0;
                else
                    vref = vref0 + ka * (a_s - a0);

                // vr depends on vref, so it must be computed after the step above.
                vr = vr_T(Tr);
                // An exposure code outside 1–5 leaves kr, z0 and zmin from the previous call, or 0
                // on a new object, and then the logarithms in cev_z divide by z0=0.
                switch (cat_Esp)
                {
                    case 1:
                        kr = 0.17;
                        z0 = 0.010;
                        zmin = 2;
                        break;
                    case 2:
                        kr = 0.19;
                        z0 = 0.050;
                        zmin = 4;
                        break;
                    case 3:
                        kr = 0.2;
                        z0 = 0.1;
                        zmin = 5;
                        break;
                    case 4:
                        kr = 0.22;
                        z0 = 0.3;
                        zmin = 8;
                        break;
                    case 5:
                        kr = 0.23;
                        z0 = 0.7;
                        zmin = 12;
                        break;
                }
                // a_s is raised to zmin and kept in the field, then used as the height z for vm
                // and vp. A later calc therefore starts from this raised altitude.
                if (a_s < zmin)
                    a_s = zmin;
                vm = vm_z(a_s);
                vp = vp_z(a_s);
                // qb = ½·da·vr², with da=1.25. For example, vr=25 gives 390.625.
                qb = 0.5 * da * vr * vr;
            }
            /// <summary>
            /// Return-period factor. It is exactly 1 at T=50, because 1−1/50 = 0.98 makes the
            /// numerator equal the denominator. T must be above 1 so that ln(1−1/T) is defined.
            /// </summary>
            public double alfar_T(double T)
            {
                double alfa1 = 0.2;
                double k = 0.5;
                double a = 1 / T;
                // The square root (k=0.5) turns the ratio of the two double-logarithm terms into a
                // speed factor.
                return Math.Pow((1.0 - alfa1 * Math.Log(-Math.Log(1.0 - a))) / (1.0 - alfa1 * Math.Log(-Math.Log(0.98))), k);
            }
            /// <summary>
            /// Log of height over the roughness length z0, which calc sets from cat_Esp.
            /// </summary>
            public double alfa_z(double z)
            {
                return Math.Log(z / z0);
            }
            public double vr_T(double T)
            {
                return alfar_T(T) * vref;
            }
            public double vm_z(double z)
            {
                return kr * ct * alfa_z(z) * vr_T(Tr);
            }
            public double vp_z(double z)
            {
                return cev_z(z) * vr_T(Tr);
            }
            /// <summary>
            /// Exposure coefficient at height z, with z raised to zmin first. For example, category
            /// 1 at z=10 gives ln(1000)≈6.908 and 0.0289·6.908·(7+6.908) ≈ 2.78.
            /// </summary>
            public double cev_z(double z)
            {
                if (z < zmin)
                    z = zmin;
                return kr * kr * ct * Math.Log(z / z0) * (7.0 + ct * Math.Log(z / z0));
            }
            /// <summary>
            /// Returns the constant cd for any height; every pressure method multiplies by it.
            /// </summary>
            public double cdv_z(double z)
            {
                return cd;
            }
            /// <summary>
            /// Each pressure method returns qb·cev_z(z)·coefficient·cd, so a positive coefficient
            /// pushes on the surface and a negative one pulls.
            /// </summary>
            public double peParetiSopraventoEdi_z(double z)
            {
                double cpe = 0.8;
                return qb * cev_z(z) * cpe * cdv_z(z);
            }
            public double peParetiSottoventoEdi_z(double z)
            {
                double cpe = -0.4;
                return qb * cev_z(z) * cpe * cdv_z(z);
            }
            /// <summary>
            /// The internal coefficient depends on the opening code: 2 gives +0.8, 3 gives −0.5,
            /// and any other value gives +0.2.
            /// </summary>
            public double piParetiSopraventoEdi_z(double z)
            {
                double cpi = 0.2;
                if (aperture == 2)
                    cpi = 0.8;
                else if (aperture == 3)
                    cpi = -0.5;
                return qb * cev_z(z) * cpi * cdv_z(z);
            }
            /// <summary>
            /// On the leeward wall, codes 2 and 3 both give −0.5; other codes give +0.2.
            /// </summary>
            public double piParetiSottoventoEdi_z(double z)
            {
                double cpi = 0.2;
                if (aperture == 2)
                    cpi = -0.5;
                else if (aperture == 3)
                    cpi = -0.5;
                return qb * cev_z(z) * cpi * cdv_z(z);
            }
            /// <summary>
            /// The windward roof coefficient rises linearly with the slope alfa: alfa=35 gives
            /// 0.03·35−1 = 0.05.
            /// </summary>
            public double peCoperturaSopraventoEdi_z(double z)
            {
                double cpe = 0.03 * alfa - 1;
                // The clamps match the line at both ends (60° gives 0.8 and 20° gives −0.4), so
                // the coefficient has no jump.
                if (alfa >= 60.0)
                    cpe = 0.8;
                else if (alfa <= 20.0)
                    cpe = -0.4;
                return qb * cev_z(z) * cpe * cdv_z(z);
            }
            public double peCoperturaSottoventoEdi_z(double z)
            {
                double cpe = -0.4;
                return qb * cev_z(z) * cpe * cdv_z(z);
            }
            /// <summary>
            /// The roof internal coefficients are fixed (+0.2 here, −0.2 leeward) and do not depend
            /// on aperture.
            /// </summary>
            public double piCoperturaSopraventoEdi_z(double z)
            {
                double cpi = 0.2;
                return qb * cev_z(z) * cpi * cdv_z(z);
            }
            public double piCoperturaSottoventoEdi_z(double z)
            {
                double cpi = -0.2;
                return qb * cev_z(z) * cpi * cdv_z(z);
            }
        }
    }
}
