/*
 * Triangular gutter of top width Base at depth Altezza. Width grows linearly with depth; chi gives
 * a vertical side plus the sloping side, and sigma gives h·b/2. The zone index i is ignored.
 */
using System;
namespace selbeZa
{
    public class sezCunettaT : sezIdr
    {
		public sezCunettaT()
		{
			code = 10;
			tipo = sezIdr.tiposez.cunettaT;
		}

		public sezCunettaT(String Name, double Base, double Altezza, 
			sezIdr.TipoFormulaPL formula_pl, double S1) : base(Name, formula_pl, S1)
		{
			this.code = 10;
			this.tipo = sezIdr.tiposez.cunettaT;
			this.Base = Base;
			this.Altezza = Altezza;
		}

		public override double getHTot()
		{
			return Base * Altezza / 2;
		}

		public override double getCordaMax()
		{
			return Base;
		}

		public override double getCorda(double h)
		{
			return h * Base / Altezza;
		}

		public override double chi(double h, int i)
		{
			double b = getCorda(h);
			return h + Math.Sqrt(h * h + b * b);
		}

		public override double sigma(double h, int i)
		{
			double b = getCorda(h);
			return h * b/2;
		}

		public double Base;
		public double Altezza;
	}
}
