/*
 * Stores a time series as a dictionary from time to value and builds rainfall intensity series on
 * top of it. The Ietogramma constructor picks a fill method by IetoType. Each fill clears F, then
 * adds one entry per step dt from 0 up to durata, with intensities taken from a LeggePioggia.
 */
using selbeZa;
using System;
using System.Collections.Generic;
using System.Resources;
using System.Windows;

namespace selbeZa
{
    public class Ft
    {
        public Dictionary<double, double> F;
        public Ft()
        {
            F = new Dictionary<double, double>();
        }
        /// <summary>
        /// Dictionary.Add throws on a time that is already present, so each series needs distinct
        /// times.
        /// </summary>
        public void add(double t, double value)
        {
            F.Add(t, value);
        }
        /// <summary>
        /// A missing time gives 0.0, because TryGetValue leaves the default in r. Keys match only
        /// on exact double equality, and times built by repeated t += dt carry accumulated
        /// rounding.
        /// </summary>
        public double getF(double t)
        {
            double r = 0.0;
            F.TryGetValue(t, out r);
            return r;
        }
    }
    public class Pluviogramma : Ft
    {

    }
    public class Ietogramma : Ft
    {
        public enum IetoType { rett, triang, chicago };
        public Ietogramma() : base() { }
        public Ietogramma(double durata, double dt, LeggePioggia lp, IetoType distribuzione)
        {
            if (distribuzione == IetoType.rett) makeIetoRett(durata, dt, lp);
            else if (distribuzione == IetoType.triang) makeIetoTriang(durata, dt, lp);
            else if (distribuzione == IetoType.chicago) makeIetoChicago(durata, dt, lp);
        }
        public void makeIetoRett(double durata, double dt, LeggePioggia lp)
        {
            var im = lp.getI(durata);
            makeIetoRett(durata, dt, im);
        }
        public void makeIetoRett(double durata, double dt, double im)
        {
            F.Clear();
            for (double t = 0; t <= durata; t += dt)
            {
                add(t, im);
            }
        }
        public void makeIetoTriang(double durata, double dt, LeggePioggia lp)
        {
            F.Clear();
        }
        public void makeIetoChicago(double durata, double dt,  LeggePioggia lp)
        {
            F.Clear();
            for (double t = 0; t <= durata; t += dt)
            {
                add(t, makeIetoChicago(durata, lp.a, lp.n, t));
            }
        }
        /// <summary>
        /// Snaps t to the centre of its 1/60 slot, then evaluates the curve around a peak at
        /// 0.4·durata. Example: durata=1 and t=0.1 give i1=6 and t=6.5/60≈0.108, with tp=0.4,
        /// t1=0.388 and t2=0.432. Times between t1 and t2 are moved to those edges, which keeps the
        /// Pow base away from zero, where an exponent lp_n−1 below zero would give infinity.
        /// </summary>
        public double makeIetoChicago(double durata, double lp_a, double lp_n, double t)
        {
            int i1 = (int)System.Math.Truncate(t * 60);
            int i2 = i1 + 1;
            t = (i1 + i2) / 2.0 / 60.0;
            double r = 0.40;
            double tp = durata * r;
            double t1 = 0.97 * tp;
            double t2 = 1.08 * tp;
            if (t >= durata) return 0;
            if (t > t1 && t <= tp) t = t1;
            else if (t >= tp && t <= t2) t = t2;
                
            double i = 0.0;
            if (t <= tp) i = lp_n * lp_a * System.Math.Pow((tp - t) / r, lp_n - 1);
            else i = lp_n * lp_a * System.Math.Pow((t - tp) / (1 - r), lp_n - 1);
            return i;
        }

    }
    public class Idrogramma : Ft {  }
}
