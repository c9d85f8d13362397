/*
 * Models a round bar at point x, y with diameter d. It gives the circle area from d, the diameter
 * back from an area, and the product of that area, a length and the static psFe.
 */
using System;

namespace selbeZa
{
    public class ferroCA : point2D
    {
        public double d = 16;
        public ferroCA(double x, double y, double d)
        {
            this.x = x;
            this.y = y;
            this.d = d;
        }
        public double getAf()
        {
            return Math.PI * d * d / 4;
        }
        public static double getDeq(double Af)
        {
            return Math.Sqrt(4 * Af / Math.PI);
        }
        public static double psFe = 7850;
        public static double getPeso(int d, double L)
        {
            // d is divided by 1000 before squaring: d = 16 gives 0.016, area ≈ 0.000201, which
            // times L = 1 and psFe = 7850 gives about 1.578.
            return Math.PI * Math.Pow((double)d / 1000d, 2) / 4 * L * psFe;
        }
        public static double getAf(int n, double d)
        {
            return n * Math.PI * d * d / 4;
        }
    }
}
