/*
 * Triangular gutter section with width Base at depth Altezza. The chord grows linearly with depth,
 * and chi and sigma give the wetted perimeter (vertical side plus slope) and the area at any
 * depth.
 */
using System;

namespace selbeZa
{
    public class sezCunettaT : sezIdr
    {
        public double Base;
        public double Altezza;

        #region costruttori
        public sezCunettaT() : base()
        {
            code = 10;
            tipo = tiposez.cunettaT;
        }
        public sezCunettaT(string Name, double Base, double Altezza, TipoFormulaPL formula_pl, double S1)
               : base(Name, formula_pl, S1)
        {
            code = 10;
            tipo = tiposez.cunettaT;
            this.Base = Base;
            this.Altezza = Altezza;
        }
        #endregion
        #region override
        public override double getHTot()
        {
            // Area of the full triangle, Base * Altezza / 2.
            return Base * Altezza / 2;
        }
        public override double getCordaMax()
        {
            return Base;
        }
        public override double getCorda(double h)
        {
            // Base = 0.6, Altezza = 0.15, h = 0.1 gives 0.4; Altezza = 0 divides by zero.
            double corda = h * Base / Altezza;
            return corda;
        }
        public override double chi(double h, int i)
        {
            double b = getCorda(h);
            // Vertical side h plus the sloped side sqrt(h² + b²).
            double chi = h + Math.Sqrt(h * h + b * b);
            return chi;
        }
        public override double sigma(double h, int i)
        {
            double b = getCorda(h);
            double sig = (h * b) / 2;
            return sig;
        }
        #endregion
    }
}
