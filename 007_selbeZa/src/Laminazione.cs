/*
 * Models flood attenuation in a storage tank. A Serbatoio holds a list of outlets (Luce) and a
 * water level, and sums the outlets' discharges. SerbatoioRett supplies plan area, stored volume
 * and level change for a rectangular tank. getVs_AlfonsiOrsi gives a storage volume in closed form
 * from peak and outflow values. calc builds a sample tank with one rectangular opening and a
 * three-point inflow hydrograph.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
    public class Laminazione
    {
		/// <summary>
		/// E.g. tp = 2, tc = 1, Qp = 10, Qu = 5: 20 − 10 − 5 + 25/100 = 5.25.
		/// </summary>
		public static double getVs_AlfonsiOrsi(double tp, double tc, double Qp, double Qu)
        {
			return tp*Qp - tp * Qu - tc * Qu + tc * Qu * Qu / (Qp * Qp);
        }
		public static void calc()
        {
			//esempio diagramma laminazione
			SerbatoioRett serb = new SerbatoioRett(3, 4,2);
			serb.addluceRett(0.5, 0.5, 1.5, 0.60);
			Idrogramma I = new Idrogramma();
			I.add(0, 50);
			I.add(1, 45);
			I.add(2, 40);
			Idrogramma Qu = (Idrogramma)serb.getQu(I);
         }
	}
	public class Luce
	{
		public double hg;
		public double mu;

		public Luce(double hg, double mu)
		{
			this.hg = hg;
			this.mu = mu;
		}

		/// <summary>
		/// Zero in the base class, so getQ gives 0 unless a subclass such as LuceRett overrides
		/// this.
		/// </summary>
		public virtual double getArea() { return 0; }

		public double getQ(double h)
		{
			return getArea() * mu * Math.Sqrt(9.81 * h);
		}
	}
	public class LuceRett : Luce
	{
		public double b;
		public double h;

		public LuceRett(double b, double h, double hg, double mu) : base (hg, mu)
        {
			this.b = b;
			this.h = h;
        }

		public override double getArea()
		{
			return b * h;
		}
	}

	public class Serbatoio
	{
		public double hs;
		private List<Luce> luci;
		public double Qu;
		public double h;

		public Serbatoio(double hs)
        {
			this.hs = hs;
			luci = new List<Luce>();
			Qu = 0;
			h = 0;
        }

		public virtual double getA(double h)
		{
			return 0;
		}

		public virtual double getW(double h)
        {
			return 0;
        }

		public virtual double getdh(double dW) { return 0; }

		public void addluce(Luce luce)
        {
			luci.Add(luce);
        }

		public void addluceRett(double b, double h, double hg, double mu)
        {
			luci.Add(new LuceRett(b, h, hg, mu));
        }

		public void setQuConst(double Qu)
        {
			this.Qu = Qu;
        }

		public double calcQu(double h)
        {
			double retValue = 0;
			// Outlets are summed only while no constant outflow is set; after setQuConst with a
			// nonzero value, or with no outlets, the result is 0.
			if (Qu == 0 && luci.Count > 0)
            {
				foreach (Luce luce in luci)
                {
					retValue += luce.getQ(h);
                }
            }
			return retValue;
        }

		public void seth(double h)
        {
			this.h = h;
        }

		public Ft getQu(Ft Qe)
        {
			Idrogramma retValue = new Idrogramma();
			getW(h);
			return retValue;
        }

	}

	public class SerbatoioRett : Serbatoio
    {
		public SerbatoioRett(double B1, double B2, double hs) : base(hs)
        {
			this.B1 = B1;
			this.B2 = B2;
        }

		public double B1;
		public double B2;

		/// <summary>
		/// Plan area is constant, so volume grows linearly: 3 × 4 × 2 = 24.
		/// </summary>
		public override double getA(double h)
		{
			return B1 * B2;
		}
		public override double getW(double h)
		{
			return B1 * B2 * h;
		}

		/// <summary>
		/// Uses the area at the stored level h; e.g. dW = 6 on a 3 × 4 tank gives 0.5.
		/// </summary>
		public override double getdh(double dW)
		{
			return  dW / getA(h);
		}
	}
}
