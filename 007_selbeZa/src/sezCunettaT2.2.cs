using System;


namespace selbeZa
{
    /// <summary>
    /// Two-slope gutter: a steep strip of width b1 with a rise of Altezza - h1, then a flatter
    /// stretch up to Base over the last h1 of height.
    /// </summary>
    public class sezCunettaT2 : sezIdr
    {
        #region Properties

        public double Base;
        public double Altezza;
        public double b1;
        public double h1;
        #endregion

        #region Constructors
        public sezCunettaT2() : base()
        {
            code = 11;
            tipo = tiposez.cunettaT2;
            nZone = 2;
        }
        public sezCunettaT2(string Name, double Base, double Altezza, double b1, double h1, TipoFormulaPL formula_pl, double S1)
               : base(Name, formula_pl, S1)
        {
            code = 11;
            tipo = tiposez.cunettaT2;
            this.Base = Base;
            this.Altezza = Altezza;
            this.b1 = b1;
            this.h1 = h1;
            nZone = 2;
        }
        #endregion

        #region Override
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
            //Argomenti:
            //  h        Altezza d'acqua

            //Valore di ritorno
            //  corda    Corda della sezione idraulica
            
            double corda = 0;
            // Below the break depth Altezza - h1 only the steep strip is wet; above it the width
            // follows the overall ratio Base/Altezza.
            if (h > (Altezza - h1)) corda = h * Base / Altezza;
            else corda = h * b1 / (Altezza - h1);
            return corda;
        }
        public override double chi(double h, int i)
        {
            //Argomenti:
            //  h       Altezza d'acqua
            //  i       Zona in cui calcolare chi:
            //          0 -> La sezione nel suo complesso
            //          1 -> Solo le parti che contribuiscono all'area nei collettori principali
            double chi = 0;
            // hcr is the depth at which water reaches the edge of the steep strip.
            double hcr = Altezza - h1;
            if (i == 0)
            {
                // Above hcr, zone 0 keeps only the vertical side and the full steep slope; the
                // flat stretch is counted in zone 1.
                if (h > hcr)
                    chi = h + Math.Sqrt(hcr * hcr + b1 * b1);
                else
                {
                    double corda = getCorda(h);
                    chi = h + Math.Sqrt(h * h + corda * corda);
                }
            }
            else
            {
                // Zone 1 wet length scales the flat stretch Base - b1 by how far the depth rises
                // above the break, as a fraction of h1.
                if (h > (Altezza - h1))
                    chi = (h - hcr) * (Base - b1) / h1;
                else
                    chi = 0;
            }

            return chi;
        }
        public override double sigma(double h, int i)
        {
            //Argomenti:
            //      h   Altezza d'acqua
            //      i   Zona in cui calcolare sigma:
            //          0 -> Sezione idraulica nel suo complesso.
            //          1 -> Parti al di sotto della cunetta e nei collettori principali
            double sigma = 0;
            double corda = getCorda(h);
            double hcr = Altezza - h1;
            if (i == 0)
            {
                if (h < hcr)
                    sigma = (h * corda) / 2;
                else
                {
                    // Above hcr, zone 0 is the triangle under the steep slope plus a rectangle of
                    // width b1 rising above it.
                    sigma = (hcr * b1) / 2 + (h - hcr) * b1;
                }
            }
            else
            {
                // Zone 1 is the triangle beyond width b1; it is zero until the depth passes hcr.
                if(h > hcr) sigma = (h - hcr) * (corda - b1) / 2;
                else sigma = 0;
            }
            return sigma;
        }
        #endregion
    }
}
