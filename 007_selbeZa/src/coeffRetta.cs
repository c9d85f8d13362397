/*
 * Holds a straight line as coefficients of a1*y + a2*x = b, given directly or computed from two
 * points.
 */
using System;
using System.Drawing;
using DocumentFormat.OpenXml.Wordprocessing;
using static DocumentFormat.OpenXml.Spreadsheet.PatternValues;
using Color = System.Drawing.Color;
using Font = System.Drawing.Font;

namespace selbeZa
{
    public class coeffRetta
    {
        public coeffRetta(double a1, double a2, double b)
        {
            this.a1 = a1;
            this.a2 = a2;
            this.b = b;
        }
        public coeffRetta(double x1, double y1, double x2, double y2)
        {
            this.set(x1, y1, x2, y2);
        }
        public void set(double x1, double y1, double x2, double y2)
        {
            // Points whose x values differ by less than geometry.PREC count as vertical, which
            // also keeps the slope division below off a near-zero gap.
            if (Math.Abs(x1 - x2) < geometry.PREC) //X1 == X2
            {
                this.a1 = 0.0;
                this.a2 = 1;
                this.b = x1;
            }
            else
            {
                //Y = aX + b
                this.a1 = 1.0;
                this.a2 = -((y2 - y1) / (x2 - x1));
                // Example: points (0, 1) and (2, 5) give slope 2, so a2 = -2 and b = 1 + (-2)(0) =
                // 1, the line y - 2x = 1.
                this.b = y1 + this.a2 * x1;
            }
        }
        public double a1;
        public double a2;
        public double b;
    }
}
