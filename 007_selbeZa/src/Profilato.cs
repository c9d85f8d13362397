/*
 * Holds a steel section's shape name, dimensions and section properties, either passed in with
 * tabulated values or, for IPE names, reduced to the height read from the name; accessors return
 * the stored values, and the radii of gyration combine inertia with getArea.
 */
using System;

namespace selbeZa
{
    public class Profilato
    {
        private string forma;
        private double b, h, tw, tf, r;
        private double G, area, Iy, Iz, Wely, Welz, Wply, Wplz, iy, iz, Avz;

        public Profilato(string forma, double b, double h, double tw,  
                         double G, double area, double Iy, double Wely)
        {
            this.forma = forma;
            this.b = b; this.h = h; this.tw= tw;
            this.G = G; this.area = area; this.Iy = Iy; this.Wely = Wely;
        }

        public Profilato(string Nome)
        {
            // Only names starting with IPE are parsed: Substring(4) skips four characters, so "IPE
            // 200" gives h = 200, and any other name leaves every field at its default.
            if (Nome.StartsWith("IPE"))
            {
                this.forma = "IPE";
                h = Convert.ToDouble(Nome.Substring(4));
            }
        }

        public string getNome()
        {
            if (forma.Equals("IPE"))
            {
                return forma + h.ToString();
            }
            else
                return forma + b.ToString();
        }


        public double getArea()
        {


            // The area is built from the dimensions only for HEA or HEB shapes that still hold
            // area 0; otherwise the stored value is returned.
            if ((forma.Equals("HEA") || forma.Equals("HEB")) && area == 0)
            {
                return 2 * tw * b + (h - 2 * tf) * tw + (4 - Math.PI) * r * r;
            }
            else
                return area;
        }

        public double getb()
        {
            return b;
        }

        public double geth()
        {
            return h;
        }

        public double getWy()
        {
            return Wely;
        }

        public double getWz()
        {
            return Welz;
        }

        public double getIy()
        {
            return Iy;
        }

        public double getIz()
        {
            return Iz;
        }

        public double getiy()
        {
            return Math.Sqrt(getIy() / getArea());
        }

        public double getiz()
        {
            return Math.Sqrt(getIz() / getArea());
        }



    }
}
