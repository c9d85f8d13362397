/*
 * Pump helpers: a power estimate from head, flow and efficiency, and a cap on the number of starts
 * that falls as power rises.
 */
namespace selbeZa
{
    public class Pompa
    {
        public static string[] Tipo = new string[2] { "centrifuga", "volumetrica" };

        public static double getPotenza(double H, double Q, double eta)
        {
            // Q times 3.6, so Q = 10 gives 36; eta = 0 then divides by zero.
            double Qmc = Q * 3600 / 1000;
            double P = Qmc * H / (367 * eta);
            return P;
        }
        /// <summary>
        /// Upper bounds are inclusive: P = 5 gives 25, P = 5.1 gives 20.
        /// </summary>
        public static int getMaxAttacchi(double P)
        {
            if (P <= 3) return 30;
            else if (P <= 5) return 25;
            else if (P <= 7) return 20;
            else if (P <= 10) return 15;
            else return 10;
        }

    }
}
