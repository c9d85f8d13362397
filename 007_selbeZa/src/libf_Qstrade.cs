/*
 * Hydraulics for road drainage: runoff from a paved strip, sheet-flow depth, and gutter flow from
 * Ks·R^(2/3)·√i for single and two-part triangular gutters. It also gives inlet capacity of
 * gratings and kerb openings, either as efficiency factors or as weir and orifice flow.
 * calc_E_Caditoia combines calc_Eo_Caditoia, calc_R1_Grata and calc_R2_Grata. calc_Q_CaditoiaBdL
 * chooses between two kerb-opening formulas by comparing depth with the opening height.
 */
using System;
namespace selbeZa
{
	public class libf_Qstrade
	{
		/// <summary>
		/// E.g. L = 100, b = 10, j = 36: Jev = 1e-5, A = 1000, result 10.
		/// </summary>
		public static double calcQ_Strada(double L, double b, double j)
		{
			double Kevasione = 1.0; //coeff deflusso evasione [-]
			double A = L * b; //area servita [m2]
			double Jev = j/1000/3600;	//pendenza evasione [m/s]
			double Q_strada = Kevasione * Jev * A * 1000;	//[l/s]
			return Q_strada;
		}

		/// <summary>
		/// Flow follows the resultant of the two slopes, so the path is lengthened to b·√(1 +
		/// (il/it)²); it = 0 divides by zero.
		/// </summary>
		public static double calc_hVeloStrada(double b, double il, double it, double j)
		{
			double I = Math.Sqrt(it * it + il * il);
			double bp = b * Math.Sqrt(1 + Math.Pow(il/it, 2));
			double hp = 0.0474 * Math.Sqrt(bp * j) * Math.Pow(I, -0.2);
			return hp;
		}

		/// <summary>
		/// Perimeter is the kerb face y plus the sloping bed √(y² + (y/J)²); area is b·y/2.
		/// </summary>
		public static double calc_RcunettaT(double y, double b, double J)
        {
			double Pp = y*(1 + Math.Sqrt(1 + 1/(J*J)));
			double A = b * y / 2;
			return A / Pp;
        }
		public static double calc_VcunettaT(double y, double b, double J, double Ks, double i)
        {
			double R = calc_RcunettaT(y,b,J);
			return Ks * Math.Pow(R, 2.0/3.0) * Math.Sqrt(i);
        }
		public static double calc_QcunettaT(double y, double b, double J, 
			double Ks, double i)
        {
			double A = b * y / 2;
			return calc_VcunettaT(y,b,J,Ks,i) * A;
        }

		public static double calc_R1cunettaT2(double y, double b1, double J1, double b2, double J2)
		{
			// yp is the depth at which the inner strip of width b1 is full.
			double yp = b1 * J1;	//y prime
			double A = y - yp;
			double Pp = (y + Math.Sqrt(yp * yp + b1 * b1));
			return (y + A)*b1/2/Pp;
		}
		public static double calc_R2cunettaT2(double y, double b1, double J1, double b2, double J2)
		{
			double yp = b1 * J1;
			double A = y - yp;
			double L = Math.Sqrt(A * A + b2 * b2);
			return A*b2/2/L;
		}
		public static double calc_V1cunettaT2(double y, double b1, double b2, double J1, 
			double J2, double Ks, double i)
		{
			double R = calc_R1cunettaT2(y, b1, J1, b2, J2);
			return Ks * Math.Pow(R, 2.0/3.0) * Math.Sqrt(i);
		}	
		public static double calc_V2cunettaT2(double y, double b1, double b2, double J1, 
			double J2, double Ks, double i)
		{
			double R = calc_R2cunettaT2(y, b1, J1, b2, J2);
			return Ks * Math.Pow(R, 2.0/3.0) * Math.Sqrt(i);
		}	

		/// <summary>
		/// Splits the flow into two strips of widths b1 and b2, each with its own radius and
		/// velocity, and adds the two discharges.
		/// </summary>
		public static double calc_QcunettaT2(double y, double b1, double b2, double J1, 
			double J2, double Ks, double i)
		{
			double A1 = b1 * y/2;
			double A2 = b2 * y/2;
			double V1 = calc_V1cunettaT2(y, b1, b2, J1, J2, Ks, i);
			double V2 = calc_V2cunettaT2(y, b1, b2, J1, J2, Ks, i);
			double Q1 = V1 * A1;
			double Q2 = V2 * A2;
			return Q1 + Q2;
		}

		/// <summary>
		/// Share of the flow passing over a grate of width l in a flow b wide: l = b gives 1, l =
		/// b/2 gives about 0.84.
		/// </summary>
		public static double calc_Eo_Caditoia(double l, double b)
		{
			return 1 - Math.Pow(1 - l/b, 8.0/3.0);
		}

		/// <summary>
		/// An unlisted position returns 0.
		/// </summary>
		public static double calc_vo_Grata(grata_posizione pos_grata, double L)   	//[m/s]
		{
			if (pos_grata == grata_posizione.direzione_corrente)
				return 2.54 * Math.Pow(L, 0.51);
			else if (pos_grata == grata_posizione.trasversale_corrente)
				return 1.86 * Math.Pow(L, 0.79);
			else
				return 0;
		}
		/// <summary>
		/// Above vo, capture drops by 0.3 for each m/s of excess; e.g. v − vo = 1 gives 0.7.
		/// </summary>
		public static double calc_R1_Grata(grata_posizione pos_grata, double L, double v)
		{
			double vo = calc_vo_Grata(pos_grata, L);	//[m/s]
			double R1 = 1;
			if (v > vo)
				R1 = 1 - 0.3 * (v - vo);
			return R1;
		}
		public static double calc_R2_Grata(double L, double J, double v) //J[m/m], v[m/s]
		{
			return 1/ (1 + 0.083 * Math.Pow(v, 1.8)/(J * Math.Pow(L, 2.3)));
		}
		/// <summary>
		/// Frontal share Eo is captured at rate R1 and side share 1 − Eo at rate R2.
		/// </summary>
		public static double calc_E_Caditoia(grata_posizione pos_grata, double L, double l, double b, double J, double v)
		{
			double Eo = calc_Eo_Caditoia(l,b);
			double R1 = calc_R1_Grata(pos_grata, L, v);
			double R2 = calc_R2_Grata(L, J, v);
			return R1 * Eo + R2 * (1 - Eo);
		}
		public static double calc_L_Griglia(double p, double y, double v)
		{
			//y, v m
			double E0 = y;
			// Specific energy y + v²/2g. E0/E must lie strictly between 0 and 1, otherwise B1
			// divides by zero (v = 0) or takes a negative root.
			double E = y + v * v / (2 * ExtMath._g);
			double Te = 0.6;
			double A1 = 1/Math.Sin(Math.Sqrt(E0/E));
			double B1 = 3/Math.Sqrt((E0/E)*(1-(E0/E)));
			return E / (2 * Te * p) * (A1 + B1);
		}
		public static double calc_L_Bocca(double y, double J, double v)
		{
			//y, v m
			double E0 = y;
			double E = y + v * v / (2 * ExtMath._g);
			double Te = 0.3;

			return E / (6 * Te * J) * (2 - (2 - 5 * E0/E)*Math.Sqrt(1-(E0/E)));
		}
		public static double calc_Qstramazzo_CaditoiaGriglia(double l, double h)
		{
			double Qsfioramento = 0.385 * l * h * Math.Sqrt(2 * ExtMath._g * h);
			return Qsfioramento;
		}
		public static double calc_Qbattente_CaditoiaGriglia(double L, double l, double h0, bool bMarciapiede)
		{
			double Te = 0.67;
			double A = l * L;
			double Q = Te * A * Math.Sqrt(2 * ExtMath._g * h0);
			return Q;
		}
		public static double calc_Qstramazzo_CaditoiaBdL(double l, double h)
		{
			//Caso criticità C2 del manuale
			return 0.28 * l * h * Math.Sqrt(2 * ExtMath._g * h);
		}
		public static double calc_Qstramazzo_CaditoiaBdLdepresso(double l, double h, double d)
		{
			//depresso
			return 0.28 * (l + 1.8 * d) * h * Math.Sqrt(2 * ExtMath._g * h);
		}
		/// <summary>
		/// The overload is chosen by argument count; this one treats the opening of height z as an
		/// orifice under head h − z/2.
		/// </summary>
		public static double calc_Qstramazzo_CaditoiaBdL(double l, double h, double z)
		{
			//Caso criticità C1 del manuale
			return 0.67 * l * z * Math.Sqrt(2 * ExtMath._g * (h - z / 2));
		}
		public static double calc_Q_CaditoiaBdL(double l, double h, double z, double d)
        {
			double Q = 0;
			
			// E.g. z = 0.1: h = 0.12 uses the weir form with length l + 1.8·d, while h = 0.2 uses
			// the orifice form, where d plays no part.
			if (h < 1.4*z) // tirante idraulico = 1.4 * altoMarciapiede
				Q = calc_Qstramazzo_CaditoiaBdL(l + 1.8 * d, h);
			else
				Q = calc_Qstramazzo_CaditoiaBdL(l, h, z);
			return Q;
        }

		public enum caditoia_tipo
		{
			griglia,
			bocca_lupo,
			griglia_bocca_lupo,
			fessura
		}
		public enum grata_posizione
        {
			direzione_corrente,
			trasversale_corrente
        }
	}


}
