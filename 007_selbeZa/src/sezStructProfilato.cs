/*
 * Wraps a Profilato and answers every section property by calling it. The copy constructor shares
 * the same Profilato object. The stress methods turn a moment or shear force into a peak value
 * using the section modulus or area.
 */
namespace selbeZa
{
    public class sezStructProfilato : sezStruct
    {
        public Profilato profilato;
        public sezStructProfilato(string Nome, Profilato profilato) : base(Nome)
        {
            this.profilato = profilato;
        }
        public sezStructProfilato(sezStructProfilato sez) : base(sez)
        {
            profilato = sez.profilato;
        }
        public override double getA()
        {
            return profilato.getArea();
        }
        public override double getWy()
        {
            return profilato.getWy();
        }
        public override double getWz()
        {
            return profilato.getWz();
        }
        public override double getIy()
        {
            return profilato.getIy();
        }
        public override double getIz()
        {
            return profilato.getIz();
        }
        public double getSigmaMax(double My)
        {
            double num = My * 1000 * 1000;
            double den = getWy() * 1000;
            // Reduces to My * 1000 / getWy().
            return num / den;
        }
        public double getTauMax(double T)
        {
            double A = getA() * 100;
            double num = T * 1000;
            // Reduces to 15 * T / getA(): T = 10 and area 20 give 30000 / 4000 = 7.5.
            return 3 * num / (2 * A);
        }
    }
}
