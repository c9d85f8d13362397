/*
 * Weir and orifice discharge formulas. Each one is a coefficient times a size times a velocity
 * built from √(2·ExtMath._g·h).
 */
using System;
namespace selbeZa
{
    public class Foronomia
    {
        public Foronomia()
        {
        }

		/// <summary>
		/// V-notch: 8/15·mu·tan(alfa)·√(2g)·h^2.5, with alfa the half-angle in degrees.
		/// </summary>
		public static double calcQStramazzoThompson(double mu, double alfa, double h)
        {
			return 16.0/30.0 * mu *  Math.Tan(alfa*Math.PI/180) * 
				Math.Sqrt(2 * ExtMath._g) * Math.Pow(h, 2.5);
        }
		public static double calcQStramazzoBazin(double mu, double L, double h)
        {
			return 2.0 / 3.0 * mu * L * Math.Sqrt(2 * ExtMath._g) * Math.Pow(h, 1.5);
        }
		public static double calcQStramazzoLargaSoglia(double mu, double b, double h)
        {
			return 0.385 * b * Math.Sqrt(2 * ExtMath._g) * Math.Pow(h, 1.5);
        }
		public static double calcQBattenteLuce(double mu, double A, double h)
        {
			return mu * A * Math.Sqrt(2 * ExtMath._g * h);
        }
		/// <summary>
		/// Sluice gate: opening a times width L gives the area, under head H.
		/// </summary>
		public static double calcQBattenteParatoia(double mu, double a, double L, double H)
        {
			return mu * a * L * Math.Sqrt(2 * ExtMath._g * H);
        }
	}
}
