using System;
using csiParameter;
using csiUtil;

namespace selbeZa
{
    /// <summary>
    /// Bending, shear and deflection check of a floor beam. luce is in metres, Ip in centimetres
    /// (divided by 100), and the loads are per square metre.
    /// </summary>
    public class SolaioAcciaio
    {
        // Dati d'ingresso
        public double luce = 4;             // interasse appoggi
        public double Ip = 60;              // Interasse travi
        public double Gp = 78.5;            // Peso profili
        public double MassaP = 6;           // Massa partecipante per 1m^2
        public double E = 210000;           // Modulo di Young

        public double fmk = 18;             // Resistenza a flessione
        public double fvk = 2;              // Resistenza a taglio
        public double gammaM = 1.5;

        public double Ke = 12;              // Coeff. vincolo verifica a flessione
        public double Km = 12;              // Coeff. verifica a flessione

        public double G1 = 0.2;             // Carico distribuito G1
        public double G2 = 1.7;             // Carico distribuito G2
        public double Q1k = 2;              // Carico variabile

        public double gammaG1 = 1.3;        // Coeff. di sicurezza G1
        public double gammaG2 = 1.5;        // Coeff. di sicurezza G2
        public double gammaQ = 1.5;         // Coeff. di sicurezza Q1k

        public double psi01 = 0.7;          //Coeff. di combinazione SLU per il carico Q1
        public double psi11 = 0.5;          //Coeff. di combinazione SLE per il carico Q1
        public double psi21 = 0.3;          //Coeff. di combinazione SLQ per il carico Q1

        // Dati d'uscita
        public double alfa;                 // Classe della sezione trasversale
        public int classe;
        public int categoria;               // Coeff. di correzione in funzione della categoria a cui appartiene la struttura di legno
        public double kmod = 1;             // si fattori associati alla durata del carico e all'effetto del tempo sulle proprietà dei legno e
        public double Wy;                   // Modulo di resistenza
        public double Ayz;                  // Area di taglio efficace
        public double Iy;                   // Inerzia-momento

        public int vincolo;                 // Schemi statici
        public double Qp;

        public double qp;                   // Carico di calcolo
        public double Msd;                  // Momento massimo
        public double Mrd;                  // Momento resistente

        public double Vsd;                  // Taglio massimo
        public double Vrd;                  // Taglio resistente

        public string verSLU = "-";         // Stringa elaborata per l'esito delle singole verifiche
        public string verSLE = "-";
        public double ufin;                 // Valore assunto come deformazione massima dovuta ai carichi agenti

        public static string[] _ListofTipo = { "Semplice", "Con tavelloni e cls" };
        public static string[] _ListofTipoVincolo = { "Appoggio", "Incastro", "Semincastro", "Personalizzato" };

        /// <summary>
        /// Example with the defaults: (6 / 10) / (60 / 100) = 1.0.
        /// </summary>
        public double calcG1()
        {
            return 0 + (MassaP / 10) / (Ip / 100);
        }

        public void calcCaratteristiche() { }

        public void calcResistenze() {
            // Verifica calls this first, so any gammaM set beforehand is replaced by 1.05.
            gammaM = 1.05;
        }

        /// <summary>
        /// Case 3 and unknown values leave Km and Ke untouched, so values set by the caller
        /// survive. Case 0 changes only Km.
        /// </summary>
        public void calcKVincolo()
        {
            switch (vincolo)
            {
                case 0:
                    Km = 8;
                    break;
                case 1:
                    Km = 24;
                    Ke = 12;
                    break;
                case 2:
                    Km = 10;
                    Ke = 36;
                    break;
                case 3:
                    break;
                default:
                    break;
            }
        }

        public void verificaSLU()
        {
            verSLU = "";
            // With the defaults: 1.3*0.2 + 1.5*1.7 + 1.5*2 = 5.81, then qp = 5.81 * 0.6 = 3.486
            // per metre of beam.
            Qp = gammaG1 * G1 + gammaG2 * G2 + gammaQ * Q1k;
            qp = Qp * (Ip / 100);

            double L = luce;

            // Verifica a flessione  **************  qp * Ip/100 * L^2/Km  <= Wx * fmk/gammaM  *****************
            Msd = 0;
            // A zero Km leaves Msd at 0 instead of dividing by zero.
            if (Km != 0)
            {
                // Example: qp = 3.486, L = 4, Km = 8 gives 3.486 * 16 / 8 = 6.972.
                Msd = qp * L * L / Km;
            }
            Mrd = Wy * 1000 * fmk / gammaM / 1000 / 1000;
            if (Msd > Mrd)
                verSLU += " Mmax > Mrd ";

            // Verifica a taglio    **************  qp*Ip/100 * L/2 <= Ayz * fmk/(gammaM * sqrt(3)) *********
            Vsd = qp * L / 2;
            Vrd = Ayz * (fmk * 100) / (gammaM * Math.Sqrt(3)) / 1000;
            if (Vsd > Vrd)
                verSLU += " Tmax > Vrd";

            if (verSLU.Equals(""))
                verSLU = "Verifica soddisfatta";
        }

        /// <summary>
        /// Midspan deflection of a simply supported beam under uniform load. Q, L, E and Iy must
        /// share one unit system, and the callers pass centimetres.
        /// </summary>
        private double getFreccia(double Q, double L, double E, double Iy)
        {
            return 5 * Q * Math.Pow(L, 4) / 384 / E / Iy;
        }

        public void verificaSLE()
        {
            verSLE = "";

            // Freccia istantanea --> dovuta ai carichi permanenti
            double G = (G1 + G2) * (Ip / 100) * 10;
            double uG = getFreccia(G, luce * 100, E * 100, Iy);

            // Freccia differita --> dovuta ai carichi variabili
            double Q = Q1k * (Ip / 100) * 10;
            double uQ = getFreccia(Q, luce * 100, E * 100, Iy);

            // Freccia finale
            ufin = uG + uQ;		                                                // Affetta dai carichi permanenti e variabili

            // Limits are span fractions in cm: 400 cm gives 1.32 cm here and 1.6 cm for the total.
            // If both fail, the total-deflection message is the one kept because it is assigned
            // last.
            double UlimQ = 0.0033 * (luce * 100);
            if (uQ > UlimQ)
                verSLE = "deformazione > " + UlimQ.ToString("0.##") + " cm";    // Affetta solo dai carichi variabili

            double UlimG = 0.004 * (luce * 100);
            if (ufin > UlimG)
                verSLE = "deformazione > " + UlimG.ToString("0.##") + " cm";    // Affetta dai carichi permanenti e variabili

            if (verSLE.Equals(""))
                verSLE = "Verifica soddisfatta";
        }

        /// <summary>
        /// Order matters: gammaM and Km must be set before verificaSLU uses them.
        /// </summary>
        public void Verifica()
        {
            calcResistenze();
            calcCaratteristiche();
            calcKVincolo();
            verificaSLU();
            verificaSLE();
        }
    }
}
