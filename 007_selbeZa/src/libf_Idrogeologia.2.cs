using System;

namespace selbeZa
{
    public class libf_Idrogeologia
    {
        
        //pendenza di compensazione al piede della briglia (Ciabatta) (calcolata mediante formula del Meyer Peter Muller)
        public static double calc_pendenzaCompensazioneBriglia(double gamma_s, double d50, VerIdr vi)
        {
            double pendComp = 0;

            // Weights are in kgf/m³, so water is 1000 and gamma_s must use the same unit.
            double gamma_w = 1000;
            //gamma_s sta per peso specifico terreno

            if (vi.hu / d50 >= 6)
            {
                double psiss = 0.06;
                // The result is the slope at which the bed shear equals the critical Shields
                // shear, θc·(γs-γw)·d50 / (γw·Ri).
                pendComp = psiss * (gamma_s - gamma_w) * d50 / (gamma_w * vi.sez.getRi(vi.hu)); //rapporto tra tensione calcolata e tensione critica del Shields
            }
            else
            {
                double B = vi.sez.getCordaMax(); //larghezza alveo max 
                double Q = vi.Qu;
                double g = 9.81;
                double h = vi.hu;
                double A1 = h / d50;
                double A2 = (gamma_s - gamma_w) / gamma_w;

                double A3 = 1.75 * Math.Pow(A1, -(0.117));
                double A = Math.Pow(A3, (10.0 / 3.0)); //formula dell'elevamento del numeratore in kg/s
                double B1 = 2.41 * (Math.Pow(A1, -(1.0 / 6.0)) - 0.11 * Math.Pow(A1, -1.257)) * (Math.Log(2.73 * A1));//riporto la formula al denominatore in valore numerico
                double B2 = Math.Pow(B1, (7.0 / 3.0));
                double W = Math.Sqrt(g);
                double R =Math.Pow(A2,(5.0 / 3.0));


                // Squaring the grouped term gives the slope, and Q must be nonzero.
                pendComp = Math.Pow((A / B2 * W * R * d50 / Q * B), 2); //rapporto tra tensione calcolata e tensione critica del Shields                

            }

            return pendComp;
        }
    }
}
