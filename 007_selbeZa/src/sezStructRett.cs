/*
 * Models a B by H rectangle. The constructor fills the vertex list with its four corners, and the
 * closed-form getters give the rectangle's area, section moduli and inertias. The stress methods
 * turn a moment or shear force into a peak value from those properties, with an extra factor Kcr
 * on the width for shear.
 */
using System;

namespace selbeZa
{
    public class sezStructRett : sezStruct
    {
        public double B;
        public double H;
        public sezStructRett(string Nome, double B, double H) : base(Nome)
        {
            this.B = B;
            this.H = H;
            makeVertex();
        }
        public sezStructRett(sezStructRett sez) : base(sez)
        {
            B = sez.B;
            H = sez.H;
            makeVertex();
        }
        public void makeVertex()
        {
            // Corners are added counter-clockwise, starting from the origin.
            Vertici.vertici.Add(new point3D(0, 0, 0));
            Vertici.vertici.Add(new point3D(B, 0, 0));
            Vertici.vertici.Add(new point3D(B, H, 0));
            Vertici.vertici.Add(new point3D(0, H, 0));
        }
        public override double getA()
        {
            return B * H;
        }
        public override double getWy()
        {
            // For B = 30 and H = 50, Wy = 30 * 2500 / 6 = 12500, and Iy = 30 * 125000 / 12 =
            // 312500.
            return B * Math.Pow(H, 2) / 6;
        }
        public override double getWz()
        {
            return H * Math.Pow(B, 2) / 6;
        }
        public override double getIy()
        {
            return B * Math.Pow(H, 3) / 12;
        }
        public override double getIz()
        {
            return H * Math.Pow(B, 3) / 12;
        }
        public double getSigmaMax(double My)
        {
            double num = My * 1000 * 1000;
            double den = getWy() * 1000;
            return num / den;
        }
        public double getTauMax(double T, double Kcr)
        {
            // The shear area is B * Kcr * H * 100. B = 30, H = 50, Kcr = 1 and T = 10 give 3 *
            // 10000 / (2 * 150000) = 0.1.
            double A = B * Kcr;
            A *= H;
            A *= 100;
            double num = T * 1000;
            return 3 * num / (2 * A);
        }
    }
}
