/*
 * Sizes concrete thrust blocks for pressurised pipes. Static helpers compute the hydraulic thrust
 * at branches, reducers and plan bends from a diameter in millimetres and a pressure. Soil and
 * concrete formulas then check the block against that thrust. An instance holds one block's
 * geometry: the constructor fixes L and derives L1, h1 and h from it. The section fields Lmin,
 * Lmax, Lint, hi, hs, Si, Ss and diametro must be set by the caller before getVolumeBlocco,
 * getHBlocco, calcSpintaPassiva or calcMStab are used.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
	public class BloccoAncoraggio
	{
		#region PUBLIC FIELDS
		public double L;
		public double L1;
		public double h1;
		public double h;
		public double Lmin;
		public double Lmax;
		public double Lint;
		public double hi;
		public double hs;
		public double Si;
		public double Ss;
		/// <summary>
		/// Pipe diameter in millimetres; each use divides it by 1000 and adds it in metres to the
		/// upper thickness.
		/// </summary>
		public double diametro;

		/// <summary>
		/// Static, so changing it alters the weight of every block, not just one instance.
		/// </summary>
		public static double gamma_cls = 22;    //kN/m3
		public static double gamma_t = 18;      //kN/m3
		#endregion
		/// <summary>
		/// Only L, L1, h1 and h get values here; e.g. L = 2 gives L1 = 0.8, h1 = 1.6, h = 1.2.
		/// </summary>
		public BloccoAncoraggio(double L)
		{
			this.L = L;
			L1 = getDefaultL1(L);
			h1 = getDefaulth1(L);
			h = getDefaulth(L);
		}

		/// <summary>
		/// Trapezoid with parallel sides L and L1 over height h1, extruded by h; with the defaults
		/// for L = 2 this is (2 + 0.8) × 1.6 / 2 × 1.2 = 2.688.
		/// </summary>
		public double getVolume() { return (L + L1) * h1 / 2 * h; }

		public double getPeso() { return getVolume() * gamma_cls; }

		/// <summary>
		/// Lower trapezoid (Lmax, Lmin over hi) of thickness Si plus upper trapezoid (Lmax, Lint
		/// over hs) of thickness Ss plus the pipe diameter; k = 1 returns the upper part, k = 2 the
		/// lower, any other k both.
		/// </summary>
		public double getVolumeBlocco(int k)
        {
            double A1 = ((Lmax + Lmin) * hi / 2);
            double A2 = ((Lmax + Lint) * hs / 2);

            double V1 = A1 * Si;
            double V2 = A2 * (Ss + diametro/1000);
            if (k == 1) return V2;
            else if (k == 2) return V1;
            return V1+V2;
        }

		public double getHBlocco()
        {
            return Ss + diametro / 1000 + Si;
        }

		/// <summary>
		/// Passive resistance between depths r and H across width Lmax: friction term
		/// 0.5·gamma_t·(H² − r²)·Kp plus cohesion term 2·c·(H − r)·√Kp.
		/// </summary>
		public double calcSpintaPassiva(double H, double Kp, double r, double coesione)
		{
			return 0.5 * gamma_t * (Math.Pow(H, 2) - Math.Pow(r, 2)) * Lmax * Kp +
				2 * coesione * (H - r) * Lmax * Math.Sqrt(Kp);
		}

		/// <summary>
		/// Sp acts at H/3; each weight acts at a trapezoid centroid h/3·(a + 2b)/(a + b), measured
		/// from the Lmax side. Here V1 is the upper part (k = 1) and V2 the lower (k = 2).
		/// </summary>
		public double calcMStab(double H, double Sp)
        {
			double V1 = getVolumeBlocco(1) * gamma_cls;
			double V2 = getVolumeBlocco(2) * gamma_cls;
			double bs = hs/3 * (Lmax + 2*Lint)/(Lmax + Lint);
			double bi = hi/3 * (Lmax + 2* Lmin)/(Lmax + Lmin);
			return Sp * H / 3 + V1 * bs + V2 * bi;
		}

		#region STATIC METHODS
		public static BloccoAncoraggio[] getBlocks(double Lini, double Lend, double Lstep)
		{
			List<BloccoAncoraggio> retValue = new List<BloccoAncoraggio>();
			// Runs while l ≤ Lend, so Lend is included only if repeated floating-point addition
			// lands on it; Lstep must be positive for the loop to end.
			for (double l=Lini; l<=Lend; l += Lstep)
            {
				retValue.Add(new BloccoAncoraggio(l));
            }
			return retValue.ToArray();
		}

		/// <summary>
		/// Pressure on the full bore; the ×100 turns bar on m² into kN. E.g. De = 200, p = 10:
		/// π·0.04/4 ≈ 0.0314 m², ×100 ×10 ≈ 31.4.
		/// </summary>
		public static double calcSpintaDiramazione(double De, double p)
		{
			double R = De / 1000;
			double Area = 100 * Math.PI * Math.Pow(R, 2) / 4;
			return p * Area;
		}
		/// <summary>
		/// Pressure on the ring between the two bores; the result is negative when De2 is larger
		/// than De.
		/// </summary>
		public static double calcSpintaCambioDiametro(double De, double De2, double p)
		{
			double R = De / 1000;
			double R2 = De2 / 1000;
			double Area = 100 * Math.PI * (Math.Pow(R, 2) - Math.Pow(R2, 2)) / 4;
			return p * Area;
		}
		/// <summary>
		/// 2·p·A·sin(angle/2) with angle in degrees; a 90° bend gives about 1.41 times
		/// calcSpintaDiramazione for the same De and p.
		/// </summary>
		public static double calcSpintaCurvaPlanimetrica(double De, double p, double angle)
		{
			double R = De / 1000;
			double Area = Math.PI * Math.Pow(R, 2) / 4;
			double alfarad = angle * Math.PI / 180;
			return 2 * p * 100 * Area * Math.Sin(alfarad/2);
		}
		/// <summary>
		/// The first 0.5 m above the bed is subtracted; e.g. W = 10, Hposa = 1.5 gives √(1.25·10/1)
		/// ≈ 3.54, and cover of 0.5 or less returns 0.
		/// </summary>
		public static double getLunghezzaBloccoRettangolare(double W, double Hposa)
		{
			//W= peso blocco
			//1.25 = coeff sicurezza
			//H= altezza rilevato sopra la posa
			double Hgiunto = 0.50;  //hardcoded
			double HPosa = Hposa - Hgiunto;
			if (HPosa <= 0) return 0;
			return Math.Sqrt(1.25 * W / HPosa);
		}

		public static double getDefaultL1(double L) { return 0.4 * L; }
		public static double getDefaulth(double L)  { return 0.6 * L; }
		public static double getDefaulth1(double L) { return 0.8 * L; }

		/// <summary>
		/// phi in degrees; Coeff = tan²(45 + phi/2), so phi = 30 gives 3.
		/// </summary>
		public static double calcSpintaRankine(double H, double H1, double L, double phi, double ps, double c)
		{
			double ho = H - H1;
			double ho2 = H * H - H1 * H1;
			double Coeff = Math.Pow(Math.Tan((45 + phi / 2) * Math.PI / 180), 2);
			return 0.5 * ps * ho2 * L * Coeff + 2 * c * ho * L * Math.Sqrt(Coeff);
		}

		public static double calcReazioneBloccoGravità(double W, double f, double ns)
		{
			return W * f / ns;
		}

		public static double calcSigmaClsBloccoGravità(double R, double L1, double De)
		{
			return R / (L1 * De);
		}
		/// <summary>
		/// Returns {min, max} edge pressures of a linear distribution with eccentricity R/Wamm
		/// across h1. E.g. W = 2, L = 2, h1 = 1, R = 5: the mean is 25, ecc = 0.1, giving {10, 40}.
		/// sig1 goes negative once ecc exceeds h1/6.
		/// </summary>
		public static double[] calcSigmaTerrenoBloccoGravità(double R, double L, double h1, double W)
        {
			double gamma = 25;	//hardcoded [kN/m3]
			//W in kN
			//L, h1 in m
			double Wamm = W * gamma;	//peso ammorsamento
			double Area = h1 * L;	//area base ammorsamento
			double ecc = R/Wamm;
			double sig1 = Wamm / Area * (1 - 6 * ecc / h1);
			double sig2 = Wamm / Area * (1 + 6 * ecc / h1);
			double[] retValue = { sig1, sig2 };
			return retValue;
		}
		#endregion
	}
}
