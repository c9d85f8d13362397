/*
 * A river cross-section built from surveyed points, with x across the section and z as elevation.
 * The main channel lies between 1-based vertex indices mainV1 and mainV2, with 0 meaning unset,
 * and there are three reach lengths LL, LC and LR. The section derives bounds, total height and
 * per-segment geometry for its base class, and assigns roughness per vertex into S. Between
 * successive sections it gives bed slope and reach lengths. Static helpers sum lengths over an
 * ordered array of sections.
 */
using System;
namespace selbeZa
{
    public class sezAlveo : sezGen
    {
		public sezAlveo()
		{
			code = 9;
			tipo = sezIdr.tiposez.gen;
		}

		public sezAlveo(String Name, sezIdr.TipoFormulaPL formula_pl) : base(Name, formula_pl, 0)
		{
			code = 9;
			tipo = sezIdr.tiposez.gen;
		}

		/// <summary>
		/// Each point becomes a new point3D, so shifting the copy leaves the source untouched;
		/// copy.S must not be null.
		/// </summary>
		public sezAlveo(sezAlveo copy)
		{
			this.code = copy.code;
			this.tipo = copy.tipo;
			this.mainV1 = copy.mainV1;
			this.mainV2 = copy.mainV2;
			this.LL = copy.LL;
			this.LC = copy.LC;
			this.LR = copy.LR;
			if (copy.points!=null && copy.points.Length>0)
			{
				points = new point3D[copy.points.Length];
				for (int i=1; i<=copy.points.Length; i++)
				{
					this.points[i-1] = new point3D(copy.points[i-1].x, copy.points[i-1].y, copy.points[i-1].z);
				}
			}
			this.S = new double[copy.S.Length];
			for (int i=1; i<=copy.S.Length; i++)
			{
				this.S[i-1] = copy.S[i-1];
			}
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
		/// Segment i runs from point i to point i + 1. Elevations are taken relative to Ymin, which
		/// getHTot sets. scarpa is horizontal over vertical extent, and 0 for a flat segment. The
		/// last index changes nothing.
		/// </summary>
		public override void calcValues(int i)
		{
			if (i>=points.Length-1)
			{
				return;
            }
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
			} else
			{
				ymin = points[i + 1].z - Ymin;
				ymax = points[i].z - Ymin;
			}
			if (ymax - ymin != 0)
				scarpa = (xmax - xmin) / (ymax - ymin);
			else 
				scarpa = 0;
		}

		public override double[] getBounds()
		{
			if (points == null) return null;
			double xmin = 1000000000;
			double ymin = 1000000000;
			double xmax = -1000000000;
			double ymax = -1000000000;
			for (int i=0; i<points.Length; i++)
			{
				if (points[i].x < xmin) 
					xmin = points[i].x;
				if (points[i].x > xmax)
					xmax = points[i].x;
				if (points[i].z < ymin) 
					ymin = points[i].z;
				if (points[i].z > ymax)
					ymax = points[i].z;
			}
			// Order is {xmin, zmin, xmax, zmax}; z fills the y slots.
			double[] retValue = { xmin, ymin, xmax, ymax };
			return retValue;
		}

		public override double getHTot()
		{
			double retValue = 0;
			if (points == null) return 0;
			double[] pts = getBounds();
			// Ymin is stored here and then subtracted by calcValues, so getHTot must run first.
			Ymin = pts[1];
			if (pts !=null ) retValue = pts[3] - pts[1];
			return retValue;
		}

		public void setMainZone(int v1, int v2)
		{
			// Ignored unless 1 ≤ v1 ≤ v2 ≤ number of points.
			if (points != null && v1 >= 1 && v1 <= points.Length 
				&& v2 >= v1 && v2 <= points.Length)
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

		public void setK(double Kleft, double KMain, double KRight)
		{
			// Does nothing until setMainZone has run. With mainV1 = 3 and mainV2 = 6 over 8
			// entries, entries 1–2 get Kleft, 3–5 KMain and 6–8 KRight.
			if (mainV1 != 0 && mainV2 != 0)
			{
				for (int i=1; i<=S.Length; i++)
				{
					if (i < mainV1) S[i - 1] = Kleft;
					else if (i >= mainV1 && i < mainV2) S[i - 1] = KMain;
					else if (i>= mainV2) S[i - 1] = KRight;
				}
			}
		}

		public override double getS(int i)
		{
			// Without a main zone every segment uses S[0]; otherwise i indexes S 0-based.
			if (mainV1 == 0 || mainV2 == 0)
				return S[0];
			return S[i];
		}

		public double getL(int i)
		{
			// Any i other than 1–3, such as the 0 used below, returns the mean of the three.
			if (i == 1) return LL;
			if (i == 2) return LC;
			if (i == 3) return LR;
			return (LL + LC + LR) / 3;
		}

		public double getPend(sezAlveo sezSucc)
		{
			// Averages the drop of the two main-channel vertices to the next section, positive
			// when the next is lower; e.g. drops of 0.2 and 0.4 over a mean length of 100 give
			// 0.003.
			double dz1 = sezSucc.points[sezSucc.mainV1 - 1].z - points[mainV1-1].z;
			double dz2 = sezSucc.points[sezSucc.mainV2-1].z - points[mainV2-1].z;
			double dz = -(dz1 + dz2) / 2;
			double dx = getL(0);
			if (dx != 0)
				return dz / dx;
			return 0;
		}

		public void traslaQuote(double dz)
		{
			// Points are changed in place; foreach can assign p.z only because point3D is a
			// reference type.
			foreach (point3D p in points)
			{
				p.z += dz;
			}
		}

		public void traslaGeometria(double ds)
		{
			foreach (point3D p in points)
			{
				p.x += ds;
			}
		}

		public double calcPend(sezAlveo sezSucc)
		{
			return getPend(sezSucc);
		}

		public static double getL(sezAlveo[] list)
        {
			double retValue = 0;
			foreach (sezAlveo sez in list)
			{
				retValue += sez.getL(0);
            }
			return retValue;
        }

		public static sezAlveo getSezBeforeProg(sezAlveo[] list, double prog)
        {
			double p = 0;
			// Returns the first section whose cumulative end p + length is at or below prog; e.g.
			// lengths 100, 100 and prog 150 return the first, while prog 50 returns null.
			foreach (sezAlveo sez in list)
            {
				if (prog >= p + sez.getL(0))
					return sez;
				p += sez.getL(0);
            }
			return null;
        }

		private int mainV1;
		private int mainV2;
		private double LL;
		private double LC;
		private double LR;
		public double hi = 0;
		private double Zmin;
	}
}
