using System;

namespace selbeZa
{
    public class Movimenti_Terra
    {
        /// <summary>
        /// Metodo delle sezioni ragguagliate. Si integrano i volumi tra le sezioni
        /// con l'aiuto delle aree scavo
        /// </summary>
        /// <returns>Il Volume di scavo totale</returns>
        public static double calcVscavoSezioniRagguagliate(double A1, double A2, double L)
        {
            // Average end area times length. A positive area means cut and a negative area means
            // fill.
            double area = (Math.Abs(A1) + Math.Abs(A2)) / 2 * L;
            if ((A1 >= 0 && A2 > 0) || (A1 > 0 && A2 >= 0))
            {
                return Math.Abs(area);

            }
            else if ((A1 >= 0 && A2 < 0) || (A1 > 0 && A2 <= 0))
            {
                // When the signs differ, the volume is split in proportion to the two areas. A1 =
                // 6, A2 = -2, L = 10 gives 40, of which 30 is cut and 10 is fill.
                return Math.Abs(area * A1 / (Math.Abs(A1) + Math.Abs(A2)));
            }
            else if ((A1 <= 0 && A2 > 0) || (A1 < 0 && A2 >= 0))
            {
                return Math.Abs(area * A2 / (Math.Abs(A1) + Math.Abs(A2)));
            }
            // Two zero areas, or two fill areas, give no cut.
            return 0;
        }

        /// <summary>
        /// Metodo delle sezioni ragguagliate. Si integrano i volumi tra le sezioni
        /// con l'aiuto delle aree di riporto
        /// </summary>
        /// <returns>Il Volume di riporto totale</returns>
        public static double calcVriportoSezioniRagguagliate(double A1, double A2, double L)
        {
            double area = (Math.Abs(A1) + Math.Abs(A2)) / 2 * L;
            if ((A1 <= 0 && A2 < 0) || (A1 < 0 && A2 <= 0))
            {
                return Math.Abs(area);

            }
            else if ((A1 >= 0 && A2 < 0) || (A1 > 0 && A2 <= 0))
            {
                return Math.Abs(area * A2 / (Math.Abs(A1) + Math.Abs(A2)));
            }
            else if ((A1 <= 0 && A2 > 0) || (A1 < 0 && A2 >= 0))
            {
                return Math.Abs(area * A1 / (Math.Abs(A1) + Math.Abs(A2)));
            }
            return 0;
        }


    }
}
