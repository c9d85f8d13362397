/*
 * Models basin outflow for flood routing. A Serbatoio holds openings (Luce) whose discharges are
 * summed at a given level, and SerbatoioRett supplies plan area, volume and level change for a
 * rectangular basin. The base Luce and Serbatoio return 0 from their virtual geometry methods, so
 * only subclasses give real values. getVs_AlfonsiOrsi is a standalone closed-form storage
 * estimate.
 */
using System;
using System.Collections.Generic;


namespace selbeZa
{
    public class Laminazione
    {
        /// <summary>
        /// Artico 1956
        /// </summary>
        /// <param name="tp">Tempo di picco idrogramma duale triangolare</param>
        /// <param name="tc">Tempo di centro idrogrmma duale triangolare</param>
        /// <param name="Qp">Portata di picco</param>
        /// <param name="Qu">Portata slaminata singolo istante</param>
        /// <returns>Volume invaso</returns>
        public static double getVs_AlfonsiOrsi(double tp, double tc, double Qp, double Qu)
        {
            // With Qu = 0 the result is tp * Qp; Qp = 0 divides by zero.
            return tp * Qp - tp * Qu - tc * Qu + tc * Qu * Qu / (Qp * Qp);
        }

        public static void calc()
        {
            SerbatoioRett s = new SerbatoioRett(3, 4, 2);
            s.addluceRett(0.5, 0.5, 1.5, 0.6);
            Idrogramma i = new Idrogramma();
            i.add(0, 50);
            i.add(1, 45);
            i.add(2, 40);
            Idrogramma q = (Idrogramma)s.getQu(i);
        }
    }
    /// <summary>
    /// Base opening: area is 0, so getQ gives a discharge only through subclasses such as LuceRett.
    /// </summary>
    public class Luce
    {
        public double hg;
        public double mu;
        public Luce(double hg, double mu)
        {
            this.hg = hg;
            this.mu = mu;
        }
        public virtual double getArea()
        {
            return 0;
        }
        public double getQ(double h)
        {
            // Area times mu times sqrt(9.81 * h); h = 0 gives 0 and negative h gives NaN.
            return getArea() * mu * Math.Sqrt(9.81 * h);
        }
    }
    public class LuceRett : Luce
    {
        public double b;
        public double h;
        public LuceRett(double b, double h, double hg, double mu) : base(hg, mu)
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
        /// <summary>
        /// Openings added by addluce or addluceRett; created empty in the constructor.
        /// </summary>
        List<Luce> luci;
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
        public virtual double getdh(double dW)
        {
            return 0;
        }
        public void addluce(Luce luce)
        {
            luci.Add(luce);
        }
        /// <summary>
        /// Here h is the opening height, not the basin level field h.
        /// </summary>
        public void addluceRett(double b, double h, double hg, double mu)
        {
            luci.Add(new LuceRett(b, h, hg, mu));
        }
        public void setQuConst(double Qu)
        {
            this.Qu = Qu;
        }
        /// <summary>
        /// Sums getQ of every opening at level h only while the stored Qu is 0 and at least one
        /// opening exists; in every other case the local sum stays 0.
        /// </summary>
        public double calcQu(double h)
        {
            double Qu = 0;
            if (this.Qu == 0 && luci.Count > 0)
            {
                foreach (var luce in luci)
                    Qu += luce.getQ(h);
            }
            return Qu;
        }
        public void seth(double h)
        {
            this.h = h;
        }
        public Ft getQu(Ft Qe)
        {
            Idrogramma Qu = new Idrogramma();
            double dt = 1;
            double W = getW(h);
            return Qu;
        }
    }
    public class SerbatoioRett : Serbatoio
    {
        public double B1;
        public double B2;
        public SerbatoioRett(double B1, double B2, double hs) : base(hs)
        {
            this.B1 = B1;
            this.B2 = B2;
        }
        /// <summary>
        /// Plan area is B1 * B2 at any level.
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
        /// Level change as dW over the plan area: a 3 by 4 basin with dW = 6 rises 0.5.
        /// </summary>
        public override double getdh(double dW)
        {
            return dW / getA(h);
        }
    }
}
