/*
 * Two-zone triangular gutter: an inner part of width b1 reaches depth Altezza − h1, and an outer
 * part widens to Base. nZone = 2, and chi and sigma take i = 0 for the inner zone and i = 1 for
 * the outer.
 */
using System;
namespace selbeZa
{
    public class sezCunettaT2 : sezIdr
    {
		public sezCunettaT2()
		{
			code = 11;
			tipo = sezIdr.tiposez.cunettaT2;
			nZone = 2;
		}

		public sezCunettaT2(String Name, double Base, double Altezza,
			double b1, double h1,
			sezIdr.TipoFormulaPL formula_pl, double S1) : base(Name, formula_pl, S1)
		{
			this.code = 11;
			this.tipo = sezIdr.tiposez.cunettaT2;
			this.Base = Base;
			this.Altezza = Altezza;
			this.b1 = b1;
			this.h1 = h1;
			nZone = 2;
		}

		public override double getHTot()
		{
			return Base * Altezza / 2;
		}

		public override double getCordaMax()
		{
			return Base;
		}

		/// <summary>
		/// Up to hMin the width follows the inner slope, above it Base/Altezza; e.g. Base 2,
		/// Altezza 0.2, b1 0.5, h1 0.1 gives 0.25 at h = 0.05 and 1.5 at h = 0.15.
		/// </summary>
		public override double getCorda(double h)
		{
			double retValue = 0;
			if (h > (Altezza - h1))
				retValue = h * Base / Altezza;
			else
				retValue = h * b1 / (Altezza - h1);
			return retValue;
		}

		/// <summary>
		/// Above hMin the inner zone keeps its full sloping side √(hMin² + b1²). The outer zone
		/// counts only its bed, which grows with h − hMin, and it is 0 at or below hMin.
		/// </summary>
		public override double chi(double h, int i)
		{
			double retValue = 0;
			double hMin = Altezza - h1;
			if (i == 0)
			{
				if (h > hMin)
					retValue = h + Math.Sqrt(hMin * hMin + b1 * b1);
				else
				{
					double b = getCorda(h);
					retValue = h + Math.Sqrt(h * h + b * b);
				}
			}
			else
			{
				if (h > Altezza - h1)
					retValue = (h - hMin) * (Base - b1) / h1;
				else
					retValue = 0;
			}
			return retValue;
		}

		public override double sigma(double h, int i)
		{
			double retValue = 0;
			double b = getCorda(h);
			double hMin = Altezza - h1;
			if (i==0)
			{
				if (h< hMin)
					retValue = h * b/2;
				else
					retValue = hMin * b1/2 + (h - hMin)*b1;
			}
			else
			{
				if (h > hMin)
					retValue = (h-hMin) * (b - b1) / 2;
				else
					retValue = 0;
			}
			return retValue;
		}

		public double Base;
		public double Altezza;
		public double b1;
		public double h1;
	}
}
