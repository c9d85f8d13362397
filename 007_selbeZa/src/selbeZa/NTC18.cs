using System;
using System.Data;

namespace selbeZa
{
    /// <summary>
    /// Norme tecniche per le costruzioni 2018 (D.M. 17/01/2018). Tabelle, sisma e neve seguono le
    /// stesse regole delle NTC08 e ne usano il codice; il vento cambia la correzione per l'altitudine
    /// (coefficiente ca, §3.3.1).
    /// </summary>
    public static class NTC18
    {
        public static string[] _ListofTipoAmbiente = NTC08._ListofTipoAmbiente;
        public static string[] _ListofTipoArmatura = NTC08._ListofTipoArmatura;
        public static string[] _ListofClasseServizio = NTC08._ListofClasseServizio;
        public static string[] _ListofDurataCarico = NTC08._ListofDurataCarico;

        // Tab. 2.5.I coefficienti di combinazione psi
        public static DataTable getTableTab2_5_I(string data)
        {
            return NTC08.getTableTab2_5_I(data);
        }
        public static string getDataTab2_5_I(DataTable data)
        {
            return NTC08.getDataTab2_5_I(data);
        }

        // Tab. 2.6.I coefficienti parziali per le azioni
        public static DataTable getTableTab2_6_I(string data)
        {
            return NTC08.getTableTab2_6_I(data);
        }
        public static string getDataTab2_6_I(DataTable data)
        {
            return NTC08.getDataTab2_6_I(data);
        }

        // Tab. 4.4.III coefficienti di correzione kmod
        public static DataTable getTableTab4_4_III(string data)
        {
            return NTC08.getTableTab4_4_III(data);
        }
        public static string getDataTab4_4_III(DataTable data)
        {
            return NTC08.getDataTab4_4_III(data);
        }
        public static string getPrintTab4_4_III(string data)
        {
            return NTC08.getPrintTab4_4_III(data);
        }

        /// <summary>
        /// Azione sismica (§3.2): spettri e parametri statici condivisi con NTC08.Sisma
        /// </summary>
        public class Sisma : NTC08.Sisma
        {
            /// <summary>
            /// Spettro di progetto (§3.2.3.5): lo spettro elastico con eta = 1/q, in m/s².
            /// </summary>
            public static double Se(double T, double q)
            {
                eta = 1.0 / q;
                return Se(T);
            }

            /// <summary>
            /// Spettro di progetto in m/s² del sito dato da ag (in g), Fo, Tc*, categoria
            /// topografica e di sottosuolo, per il fattore di struttura q e il periodo T. Lascia
            /// in Sisma i parametri del sito, come calc().
            /// </summary>
            public static double Se(double ag_g, double fo, double tc_star, string top, string suo, double q, double T)
            {
                ag = ag_g * const_g;
                Fo = fo;
                Tc_star = tc_star;
                topografia = top;
                suolo = suo;
                calc();
                return Se(T, q);
            }
        }

        /// <summary>
        /// Carico neve (§3.4)
        /// </summary>
        public class Neve : NTC08.Neve
        {
        }

        /// <summary>
        /// Azione del vento (§3.3): vb = vb,0 · ca, con ca = 1 + ks (as/a0 - 1) per a0 &lt; as &lt;= 1500 m
        /// </summary>
        public class Vento : NTC08.Vento
        {
            // Tab. 3.3.I: ks per le zone 1..9 (vb,0 e a0 sono gli stessi delle NTC08)
            static readonly double[] _ks = { 0.40, 0.45, 0.37, 0.36, 0.40, 0.36, 0.54, 0.50, 0.32 };

            public new void calc()
            {
                base.calc();
                if (zona < 1 || zona > 9)
                    return;
                double ca = 1.0;
                if (a_s > a0)
                    ca = 1.0 + _ks[zona - 1] * (Math.Min(a_s, 1500.0) / a0 - 1.0);
                vref = vref0 * ca;
                vr = vr_T(Tr);
                vm = vm_z(a_s);
                vp = vp_z(a_s);
                qb = 0.5 * da * vr * vr;
            }
        }
    }
}
