using System;
using System.Collections.Generic;
using System.Linq;

namespace selbeZa
{
    /// <summary>
    /// Classe contenente le procedure per il calcolo delle coordinate di forme geometriche
    /// </summary>
    public class Shape
    {
        /// <summary>
        /// Coordinate del simbolo Scatolare
        /// </summary>
        /// <param name="pto">punto di riferimento alla base centrale</param>
        /// <param name="B">larghezza intradosso</param>
        /// <param name="H">altezza intradosso escluso lo spessore della fondazione</param>
        /// <param name="s">spessore scatolre</param>
        /// <returns></returns>
        public static List<point2D[]> getScatolarePoints(point2D pto, double B, double H, double s)
        {
            //Riferimento origine sistemi assi centro base fondazione
            double Btot = B + 2 * s;
            // The wall thickness s is added on both sides and on both top and bottom. Example:
            // B=2, H=1.5, s=0.3 give Btot=2.6 and Htot=2.1.
            double Htot = H + 2 * s;
            //Punti scatolare esterno
            List<point2D> points1 = new List<point2D>();
            // The outline starts at the base centre and goes counterclockwise. It ends at the
            // bottom left corner without repeating the first point.
            points1.Add(new point2D(pto.x, pto.y));
            points1.Add(new point2D(pto.x + Btot/2, pto.y));
            points1.Add(new point2D(pto.x + Btot/2, pto.y + Htot));
            points1.Add(new point2D(pto.x - Btot/2, pto.y + Htot));
            points1.Add(new point2D(pto.x - Btot/2, pto.y));

            //Punti scatolare interno
            List<point2D> points2 = new List<point2D>();
            // The inner outline sits s above the base and follows the same order as the outer one,
            // so the two arrays can be paired point by point.
            points2.Add(new point2D(pto.x, pto.y + s));
            points2.Add(new point2D(pto.x + B / 2, pto.y + s));
            points2.Add(new point2D(pto.x + B / 2, pto.y + s + H));
            points2.Add(new point2D(pto.x - B / 2, pto.y + s + H));
            points2.Add(new point2D(pto.x - B / 2, pto.y + s));

            // Index 0 is the outer outline and index 1 is the inner one.
            List<point2D[]> retPoints = new List<point2D[]>();
            retPoints.Add(points1.ToArray());
            retPoints.Add(points2.ToArray());
            return retPoints;
        }

        public static point2D[] getTrapeziaPoints(point2D pto, double B, double H, double beta, double s)
        {
            // beta is in degrees. A nonzero tangent is needed, because the horizontal offsets are
            // heights divided by it.
            double tanBeta = Math.Tan(beta * Math.PI / 180);
            double B2 = B + s;
            double H2 = H + s;
            double sTan = s / tanBeta;
            double sTan2 = s / tanBeta;
            // This is the horizontal run of a side slope of height H. Example: beta=45 and H=2
            // give Btan=2.
            double Btan = H / tanBeta;

            //Punti sezione trapezia
            List<point2D> points1 = new List<point2D>();
            // The outline starts at the base centre and runs along the right side, then mirrors on
            // the left. It ends at the bottom left without closing.
            points1.Add(new point2D(pto.x, pto.y));
            points1.Add(new point2D(pto.x + B / 2 + sTan, pto.y));
            points1.Add(new point2D(pto.x + B / 2 + Btan + sTan2, pto.y + s + H));
            points1.Add(new point2D(pto.x + B / 2 + Btan, pto.y + s + H));
            points1.Add(new point2D(pto.x + B / 2, pto.y + s));
            points1.Add(new point2D(pto.x - B / 2, pto.y + s));
            points1.Add(new point2D(pto.x - B / 2 - Btan, pto.y + s + H));
            points1.Add(new point2D(pto.x - B / 2 - Btan - sTan2, pto.y + s + H));
            points1.Add(new point2D(pto.x - B / 2 - sTan, pto.y));
            return points1.ToArray();
        }
    }
}
