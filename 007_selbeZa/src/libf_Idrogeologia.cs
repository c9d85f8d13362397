/*
 * Gives the compensation slope for a movable check dam from sediment unit weight gamma_s, grain
 * size d50 and the flow data in vi. For relative depth hu/d50 of at least 6, it uses a fixed 0.06
 * coefficient divided by the section's getRi at hu. Shallower flow uses a squared power-law
 * expression in ksi and psi.
 */
using System;

namespace selbeZa
{
    public class libf_Idrogeologia
    {

        #region "Briglie movibili"

        /// <summary>
        /// Pendenza dovuta a circolazione [Duan]
        /// </summary>
        /// <param name="gamma_s">Peso di volume terreno sommerso [Kg/mc]</param>
        /// <param name="d50">Diametro terreno [m]</param>
        /// <param name="vi">Verifica idrogeologia</param>
        public static double calc_pendenzaCompensazioneBriglia(double gamma_s, double d50, selbeZa.VerIdr vi)
        {
            double ris = 0.00;
            double gamma_w = 1000.0; // [kg/m3]
            // Example: hu = 0.5 m and d50 = 0.05 m give a ratio of 10, so the first branch
            // applies.
            if(vi.hu/d50 >= 6.00)
            {
                ris = 0.06*(gamma_s-gamma_w)*d50/(gamma_w*vi.sez.getRi(vi.hu));
            }
            else
            {
                double c = vi.sez.getCordaMax();
                double u = vi.Qu;
                double g = 9.81;
                double h = vi.hu/d50;
                double theta =(gamma_s - gamma_w) / gamma_w;
                double ksi = 1.75 * Math.Pow(h, -0.117);
                double psi = 2.41 * (Math.Pow(h, -1.0/6.0) - 0.11*Math.Pow(h, -1.257)) * Math.Log(2.73 * h);
                ris = Math.Pow(Math.Pow(ksi, 10.0/3.0)/Math.Pow(psi, 7.0/3.0)* Math.Sqrt(g) * Math.Pow(theta, 5.0/3.0) * d50 / u * c, 2.00);
            }
            return ris;
        }


    #endregion


    }
}
