/*
 * River cross-section built from points where x runs across the section and z is elevation. It
 * keeps a main-channel vertex range mainV1..mainV2, left, main and right reach lengths, and
 * per-segment values in S set by setK. calcValues subtracts Ymin, which getHTot sets, so getHTot
 * must run first. getPend combines two sections' main zones and mean reach length, and the static
 * helpers sum reach lengths along a list.
 */
namespace selbeZa
{
	public class sezAlveo : sezGen
	{
		public double hi;
		/// <summary>
		/// 1-based vertex indices; 0 means unset, which makes getS read S[0] and setK do nothing.
		/// </summary>
		int mainV1 = 0;
		int mainV2 = 0;
		double LL = 0;
		double LC = 0;
		double LR = 0;
		double Zmin = 0;

		public sezAlveo()
		{
			code = 9;
			tipo = tiposez.gen;
		}
		public sezAlveo(string Name, TipoFormulaPL formula_pl) : base(Name, formula_pl, 0)
		{
			code = 9;
			tipo = tiposez.gen;
		}
		/// <summary>
		/// Points are recreated one by one, so moving them in the copy leaves the original alone;
		/// copy.S must not be null.
		/// </summary>
		public sezAlveo(sezAlveo copy)
		{
			code = copy.code;
			tipo = copy.tipo;
			mainV1 = copy.mainV1;
			mainV2 = copy.mainV2;
			LL = copy.LL;
			LC = copy.LC;
			LR = copy.LR;
			if (copy.points != null && copy.points.Length > 0)
			{
				points = new point3D[copy.points.Length];
				for (int i = 1; i <= copy.points.Length; i++)
					points[i - 1] = new point3D(copy.points[i - 1].x, copy.points[i - 1].y, copy.points[i - 1].z);
			}
			S = new double[copy.S.Length];
			for (int i = 1; i <= copy.S.Length; i++)
				S[i - 1] = copy.S[i - 1];
		}
		public static pelleTro load()
		{
			return null;
		}
		public static pelleTro loadFromHECRAS()
		{
			return null;
		}

		/// <summary>
		/// Orders the x and z of points i and i+1, shifts z by Ymin and sets scarpa as run per unit
		/// rise (0 when flat); the last index returns unchanged. (0, 10) to (2, 11) with Ymin = 10
		/// gives xmin 0, xmax 2, ymin 0, ymax 1, scarpa 2.
		/// </summary>
		public override void calcValues(int i)
		{
			if (i >= points.Length - 1) return;
			if (points[i + 1].x > points[i].x)
			{
				xmin = points[i].x;
				xmax = points[i + 1].x;
			}
			else
			{
				xmin = points[i + 1].x;
				xmax = points[i].x;
			}
			if (points[i + 1].z > points[i].z)
			{
				ymin = points[i].z - Ymin;
				ymax = points[i + 1].z - Ymin;
			}
			else
			{
				ymin = points[i + 1].z - Ymin;
				ymax = points[i].z - Ymin;
			}
			if (ymax - ymin != 0)
				scarpa = (xmax - xmin) / (ymax - ymin);
			else
				scarpa = 0;
		}
		/// <summary>
		/// Returns {xmin, zmin, xmax, zmax}, or null when points is null.
		/// </summary>
		public override double[] getBounds()
		{
			if (points == null) return null;

			double xmin = 1e+9;
			double ymin = 1e+9;
			double xmax = -1e+9;
			double ymax = -1e+9;

			foreach (point3D p in points)
			{
				if (p.x < xmin) xmin = p.x;
				if (p.x > xmax) xmax = p.x;
				if (p.z < ymin) ymin = p.z;
				if (p.z > ymax) ymax = p.z;
			}

			double[] bounds = new double[4];
			bounds[0] = xmin;
			bounds[1] = ymin;
			bounds[2] = xmax;
			bounds[3] = ymax;
			return bounds;
		}

		/// <summary>
		/// Also stores the lowest elevation in Ymin for calcValues; the result is the elevation
		/// range.
		/// </summary>
		public override double getHTot()
		{
			if (points == null) return 0;
			double[] bounds = getBounds();
			Ymin = bounds[1];
			if (bounds != null)
				return bounds[3] - bounds[1];
			else return 0;
		}

		/// <summary>
		/// Accepted only when 1 ≤ v1 ≤ v2 ≤ point count; otherwise the previous zone stays.
		/// </summary>
		public void setMainZone(int v1, int v2)
		{
			if (points != null)
				if (v1 >= 1 && v1 <= points.Length && v2 >= v1 && v2 <= points.Length)
				{
					mainV1 = v1;
					mainV2 = v2;
				}
		}

		public void setLength(double LL, double LC, double LR)
		{
			this.LL = LL;
			this.LC = LC;
			this.LR = LR;
		}

		/// <summary>
		/// With mainV1 = 2 and mainV2 = 4 over five entries, S becomes left, main, main, right,
		/// right.
		/// </summary>
		public void setK(double Kleft, double KMain, double KRight)
		{
			if (mainV1 != 0 && mainV2 != 0)
			{
				for (int i = 1; i <= S.Length; i++)
				{
					if (i < mainV1) S[i - 1] = Kleft;
					else if (i >= mainV1 && i < mainV2) S[i - 1] = KMain;
					else if (i >= mainV2) S[i - 1] = KRight;
				}
			}
		}

		/// <summary>
		/// Once the zone is set, i is a 0-based index into S.
		/// </summary>
		public override double getS(int i)
		{
			if (mainV1 == 0 || mainV2 == 0)
				return S[0];
			else
				return S[i];
		}

		/// <summary>
		/// 0, as used by getPend and the static helpers, falls into the mean branch.
		/// </summary>
		public double getL(int i)
		{
			if (i == 1)
				return LL;
			else if (i == 2)
				return LC;
			else if (i == 3)
				return LR;
			else
				return (LL + LC + LR) / 3;  //Media
		}

		/// <summary>
		/// Average drop of the main-zone edge points over the mean reach length, positive when the
		/// next section is lower; both sections need a set zone, and a zero length returns 0.
		/// </summary>
		public double getPend(sezAlveo sezSucc)
		{
			double yInf = sezSucc.points[sezSucc.mainV1 - 1].z - points[mainV1 - 1].z;
			double ySup = sezSucc.points[sezSucc.mainV2 - 1].z - points[mainV2 - 1].z;
			double dy = -(yInf + ySup) / 2;
			double dx = getL(0);
			if (dx != 0)
				return dy / dx;
			else
				return 0;
		}

		public void traslaQuote(double dz)
		{
			foreach (point3D p in points)
				p.z += dz;
		}

		public void traslaGeometria(double ds)
		{
			foreach (point3D p in points)
				p.x += ds;
		}
		public double calcPend(sezAlveo sezSucc)
		{
			double pend = getPend(sezSucc);
			return pend;
		}
		public static double getL(sezAlveo[] list) // Geometrica
		{
			double L = 0;
			foreach (sezAlveo s in list)
				L += s.getL(0);
			return L;
		}
		/// <summary>
		/// With lengths 100 and 100, prog = 150 returns the first section (150 ≥ 0 + 100), while
		/// prog = 50 fails both tests and returns null.
		/// </summary>
		public static sezAlveo getSezBeforeProg(sezAlveo[] list, double prog) // Con integrazione geometrica
		{
			double dL = 0;
			foreach (sezAlveo sez in list)
			{
				if (prog >= dL + sez.getL(0)) return sez;
				dL += sez.getL(0);
			}
			return null;
		}

	}
}
