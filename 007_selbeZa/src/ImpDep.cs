/*
 * Sizes units of a treatment plant from a small set of input parameters. Dati holds the inputs
 * with their defaults. Carichi.calc turns them into flows, loads and concentrations, and must run
 * before any unit that reads a Carichi. Grigliatura, Dissabbiatore, Sollevamento,
 * SedimentazionePrimaria and AreazioneBiologica each take the filled Carichi plus their own
 * dimensions; Grigliatura also takes a TuboAdduzione, and VascaPioggia works from Dati directly.
 */
using System;
using System.Windows.Forms;

namespace selbeZa
{
    public class ImpDep
    {
        public static void init()
        {
        }
        public static void calc_grigliatura()
        {
        }
        public static void calc_dissabbiatura()
        {
        }
        public static void calc_sollevamento()
        {
        }

        // utils
        public static string[] _ListofTipoFognatura = { "mista", "separata" };
        public static string[] _ListofTipoImpianto = { "fanghi attivi classico", "fanghi attivi semplificato", "fanghi attivi ad aerazione prolungata", "filtri percolatori" };

        // input data
        public class Dati
        {
            public string tipo = "mista";
            public double Ca = 0.8;
            public int abEq = 1000;
            public double K = 2.0;
            public double Cidr = 200;
            public double Co = 60;
            public double Ctkn = 2.2;
            public double Cph = 2;
            public double Csst = 90;
            public double Cd = 6;
        }
        // carichi
        public class Carichi
        {
            public double Qn; // portata
            public double Qbod5; // carico
            public double Qtkn; // carico
            public double Qph; // carico
            public double Qsst; // carico
            public double Cbod5; // concentrazioni
            public double Ccod; // 
            public double Ctkn; // 
            public double Cph; // 
            public double Csst; // 
            public double Qtot; // portata in miscelazione
            public double Qp; // portata da sfiorare
            public double Qmax_filtri; // portata di calcolo dei filtri
            public double Qmax_vasca_pioggia; // portata di calcolo della vasca di pioggia
            public double Qmax_sfiorata_sedimentazione; // portata di calcolo della vasca di pioggia
            public double Qmax_sedimentazione_primaria; // portata di calcolo delle prime sedimentazioni

            public void calc(Dati dati)
            {
                // Per-person figures are multiplied by abEq. With the defaults (abEq 1000, Co 60,
                // Ca 0.8, Cidr 200, Cd 6, K 2) this gives Qbod5 = 60, Qn = 0.8·200·1000/1000·24 =
                // 3840, Qtot = 23040, Qp = 19200 and Qmax_filtri = 7680.
                Qbod5 = dati.Co * dati.abEq / 1000;
                Qn = dati.Ca * (dati.Cidr * dati.abEq) / 1000 * 24;
                Qtkn = dati.Ctkn * dati.abEq / 1000;
                Qph = dati.Cph * dati.abEq / 1000;
                Qsst = dati.Csst * dati.abEq / 1000;
                Cbod5 = dati.Co * dati.abEq / dati.Ca * (dati.Cidr * dati.abEq);
                Ccod = 2.5 * Cbod5;
                Ctkn = dati.Ctkn * dati.abEq / dati.Ca * (dati.Cidr * dati.abEq);
                Cph = dati.Cph * dati.abEq / dati.Ca * (dati.Cidr * dati.abEq);
                Csst = dati.Csst * dati.abEq / dati.Ca * (dati.Cidr * dati.abEq);
                // Every flow from here on is a multiple of Qn, so Qn must already be set; Cd = 1
                // makes Qp zero.
                Qtot = Qn * dati.Cd;
                Qp = Qn * (dati.Cd - 1);
                Qmax_filtri = dati.K * Qn;
                Qmax_vasca_pioggia = 3 * Qn;
                Qmax_sfiorata_sedimentazione = Qn;
                Qmax_sedimentazione_primaria = 3 * Qn;
            }
        }
        // limio di legge
        public class Limiti
        {
            private double Cbod5 = 40;
            private double Ccod = 160;

            // efficienza di depurazione
            private double eta_sst = 0.86;
            private double eta_bod5 = 0.89;
            private double eta_cod = 0.83;
            private double eta_p = 0.20;

        }
        // vasca di pioggia
        public class VascaPioggia
        {
            private double Vspec = 70; // m3/AE
            private double volume;

            public void calc(Dati dati)
            {
                // Volume is Vspec per abEq, so abEq 1000 gives 70000.
                volume = Vspec * dati.abEq;
            }

        }
        // tubo di adduzione
        public class TuboAdduzione
        {
            /// <summary>
            /// Grigliatura reads D twice: as L = 2·D/10, which is 80 for 400, and as the limit D/2
            /// in verify_griglia_intasata.
            /// </summary>
            public double D = 400; // m/1000
            public double pend = 2; // %
            public double Q;
            public double V;

            public void calc()
            {
                // verifica di portata
                Q = 0.0;
                V = 0.0;
            }

        }
        // griglia
        public class Grigliatura
        {
            private double b = 60; // spaziatura [mm]
            private double s = 10; // spessore grigli [mm]
            private double Vg = 0.55;      // m/secG ok
            private double L;
            private double Au;

            public void calc(Carichi carichi, TuboAdduzione tubo)
            {

                // Au and L are fields that verify_griglia_intasata reads, so both are set before
                // the checks run. The default Qtot of 23040 gives Au = 23040/0.55/3600·10000 ≈
                // 116364.
                Au = (carichi.Qtot / Vg) / 3600 * 10000;              // m2
                L = 2 * tubo.D / 10;
                verify_griglia_intasata(100, tubo.D);
                verify_griglia_intasata(60, tubo.D);
            }

            /// <summary>
            /// p is the clogged percentage. At p = 100, P = 0 and n = 0, so Ss = Au/0/L is infinite
            /// for positive Au and the check returns false. At p = 60, P = 24, A = 46 and n =
            /// 24/−22 ≈ −1.09.
            /// </summary>
            public bool verify_griglia_intasata(double p, double D)
            {
                // verifica griglia intasata
                double P = b * (100 - p) / 100;             // mm libero
                double A = s + (b - P);
                double n = P / (P - A);                     // coeff di forma

                double Ss = Au / n / L;                    // m
                double dh = 0.222 * Vg * Vg * (1 - n * n) * 100;         // mmper combare Ss in cm
                return ((Ss + dh) <= (D / 2));
            }

        }
        // dissabbiatore
        public class Dissabbiatore
        {
            private string tipo = "a canale";
            private double Cis = 20; // m/h CARICO IDRAULICO SUPERFICIALE
            private double Qaria_spec = 1.5; // mc aria per mc di acqua da trattare per bacino ben miscelato
            private double ydiff = 2.5; // m pelo libero diffusore
            public void calc(Carichi carichi, TuboAdduzione tubo, double L, double B, double H)
            {
                // A Qtot of zero makes tdet infinite. With L·B·H = 100, qaria = 1.5·100·1.15 =
                // 172.5.
                double Qmax_esercizio = carichi.Qtot / Cis; // m3/h
                double V = L * B * H;
                double tdet = V / carichi.Qtot;                             // tempo di detenzione
                double Cs = carichi.Qtot / (L * B);
                double qaria = Qaria_spec * V * 1.15;     // Nm3/h
                double sez = 1.0;                      // m2
                double E = (28.21 / sez) * System.Math.Log(1 + ydiff / 10) * qaria / V;  // CV/mc
            }
        }
        // sollevamento
        public class Sollevamento
        {
            public double h_perc = 25; // 25% altezza complessiva di sollevamento assorbita da perdita di carico sui filtri
            public double h;  // altezza di sollevamento
            public void calc(Carichi carichi, double H, int n, int z, double BS, double LS)
            {
                // h is h_perc percent of H, so H = 8 gives h = 2. vp splits Qmax_filtri over 4·z
                // and divides by the area BS·LS.
                h = H * h_perc / 100;
                // dimensionamento pompa
                var h_tot = h;
                var Qmax_acc = carichi.Qmax_filtri;
                var Sp = BS * LS;
                var vp = Qmax_acc / (4 * z) / Sp;                           // m/s
            }
        }

        // sedimentazione primaria
        public class SedimentazionePrimaria
        {
            private double Cis_max = 3.3;   // m3/m2h
            private double tmin = 60;     // min
            private int nVasche = 2;
            /// <summary>
            /// Returns seven checks in a fixed order: area, volume, surface load, ts, tTr, Cs and
            /// Csl, each true when it passes. All of them use Qtkn as the flow and split it over
            /// nVasche = 2 tanks. Example: Qtkn 2.2, L 10 and B 4 give St = 40 ≥ As = 2.2/6.6 ≈
            /// 0.33, so r[0] is true.
            /// </summary>
            public bool[] verifica(Carichi carichi, double L, double B, double H)
            {
                bool[] r = new bool[7];
                var As = carichi.Qtkn / (nVasche * Cis_max); // m2
                var Tp = carichi.Qtkn * tmin / (60 * nVasche); // m3
                var St = L * B;
                var Tp_act = St * H;
                r[0] = (St >= As);
                r[1] = (Tp_act >= Tp);
                var cis_eff = carichi.Qtkn / (St * nVasche);
                r[2] = cis_eff <= Cis_max;
                var ts = carichi.Qtkn / (nVasche * St);
                r[3] = ts < 3;
                var tTr = nVasche * Tp_act / carichi.Qtkn;
                r[4] = tTr < 2.5;
                var Cs = (carichi.Qtkn) / (nVasche * B * H) / 3600; //kg SS/m3s
                r[5] = Cs < 5000;
                // Cl is an int, but A = B·Cl is a double because B is a double.
                var Cl = 2; // m
                var A = B * Cl;
                var Csl = (carichi.Qtkn / (nVasche * A));
                r[6] = Csl < 200;

                // verifica tubatura di estrazione fanghi acqua
                var Qsludge = 0.6 * carichi.Csst / 5 * 100 / 1000; // m3/d
                // portata di calcolo fanghi tq = 8 g/l;
                var Cs_median = 8; // g/l
                var LoadSS_day = carichi.Csst / Cs_median; // m3/d

                var Qqs = carichi.Qtkn * 0.5; // 50%
                var Q = carichi.Qtkn;
                var Qs = carichi.Qtkn * 200 / 100; // 200%
                var teq = 5; // h/d
                var ww = 0.4; // m/h
                var iLoadSS_day1 = Qqs * teq / (ww * 366); // m3/d/m2            hens.m2m3_d
                var iLoadSS_day2 = Q * teq / (ww * 366); // m3/d/m2             hens.m2m3_d
                var iLoadSS_day3 = Qs * teq / (ww * 366); // m3/d/m2             hens.m2m3_d

                return r;
            }
        }
        // sedimentazione secondaria
        public class SedimentazioneSecondaria
        {
        }

        // clorazione
        public class Clorazione
        {
        }

        // areazione biologica
        public class AreazioneBiologica
        {
            public double Fc = 0.40;
            public double Ca = 4;  // (mgO2/l)^-1       stab
            public void calc(Carichi carichi, double L, double B, double H)
            {
                // With the defaults Fc·Ca = 1.6, so QO2_m3 = 0.7·Cbod5·0.001/1.6·24 =
                // 0.0105·Cbod5. Gs splits QO2_h across nGs = 2.
                double QO2_m3 = 0.7 * carichi.Cbod5 * System.Math.Pow(10, -3) / (Fc * Ca) * 24;   //- consumo O2     m3/h
                double QO2_h = carichi.Qn * QO2_m3;
                int nGs = 2;
                double Gs = QO2_h / nGs;
            }
        }
    }
}
