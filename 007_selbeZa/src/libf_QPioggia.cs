/*
 * Rainfall-runoff formulas: several empirical concentration times for a catchment, rainfall
 * intensity from a depth curve a·tⁿ, and peak discharge Phi·Ip·Ab/3.6.
 */
using System;
namespace selbeZa 
{
	public class libf_QPioggia
	{
		public libf_QPioggia()
		{

		}

		public static double calcTc_Giandotti(double Ab, double L, double H)
		{
			return (4 * Math.Pow(Ab, 0.5) + 1.5 * L) / (0.8 * Math.Pow(H, 0.5));
		}

		public static double calcTc_Ventura(double Ab, double i)
		{
			return 0.127 * Math.Pow((Ab / i), 0.5);
		}

		public static double calcTc_Pasini(double Alfa, double Ab, double L, double i)
		{
			double H = Math.Pow(Ab, 0.333) * Math.Pow(L, 0.333);
			return Alfa * H / Math.Pow(i, 0.5);
		}
		public static double calcTc_Kirpich(double Zmax, double Zo, double L, double Lm)
		{
			double H = Zmax - Zo;
			double i = H / (L * 1000);
			return 0.0662 * (Math.Pow(Lm, 0.77) / Math.Pow(i, 0.385));
		}
		public static double calcTc_Kirpich(double i, double L, double Lm)
		{
			//i = H/L
			return 0.0662 * (Math.Pow(Lm, 0.77) / Math.Pow(i, 0.385));
		} 
		public static double calcTc_Viparelli(double L, double V)
		{
			return 0.2778333333333334 * (L / V);
		}
		/// <summary>
		/// Depth divided by duration; e.g. a = 40, n = 0.5, t = 4 gives 40·2/4 = 20.
		/// </summary>
		public static double calcIp(double a, double n, double t)
		{
			return a * Math.Pow(t, n)/t;
		}

		/// <summary>
		/// E.g. Phi 0.5, Ip 36, Ab 2 gives 10.
		/// </summary>
		public static double calcQBacino_razionale(double Ab, double Phi, double Ip)
		{
			//Ip = [mm/h]
			//Ab = [Km2]
			return Phi * Ip * Ab / 3.6;
		}
	}
}
