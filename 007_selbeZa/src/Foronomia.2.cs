/*
 * Static discharge formulas for weirs, orifices and sluice gates, each built on sqrt(2 *
 * ExtMath._g) and a power of the head.
 */
using System;

namespace selbeZa
{
    public class Foronomia
    {
        /// <summary>
        /// alfa in degrees goes whole into the tangent; discharge grows as h^2.5.
        /// </summary>
        public static double calcQStramazzoThompson(double mu, double alfa, double h) //alfa in gradi
        {
            return 8.0 / 15.0 * mu * Math.Tan(alfa * Math.PI / 180) * Math.Sqrt(2 * ExtMath._g) * Math.Pow(h, 2.5);
        }
        public static double calcQStramazzoBazin(double mu, double L, double h) 
        {
            return 2.0/3.0 * mu * L * Math.Sqrt(2 * ExtMath._g) * Math.Pow(h, 1.5);
        }
        public static double calcQStramazzoLargaSoglia(double mu, double b, double h)
        {
            // mu is not read; the fixed 0.385 takes its place.
            return 0.385 * b * Math.Sqrt(2 * ExtMath._g) * Math.Pow(h, 1.5);
        }
        public static double calcQBattenteLuce(double mu, double A, double h)
        {
            return mu * A * Math.Sqrt(2 * ExtMath._g * h);
        }
        public static double calcQBattenteParatoia(double mu, double a, double L, double H)
        {
            return mu * a * L * Math.Sqrt(2 * ExtMath._g * H);
        }
    }
}
