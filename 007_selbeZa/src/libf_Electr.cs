using System;

namespace selbeZa
{
    public class libf_Electr
    {


        /// <summary>
        /// Funzione che calcola il diametro del tubo corrugato in base al numero dei cavi e alla sezione
        /// </summary>
        /// <param name="nCavi">Numero dei cavi</param>
        /// <param name="sezione">Sezione</param>
        /// <param name="bCurve">Se le curve sono presenti</param>
        /// <returns>Diametro minimo interno del corrugato</returns>
        public static double DiamMinCorrugato(int nCavi, double sezione, bool bCurve)
        {
            // fattore riempimento 33%
            if (!bCurve) return nCavi * sezione * 1.5;
            //fattore di riempimento 22%
            else return nCavi * sezione * 1.5 * 1.1;
        }

        /// <summary>
        /// Funzione che calcola la resistenza in base alla sezione
        /// </summary>
        /// <param name="sezione">Sezione del cavo</param>
        /// <returns>Valore resistenza</returns>
        public static double resistenza(double sezione)
        {
            // Exact double equality: only 1.5, 2.5, 4 and 6 match. Any other section returns 0,
            // which removes the resistive term from calcDV.
            if (sezione == 1.5) return 11.9;
            if (sezione == 2.5) return 7.14;
            if (sezione == 4) return 4.47;
            if (sezione == 6) return 2.97;
            return 0;
        }

        /// <summary>
        /// Funzione che calcola la induttanza in base alla sezione
        /// </summary>
        /// <param name="sezione">Sezione cavo</param>
        /// <returns>Valore induttanza</returns>
        public static double induttanza(double sezione)
        {
            // Same four sections as resistenza; any other value gives 0.
            if (sezione == 1.5) return 0.561;
            if (sezione == 2.5) return 0.51;
            if (sezione == 4) return 0.455;
            if (sezione == 6) return 0.43;
            return 0;
        }

        /// <summary>
        /// Funzione che calcola la caduta di tensione relativa
        /// </summary>
        /// <param name="P">Potenza assorbita</param>
        /// <param name="Vn">Tensione nominale</param>
        /// <param name="sezione">Sezione</param>
        /// <param name="L">Lunghezza linea</param>
        /// <param name="frequenza">Frequenza</param>
        /// <param name="cosfi">Cosfi</param>
        /// <returns></returns>
        public static double calcDV(double P,double Vn, double sezione, double L, double frequenza, double cosfi)
        {
            // 2·L counts both conductors of the line, and the tabulated value is scaled by L/1000.
            double resis = (resistenza(sezione) * 2 * L) / 1000;
            double ind = (2 * Math.PI * frequenza * ((induttanza(sezione) * 0.01) * 2 * L)) / 1000;
            // cosfi must lie in (0, 1]. Above 1, Acos gives NaN; at 0, the next line divides by
            // zero.
            double sin = Math.Sin(Math.Acos(cosfi));
            // Example: section 2.5, L=100, cosfi=1, P=2300, Vn=230. Then resis = 7.14·200/1000 =
            // 1.428, sin = 0, and DV = 10·1.428 = 14.28.
            double DV = P / (Vn * cosfi)*(resis * cosfi + ind * sin);
            return DV;
        }

        /// <summary>
        /// Funzione che calcola la caduta di tensione massima
        /// </summary>
        /// <param name="DV">Caduta di tensione assoluta</param>
        /// <param name="Vn">Tensione nominale</param>
        /// <returns></returns>
        public static double calcDVmax(double DV, double Vn)
        {
            // Percentage of Vn: DV=14.28 with Vn=230 gives about 6.21.
            return (DV * 100) / Vn;
        }
    }
}
