/*
 * Pump sizing helpers: power from flow, head and efficiency (e.g. Q 10, H 20, eta 0.7 gives about
 * 2.80), and a starts limit that drops stepwise: 30 up to P = 3 down to 10 above 10.
 */
namespace selbeZa
{
    public class Pompa
    {
		public static string[] Tipo = new string[] { "centrifuga", "volumetrica" };
        public Pompa()
        {
        }

		public static double getPotenza(double H, double Q, double eta)
        {
			return Q * 3600/1000 * H / (367 * eta);
        }

		public static int getMaxAttacchi(double P)
        {
			if (P <= 3) return 30;
			else if (P <= 5) return 25;
			else if (P <= 7) return 20;
			else if (P <= 10) return 15;
			return 10;
		}
    }
}
