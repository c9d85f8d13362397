/*
 * Base representation of a csiObject's geometry, with virtual hooks for subclasses. By default it
 * returns zero offsets, accepts any location without changing anything and stores rotation in the
 * rotZ variable. Points are kept as a semicolon-separated x;y;z string in the object's variables
 * and cached in coords after the first successful load or after any save.
 */
using System;

namespace selbeZa
{
    public class csiRappresentazione
    {
        public csiRappresentazione(csiObject elem)
        {
            this.elem = elem;
        }

        protected csiObject elem;
        public point3D[] coords;

        public virtual double getDx(csiDrawMode mode) => 0f;
        public virtual double getDy(csiDrawMode mode) => 0f;
        public virtual bool setLocation(csiDrawMode mode, double X, double Y, double Z) => true;
        public virtual bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z) => true;
        public virtual void moveLocation(csiDrawMode mode, double dx, double dy) {}
        public virtual void rotate(csiDrawMode mode, double angle) => elem.setVar("rotZ", angle);

        public virtual point3D getBasePoint() =>
            new point3D(elem.getVarD("X"), elem.getVarD("Y"), elem.getVarD("Z"));

        public virtual void changePuntoBase(point3D pto) {}

        public point3D getPoint() => getBasePoint();

        public virtual point3D[] loadCoords(csiDrawMode mode)
        {
            // The cache is returned whatever the mode, so a drawmode 4 call made after a normal
            // load gets the Coordinate points, not CoordinateLog.
            if (coords != null)
            {
                return coords;
            }
            string @string = "";
            // Draw mode 4 reads its points from CoordinateLog instead of Coordinate.
            if (mode.drawmode != 4)
            {
                @string = elem.getVarS("Coordinate");
            }
            else
            {
                @string = elem.getVarS("CoordinateLog");
            }

            if (Object.Equals(@string, null) || @string.Equals(""))
            {
                return coords;
            }
            string[] arValue = @string.Split(new char[] { ';' });
            // Fewer than six values, meaning fewer than two points, returns null without caching
            // anything.
            if (arValue.Length < 6)
            {
                return null;
            }
            // E.g. "0;0;0;10;0;0" splits into 6 values and gives 2 points; i visits 1 and then 4,
            // reading values i-1 to i+1, and each value is rounded to six decimals.
            coords = new point3D[arValue.Length / 3];
            int i = 1;
            int j = 1;
            while (i <= arValue.Length)
            {
                double x = ExtConvert.ToDouble(arValue[i - 1]);
                double y = ExtConvert.ToDouble(arValue[i]);
                double z = ExtConvert.ToDouble(arValue[i + 1]);
                coords[j - 1] = new point3D(Math.Round(x, 6), Math.Round(y, 6), Math.Round(z, 6));
                i += 3;
                j++;
            }
            return coords;
        }

        public virtual void saveCoords(csiDrawMode mode, point3D[] coords)
        {
            string str = "";
            // Joins the points as x;y;z groups, e.g. two points give "x1;y1;z1;x2;y2;z2". It
            // always writes Coordinate, whatever the mode, and then replaces the cache so later
            // loads return these points.
            for (int i = 1; i <= coords.Length; i++)
            {
                if (i > 1)
                {
                    str += ";";
                }
                str = str + ExtConvert.ToString(coords[i - 1].x) + ";" + ExtConvert.ToString(coords[i - 1].y) + ";" + ExtConvert.ToString(coords[i - 1].z);
            }
            elem.setVar("Coordinate", str);
            this.coords = coords;
        }
    }
}
