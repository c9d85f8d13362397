using System;

namespace selbeZa
{
    public class Bacini
    {
        /*
        Bacino concentrato con funzione area-tempo triangolare.
        Definisce area (m2), coefficiente di deflusso, tempo di corrivazione To e durata theta dello ietogramma Chicago.
        con lp_a, lp_n si setta la legge di pioggia caratteristica del luogo.
        */

        public double To = 4 / 30D; // tempo di corrivazione
        public double lp_a = 63.07; // coefficienti per la curva di possibilità pluviometrica
        public double lp_n = 0.5;
        public double A = 1.1e4;     // Area totale del bacino
        public double phi = 0.7;     // Runoff coefficient 
        public double theta = 1;     // Durata dell'ietogramma
        public double dt = 1 / 60D; // Intervallo di tempo dt= 1min

        public Bacini()
        {
        }
        public void setLeggePioggia(double a, double n)
        {
            //a*h^n con a in mm/h e n adim
            lp_a = a;
            lp_n = n;
        }
        public void setArea(double A, double phi, double Tc)
        {
            this.A = A; // in m2
            this.phi = phi; // coefficiente di deflusso
            this.To = Tc; // tempo di corrivazione in ore
        }
        public void setDurata(double t, double dt)
        {
            theta = t; // durata in ore dello ietogramma Chicago
            this.dt = dt; // in ore, è il passo temporale
        }
        public double funcA(double t)
        {
            /*
            ' funzione triangolare con confronto di tempi: Theta-Tc
            */
            if (t <= To)
            {
                return A * t / To;
            }
            if (t <= theta)
            {
                return A;
            }
            return A - ((t - theta) * A) / To;
        }
        public double IUH(double t)
        {
            return (funcA(t) - funcA(t - dt)) / dt / A;
        }
        public double ietogrammaChicago(double t)
        {
            // This snaps t to the middle of its whole minute, e.g. 0.51 h becomes 30.5 min. The
            // grid is one minute whatever dt is.
            int tt = (int)Math.Truncate(t * 60);
            int g1 = tt + 1;
            t = ((tt + g1) / 2D) / 60;
            double n = 0.4;
            double thetan_ = theta * n;  // tempo di picco della pioggia
            var Tlow = 0.97 * thetan_;
            var Thi = 1.08 * thetan_; // Tlow e Thi servono ad azzerare il gradiente quando ci discostiamo dal max (nel picco)
            if (t >= theta)
            {
                return 0; // cutting per integrali
            }
            // With lp_n below 1 the exponent is negative, so intensity grows without bound at the
            // peak. Times near the peak are held at 0.97 or 1.08 of it; for theta = 1 h that is
            // 0.388 h and 0.432 h.
            if ((t > Tlow) && (t <= thetan_))
            {
                t = Tlow;
            }
            else if (t >= thetan_ && t <= Thi)
            {
                t = Thi;
            }

            double iu = 0.0; //inizializza la variabile da computare associata al valore t in input
            if (t <= thetan_)
            {// curva crescente prima del picco di intensità
                iu = (lp_n * lp_a) * Math.Pow((thetan_ - t) / n, lp_n - 1.0);
            }
            else
            {// curva decrescente dopo il picco di intensità
                iu = (lp_n * lp_a) * Math.Pow((t - thetan_) / (1.0 - n), lp_n - 1.0);
            }
            return iu;
        }

        public double idrogrammaQ(double t)
        {
            // When t is less than dt there are no steps, so the result is 0.
            var NSteps = (int)Math.Truncate(t / dt);
            double q = 0;
            for (int jj = 1; jj <= NSteps; jj++)
            {
                double tcum = (jj - 1) * dt;
                // Once the storm is over, steps starting at or before t-To are skipped.
                if (!((t > theta) && (tcum <= (t - To))))
                {
                    var itg = ietogrammaChicago((jj - 1) * dt);
                    // Convolution step: rain from step jj-1 is paired with the response at age
                    // NSteps-jj+1 steps.
                    var iuh = IUH(((NSteps - 1) - (jj - 1) + 1) * dt);
                    double js = itg * phi * A / 10000 * iuh * dt;
                    // 1 mm/h falling on 1 ha gives 10 m3/h, about 0.00278 m3/s. This is why A is
                    // divided by 10000 to get hectares.
                    q += 0.00278 * js; // moltiplicando 0.00278 per mm/h e per l'area si ottengono m3/s
                }
            }
            return q;
        }
    }
}
