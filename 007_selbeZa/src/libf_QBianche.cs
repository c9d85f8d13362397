using System;
using static selbeZa.ExtMath;
namespace selbeZa
{
    public class libf_QBianche
    {
        /// <summary>
        /// Funzione che restituisce il diametro commerciale in pollici del diametro calcolato
        /// </summary>
        /// <param name="D">Diametro calcolato</param>
        /// <returns>Diametro commerciale</returns>
        public static string getDiamCommerciale(double D)
        {            
            // Convert.ToInt16 throws OverflowException for NaN or for an integer part beyond
            // 32767.
            int d_Dec = Convert.ToInt16(Math.Truncate(D));
            double d_Frc = D - d_Dec;
            // Fractions round up to the next quarter inch. Examples: 0.8 gives 1", 1.3 gives 1"
            // 1/2, 1.9 gives 2".
            if (d_Dec == 0)
            {
                if (d_Frc <= 0.25) return "1/4\"";
                else if (d_Frc <= 0.50) return "1/2\"";
                else if (d_Frc <= 0.75) return "3/4\"";
                else if (d_Frc <= 1) return "1\"";
            }
            else
            {
                if (d_Frc <= 0.25) return d_Dec.ToString() + "\" 1/4";
                else if (d_Frc <= 0.50) return d_Dec.ToString() + "\" 1/2";
                else if (d_Frc <= 0.75) return d_Dec.ToString() + "\" 3/4";
                else if (d_Frc <= 1) return (d_Dec + 1).ToString() + "\"";
            }
            return D.ToString("#.#");
        }

        //tabelle UNI 10546
        internal static double[] tabella24_UC = new double[]
                    {6, 8, 10, 12, 14, 16, 18, 20, 25, 30, 35, 40, 50, 60, 70, 80, 90, 100, 120, 140, 160, 180, 200, 225, 250, 275, 300, 400, 500, 600, 700, 800, 900, 1000, 1250, 1500, 1750, 2000, 2250, 2500, 2750, 3000, 3500, 4000, 4500, 5000, 6000, 7000, 8000, 9000, 10000};
        /// <summary>
        /// tabella24_Q and tabella25_Q are both read against tabella24_UC. All three must keep the
        /// same length (51), and UC must stay ascending.
        /// </summary>
        internal static double[] tabella24_Q = new double[]
        { 0.30, 0.40, 0.50, 0.60, 0.68, 0.78, 0.85, 0.93, 1.13, 1.30, 1.46, 1.62, 1.90, 2.20, 2.40, 2.65, 2.90, 3.15, 3.65, 3.90, 4.25, 4.60, 4.95, 5.35, 5.75, 6.10, 6.45, 7.80, 9.00, 10.00, 11.00, 11.90, 12.90, 13.80, 15.50, 17.50, 18.80, 20.50, 22.00, 23.50, 24.50, 26.00, 28.00, 30.50, 32.50, 34.50, 38.00, 41.00, 44.00, 47.00, 50.00 };

        /// <summary>
        /// The first two entries are 0, so in any mode other than 0 a load up to 6 yields no flow.
        /// </summary>
        internal static double[] tabella25_Q = new double[]
                    { 0.00, 0.00, 1.70, 1.90, 2.10, 2.27, 2.45, 2.60, 2.95, 3.25, 3.55, 3.80, 4.30, 4.80, 5.25, 5.60, 6.00, 6.35, 7.15, 7.50, 8.00, 8.50, 9.00, 9.50, 10.00, 10.50, 11.00, 12.70, 14.00, 15.10, 16.30, 17.30, 18.20, 19.00, 21.00, 24.00, 24.50, 26.00, 27.50, 28.50, 29.50, 30.50, 33.00, 35.00, 36.50, 37.50, 40.50, 44.00, 46.00, 48.00, 50.00 };

        /// <summary>
        /// Funzione che calcola il diametro di diramazione in base a Q e a Vmax
        /// </summary>
        /// <param name="Qmax">Portata</param>
        /// <param name="Vmax">Velocità massima</param>
        /// <returns>Diametro di diramazione</returns>
        public static double calcDiamDiramazione(double Qmax, double Vmax)
        {
            // Example: Qmax=1 and Vmax=1 give about 1.40. Halving Vmax scales the diameter by √2.
            return 1.404822 * Math.Sqrt(Qmax/ Vmax);
        }

        /// <summary>
        /// Funzione che calcola la velocità massima di diramazione
        /// </summary>
        /// <param name="Q">Portata</param>
        /// <param name="diametro">Diametro-Commerciale</param>
        /// <returns></returns>
        public static double calcVmaxDiramazione(double Q, double diametro)
        {
            // Inverse of calcDiamDiramazione, with the diameter taken in mm and converted to
            // inches (/10/2.54). Example: 25.4 mm is 1 inch, so Q=1 gives 1.404822² ≈ 1.974.
            return Math.Pow(1.404822, 2) * Q / Math.Pow((diametro / 10) / 2.54, 2);
        }

        /// <summary>
        /// Funzione che controlla il valore di Vmax e lo confronta con quello calcolato
        /// </summary>
        /// <param name="d">Diametro commerciale</param>
        /// <param name="V">Velocità calcolata</param>
        /// <param name="lVmax">Lista valori di Vmax</param>
        /// <returns>Valore di Vmax</returns>
        public static bool checkVmaxDiramazione(double d, double V, double[] lVmax)
        {
            double Vmax = 0;
            if (d <= d / 10 * 0.5) Vmax = lVmax[0];
            else if (d <= d / 10 * 0.75) Vmax = lVmax[1];
            else if (d <= d / 10 * 1.00) Vmax = lVmax[2];
            else if (d <= d / 10 * 1.25) Vmax = lVmax[3];
            else if (d <= d / 10 * 1.50) Vmax = lVmax[4];
            else if (d <= d / 10 * 2.00) Vmax = lVmax[5];
            else if (d <= d / 10 * 2.50) Vmax = lVmax[6];
            else if (d <= d / 10 * 3.00) Vmax = lVmax[7];
            else Vmax = lVmax[7];
            // lVmax must hold at least 8 values, because index 7 is read.
            return V <= Vmax;
        }

        
        /// <summary>
        /// Funzione che calcola la portata del diramazione 
        /// </summary>
        /// <param name="UC">Carico equivalente</param>
        /// <returns></returns>
        public static double calcQDiramazione(double UC, int mode)
        {
            // A zero load returns 0 before any clamping. Negative loads fall into the next branch
            // and get the first table value.
            if (UC == 0) return 0;
            if (UC <= tabella24_UC[0]) {
                if (mode == 0) return tabella24_Q[0];
                else return tabella25_Q[0]; 
            }
            else if (UC > tabella24_UC[tabella24_UC.Length - 1])
            {
                // Loads above 10000 are capped at the last tabulated flow, 50.
                if (mode == 0) return tabella24_Q[tabella24_Q.Length - 1];
                else return tabella25_Q[tabella25_Q.Length - 1];
            }

            Interpolazione interpolazione = new Interpolazione();
            interpolazione.setRifs(tabella24_UC);
            // Any mode other than 0 reads tabella25_Q.
            if (mode == 0) interpolazione.setValues(tabella24_Q);
            else interpolazione.setValues(tabella25_Q);
            return interpolazione.interpolaLIN(UC);
        }

        /// <summary>
        /// modo di getUC: unità di carico per acqua fredda, calda, fredda e calda
        /// </summary>
        public enum UCtype
        {
            UCf,
            UCc,
            UCfc
        }

        /// <summary>
        /// Funzione che calcola lo scarico in base alla denominazione dell'apparecchio
        /// </summary>
        /// <param name="Tipo">Denominazione dispositivo</param>
        /// <returns>Valore scarico</returns>
        public static double getUC(string Tipo, int mode)
        {
            // Unknown names and unknown modes return 0. A null Tipo throws.
            switch (mode)
            {
                case 0:
                    // This test must stay before StartsWith("WC"); otherwise "WC con flussometro"
                    // would get 3.
                    if (Tipo.Equals("WC con flussometro")) return 6;
                    if (Tipo.StartsWith("WC")) return 3;
                    if (Tipo.Equals("Bidet")) return 0.75;
                    if (Tipo.Equals("Vasca")) return 1.50;
                    if (Tipo.Equals("Doccia")) return 1.50;
                    if (Tipo.Equals("Lavabo")) return 0.75;
                    if (Tipo.StartsWith("Lavello")) return 1.50;
                    if (Tipo.StartsWith("Lavatrice")) return 2.00;
                    if (Tipo.StartsWith("Lavastoviglie")) return 2.00;
                    break;
                case 1:
                    // Mode 1 has no entries for WC, Lavatrice or Lavastoviglie, so those return 0.
                    if (Tipo.Equals("Bidet")) return 0.75;
                    if (Tipo.Equals("Vasca")) return 1.50;
                    if (Tipo.Equals("Doccia")) return 1.50;
                    if (Tipo.Equals("Lavabo")) return 0.75;
                    if (Tipo.StartsWith("Lavello")) return 1.50;
                    break;
                case 2:
            if (Tipo.Equals("WC con flussometro")) return 6;
            if (Tipo.StartsWith("WC")) return 3;
            if (Tipo.Equals("Bidet")) return 1;
            if (Tipo.Equals("Vasca")) return 2;
            if (Tipo.Equals("Doccia")) return 2;
            if (Tipo.Equals("Lavabo")) return 1;
            if (Tipo.StartsWith("Lavello")) return 2;
            if (Tipo.StartsWith("Lavatrice")) return 2;
            if (Tipo.StartsWith("Lavastoviglie")) return 2;
                    break;
            }
            return 0;
        }

        /// <summary>
        /// Funzione di calcolo Resistenza
        /// </summary>
        /// <param name="Di">Diametro interno in mm</param>
        /// <param name="eps">Rugosità in mm</param>
        /// <param name="Q"></param>
        /// <returns></returns>
        public static double calcJ(double Di, double eps, double Q)
        {
            // Without this guard Re would be 0, lambda infinite and the result NaN.
            if (Q == 0) return 0;
            double lambda;
            // Abs makes the loss independent of flow direction. Di and Q must be in the units that
            // match the constant 0.000001008.
            double Re = 4 * Math.Abs(Q) / (Math.PI * 0.000001008 * Di);
            // Laminar flow below Re 2300.
            if (Re < 2300) lambda = 64 / Re;
            else lambda = 0.25 * Math.Pow(Math.Log10(3.71 * (Di) / eps), -2) * Math.Pow(1 + 4 / ((Re * (eps) / Di)), 2);
            // eps must be positive. With eps = 0 the turbulent term evaluates 0·∞ and gives NaN,
            // which this check does not catch.
            if (lambda <= 0) throw new Exception("Err_Lambda");
            // Darcy–Weisbach loss per unit length, 8·λ·Q²/(π²·g·Di⁵). It grows with the square of
            // Q.
            return 8 * lambda / (Math.Pow(Math.PI, 2) * 9.81 * Math.Pow(Di, 5)) * 1 * Math.Pow(Math.Abs(Q), 2);
        }
    }
}
