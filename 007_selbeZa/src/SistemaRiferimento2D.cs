/*
 * A 2D frame with origin (xo, yo), rotation alfa in degrees and optional flips of the local axes,
 * converting points between global and local coordinates in place. The point3D overloads pass x
 * and y through a temporary point2D and leave z alone. matA, matB and matX are scratch matrices
 * reused by each Global2Local call.
 */
namespace selbeZa
{
    using System;

    public class SistemaRiferimento2D
    {
        public double xo;
        public double yo;
        public double alfa;
        public Matrix matA;
        public Matrix matB;
        public Matrix matX;
        public bool bInvertX;
        public bool bInvertY;

        public SistemaRiferimento2D(double xo, double yo, double alfa, bool bInvertX, bool bInvertY)
        {
            this.set(xo, yo, alfa);
            this.matA = new Matrix(2, 2);
            this.matB = new Matrix(2, 1);
            this.matX = new Matrix(2, 1);
            this.bInvertX = bInvertX;
            this.bInvertY = bInvertY;
        }

        public void Global2Local(point2D p)
        {
            // matA gets the rotation of alfa and matB the offset of p from the origin; matX.gauss
            // is handed both and matX is read back as the local point, after which the flips are
            // applied.
            double alpha = (this.alfa * 3.1415926535897931) / 180.0;
            this.matA.set(1, 1, Math.Cos(alpha));
            this.matA.set(1, 2, -Math.Sin(alpha));
            this.matA.set(2, 1, Math.Sin(alpha));
            this.matA.set(2, 2, Math.Cos(alpha));
            this.matB.set(1, 1, p.x - this.xo);
            this.matB.set(2, 1, p.y - this.yo);
            this.matX.gauss(this.matA, this.matB);
            p.x = this.matX.get(1, 1);
            p.y = this.matX.get(2, 1);
            if (this.bInvertX)
            {
                p.x = -p.x;
            }
            if (this.bInvertY)
            {
                p.y = -p.y;
            }
        }

        public void Global2Local(point3D p)
        {
            point2D pt = new point2D(p.x, p.y);
            this.Global2Local(pt);
            p.x = pt.x;
            p.y = pt.y;
        }

        public void Local2Global(point2D p)
        {
            double px;
            double py;
            double alpha = (this.alfa * 3.1415926535897931) / 180.0;
            // Flips come first here and last in Global2Local, so the two run in reverse order;
            // with alfa = 90 and origin (0, 0), local (1, 0) becomes global (0, 1).
            if (this.bInvertX)
            {
                p.x = -p.x;
            }
            if (this.bInvertY)
            {
                p.y = -p.y;
            }
            px = this.xo + (p.x * Math.Cos(alpha)) - (p.y * Math.Sin(alpha));
            py = this.yo + (p.x * Math.Sin(alpha)) + (p.y * Math.Cos(alpha));
            p.x = px;
            p.y = py;
        }

        public void Local2Global(point3D p)
        {
            point2D pt = new point2D(p.x, p.y);
            this.Local2Global(pt);
            p.x = pt.x;
            p.y = pt.y;
        }

        public void set(double xo, double yo, double alfa)
        {
            this.xo = xo;
            this.yo = yo;
            this.alfa = alfa;
        }
    }
}
