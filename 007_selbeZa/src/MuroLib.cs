/*
 * Computes bar paths inside a foundation section outline and keeps a small force type for
 * combining thrusts. Each geometry method reads the outline corners in Vertici plus instance
 * dimensions such as Lfond, Hestv, Hestm, FAlfa and the cover FCopr, and takes the anchorage
 * length from FLancor and the bar diameter. It then builds straight lines moved inward by the
 * cover and intersects pairs of them through IntersecaRette. The resulting corner points are
 * handed in path order to ferro.setGeometria. The geometry methods share no state with each other
 * beyond those fields, so each one needs only Vertici and the dimensions to be set before it is
 * called.
 */
using selbeZa;
using System;
using System.Linq;

namespace selbeZa
{
    public partial class Muro
    {
        /// <summary>
        /// Analysis case labels in a fixed order: index 0 "statica", 1 "sismica+", 2 "sismica-".
        /// </summary>
        public static string[] _ListofAnalisi = { "statica", "sismica+", "sismica-" };
        /// <summary>
        /// Nine check labels; the first three entries match _ListofVerificaRid in the same order,
        /// so positions 0 to 2 mean the same thing in both arrays.
        /// </summary>
        public static string[] _ListofVerifica = { "scorrimento", "ribaltamento", "portanza", "stabilità globale",
         "SLU strutturale","fessurazione QPERM","fessurazione FREQ","tensioni QPERM","tensioni RARA"};
        /// <summary>
        /// Reduced label set, equal to the first three entries of _ListofVerifica.
        /// </summary>
        public static string[] _ListofVerificaRid = { "scorrimento", "ribaltamento", "portanza"};


        /// <summary>
        /// Builds the path of the lower foundation bar. The path runs from the toe end, down to the
        /// bottom-front corner, along the underside and up at the heel end. Which legs are bent
        /// depends on whether the anchorage length fits within the toe and heel thickness less two
        /// covers. When it fits, the end leg is vertical and has the full anchorage length. When it
        /// does not fit, the leg is cut off at the top face, and the extra length continues
        /// horizontally along that face.
        /// </summary>
        private void CalcolaGeometriaFerriFondazioneInferiore(Ferro ferro)
        {
            // Cover scaled down by 100, e.g. FCopr = 4 gives Copr = 0.04.
            double Copr = FCopr / 100;
            double x1 = 0, y1 = 0, x2 = 0, y2 = 0, x3 = 0, y3 = 0, x4 = 0, y4 = 0;
            double m1, q1, q2;
            double A, B, C;
            double alfa = 0, Lferro;
            double xa = 0, ya = 0, xb = 0, yb = 0;

            // Anchorage length as a multiple of the bar diameter, scaled down by 1000: FLancor =
            // 40 and d = 16 give Lferro = 0.64.
            Lferro = FLancor * ferro.d / 1000;
            

            // Compares the anchorage length with the clear height of the toe. With Hestv = 0.5 and
            // Copr = 0.04 the clear height is 0.42, so Lferro = 0.64 leaves 0.22 that has to turn
            // along the top face.
            if (Lferro - (Hestv - 2 * Copr) > 0.001)
            {
                //da colocare a 90 gradi rispetto alla trave di valle
                m1 = 0;
                q1 = -1;
                q2 = Vertici[1, 1] - m1 * Vertici[1, 0] - Copr;
                // Coefficients (1, 0, -Copr) describe the vertical line x = Copr, which is the
                // front face moved in by the cover.
                A = 1;
                B = 0;
                C = 0 - Copr;
                // For a vertical toe face the slope is left at 0, which avoids dividing by zero.
                if ((Vertici[2, 0] - Vertici[1, 0]) != 0)
                    m1 = ((Vertici[2, 1] - Vertici[1, 1]) / (Vertici[2, 0] - Vertici[1, 0]));
                // x2, y2 is the top-front corner of the bar, on the cover line x = Copr.
                IntersecaRette(m1, q1, q2, A, B, C, ref x2, ref y2);
                A = 1; B = 0;
                // Atan2 takes the x difference first, so cos(alfa) is the y difference divided by
                // the segment length. A segment with no x or no y extent falls back to alfa = 0,
                // which gives cos = 1.
                if (((Vertici[2, 0] - Vertici[1, 0]) != 0) && ((Vertici[2, 1] - Vertici[1, 1]) != 0))
                    alfa = Math.Atan2(Vertici[2, 0] - Vertici[1, 0], Vertici[2, 1] - Vertici[1, 1]);
                else alfa = 0;
                // Both branches place the end line at x = x2 + excess·|cos(alfa)|. For example, an
                // excess of 0.22 with cos(alfa) = 0.8 moves the end 0.176 toward the heel.
                if (Math.Cos(alfa) > 0)
                    C = -x2 - (Lferro - (Hestv - 2 * Copr)) * (Math.Cos(alfa));
                else
                    C = -x2 + (Lferro - (Hestv - 2 * Copr)) * (Math.Cos(alfa));
                // xa, ya is the toe end of the bar, where that vertical line meets the top-face
                // line.
                IntersecaRette(m1, q1, q2, A, B, C, ref xa, ref ya);
                m1 = 1; q1 = 0;
                q2 = 0 - Copr;
                // Underside line tan(FAlfa)·x + y − Copr = 0. With FAlfa = 0 it reduces to y =
                // Copr.
                A = Math.Tan(FAlfa * Math.PI / 180);
                B = 1;
                C = 0 - Copr;
                // x1, y1 is the bottom-front corner, at x = Copr on the underside.
                IntersecaRette(m1, q1, q2, A, B, C, ref x1, ref y1);
                m1 = 1; q1 = 0;
                // Vertical line x = Lfond − Copr, the back face moved in by the cover. It is
                // reused for the heel corner x4.
                q2 = -Lfond + Copr;
                IntersecaRette(m1, q1, q2, A, B, C, ref x4, ref y4);

                // Same fit test as on the toe side, but against the heel thickness Hestm.
                if (Lferro - (Hestm - 2 * Copr) > 0.001)
                {
                    m1 = 1; q1 = 0;
                    q2 = -Lfond + Copr;

                    // A heel face segment with no x extent gets a slope of 0, which avoids
                    // dividing by zero.
                    if ((Vertici[5, 0] - Vertici[6, 0])!=0)
                        A = ((Vertici[5, 1] - Vertici[6, 1]) / (Vertici[5, 0] - Vertici[6, 0]));
                    else
                        A = 0;
                    B = 0;
                    C = Vertici[5, 1] - A * Vertici[5, 0] - Copr;
                    IntersecaRette(m1, q1, q2, A, B, C, ref x3, ref y3);

                    if (((Vertici[5, 0] - Vertici[6, 0]) != 0) && ((Vertici[5, 1] - Vertici[6, 1]) != 0))
                        alfa = Math.Atan2(Vertici[5, 0] - Vertici[6, 0], Vertici[5, 1] - Vertici[6, 1]);
                    else alfa = 0;
                    // Both branches give x = x3 − excess·|cos(alfa)|, which pulls the heel end
                    // back toward the toe by the part of the anchorage that does not fit.
                    if (Math.Cos(alfa) > 0)
                        q2 = -x3 + (Lferro - (Hestm - 2 * Copr)) * (Math.Cos(alfa));
                    else
                        q2 = -x3 - (Lferro - (Hestm - 2 * Copr)) * (Math.Cos(alfa));
                    m1 = 1; q1 = 0;
                    IntersecaRette(m1, q1, q2, A, B, C, ref xb, ref yb);

                    // Points go in path order: toe end, top-front, bottom-front, bottom-back,
                    // top-back, heel end.
                    ferro.setGeometria(6, 3, 4, xa, ya, x2, y2, x1, y1, x4, y4, x3, y3, xb, yb);
                }
                else
                {
                    m1 = 1; q1 = 0;
                    q2 = -Lfond + Copr;
                    A = 0; B = 1;
                    // The heel leg fits, so it rises vertically from the bottom-back corner to y =
                    // y4 + Lferro.
                    C = -y4 - Lferro;
                    IntersecaRette(m1, q1, q2, A, B, C, ref x3, ref y3);
                    ferro.setGeometria(5, 3, 4, xa, ya, x2, y2, x1, y1, x4, y4, x3, y3, xb, yb);
                }
            }
            else
            {
                // The toe leg fits, so the bottom-front corner is found first and the toe end sits
                // directly above it.
                m1 = 1; q1 = 0;
                q2 = 0 - Copr;
                A = Math.Tan(FAlfa * Math.PI / 180);
                B = 1;
                C = 0 - Copr;
                IntersecaRette(m1, q1, q2, A, B, C, ref x1, ref y1);
                A = 0; B = 1;
                // Toe end at y = y1 + Lferro on the same vertical cover line as x1.
                C = -y1 - Lferro;
                IntersecaRette(m1, q1, q2, A, B, C, ref xa, ref ya);

                m1 = 1; q1 = 0;
                q2 = -Lfond + Copr;
                A = Math.Tan(FAlfa * Math.PI / 180);
                B = 1;
                C = 0 - Copr;
                IntersecaRette(m1, q1, q2, A, B, C, ref x4, ref y4);
                // The heel end is handled as in the long-toe branch.
                if (Lferro - (Hestm - 2 * Copr) > 0.001)
                {
                    A = (Vertici[5, 1] - Vertici[6, 1]) / (Vertici[5, 0] - Vertici[6, 0]);
                    B = -1;
                    C = Vertici[5, 1] - A * Vertici[5, 0] - Copr;
                    IntersecaRette(m1, q1, q2, A, B, C, ref x3, ref y3);
                    // Unlike the guarded version above, this alfa is computed without a zero
                    // check.
                    alfa = Math.Atan2(Vertici[5, 0] - Vertici[6, 0], Vertici[5, 1] - Vertici[6, 1]);
                    if (Math.Cos(alfa) > 0)
                        q2 = -x3 + (Lferro - (Hestm - 2 * Copr)) * (Math.Cos(alfa));
                    else
                        q2 = -x3 - (Lferro - (Hestm - 2 * Copr)) * (Math.Cos(alfa));
                    m1 = 1; q1 = 0;
                    IntersecaRette(m1, q1, q2, A, B, C, ref xb, ref yb);
                    // Five points in path order: toe end, bottom-front, bottom-back, top-back,
                    // heel end. The trailing zeros fill the unused last pair.
                    ferro.setGeometria(5, 2, 3, xa, ya, x1, y1, x4, y4, x3, y3, xb, yb, 0, 0);
                }
                else
                {
                    m1 = 1; q1 = 0;
                    q2 = -Lfond + Copr;
                    A = 0;
                    B = 1;
                    C = -y4 - Lferro;
                    IntersecaRette(m1, q1, q2, A, B, C, ref x3, ref y3);
                    // Four points: two vertical legs of length Lferro joined by the bottom run.
                    ferro.setGeometria(4, 2, 3, xa, ya, x1, y1, x4, y4, x3, y3);
                }

            }
        }
        /// <summary>
        /// Variant that takes the anchorage length La and the cover c directly, instead of deriving
        /// them from FLancor and FCopr. It places the points without line intersection.
        /// </summary>
        private void CalcolaGeometriaFerriFondazioneSuperiore(Ferro ferro, double La, double c)
        {
            retta ret1 = new retta(Vertici[0, 0], Vertici[0, 1] + c, Vertici[7, 0], Vertici[7, 1] + c,false);
            retta ret2 = new retta(Vertici[0, 0] + c, Vertici[0, 1], Vertici[1, 0] + c, Vertici[1, 1],false);
            retta ret3 = new retta(Vertici[6, 0] - c, Vertici[6, 1], Vertici[7, 0] - c, Vertici[7, 1],false);
            retta ret4 = new retta(Vertici[1, 0], Vertici[1, 1] - c, Vertici[2, 0], Vertici[2, 1] - c,false);
            retta ret5 = new retta(Vertici[5, 0], Vertici[5, 1] - c, Vertici[6, 0], Vertici[6, 1] - c,false);
            retta rett = new retta(Vertici[0, 0], Vertici[0, 1] + La, Vertici[7, 0], Vertici[7, 1] + La,false);
            point3D p2;
            point3D p3;
            point3D p4;
            point3D p5;
            point3D p6a, p6b;
            point3D p7a;

            // Toe and heel have uniform thickness (inner and outer heights within 0.001 of each
            // other), so every leg is horizontal or vertical.
            if (Math.Abs(Hintv-Hestv)< 0.001 && Math.Abs(Hintm - Hestm) < 0.001)
            {
                // Example: La = 0.64, Hestv = 0.5, c = 0.04 gives an excess of 0.22, so p2 lies
                // 0.22 beyond the front cover line.
                if (La - (Hestv - 2 * c) > 0.001)
                {//ferro piu lungo della mensola a valle
                    // p2 is the free end of the horizontal toe leg, at cover height above
                    // Vertici[0].
                    p2 = new point3D(Vertici[0, 0] + c + (La - (Hestv - 2 * c)), Vertici[0, 1] + c);
                    p3 = new point3D(Vertici[0, 0] + c, p2.y);
                    // p4 is the top of the front vertical leg, c below Vertici[1].
                    p4 = new point3D(p3.x, Vertici[1, 1] - c);
                    p5 = new point3D(Vertici[6, 0] - c, Vertici[6, 1] - c);
                    // Heel side: either a vertical drop of Hestm − 2c followed by a horizontal
                    // return toward the toe, or a single vertical drop of La.
                    if (La - (Hestm - 2 * c) > 0.001)
                    {
                        p6b = new point3D(p5.x, p5.y - (Hestm - 2 * c));
                        // The horizontal return has length La − (Hestm − 2c) and points back
                        // toward the toe, so x decreases.
                        p6a = new point3D(p6b.x - (La - (Hestm - 2 * c)), p6b.y);
                        ferro.setGeometria(6, 3, 4, p2.x, p2.y, p3.x, p3.y, p4.x, p4.y, p5.x, p5.y, p6b.x, p6b.y, p6a.x, p6a.y);
                    }
                    else
                    {
                        // The heel leg fits, so it drops the full La straight down from p5.
                        p7a = new point3D(p5.x, p5.y - La);
                        ferro.setGeometria(5, 3, 4, p2.x, p2.y, p3.x, p3.y, p4.x, p4.y, p5.x, p5.y, p7a.x, p7a.y, 0, 0);
                    }
                }
                else
                {//ferro piu corto della mensola a valle
                    // Short toe leg: it starts La below the top-front corner and rises to it.
                    p4 = new point3D(Vertici[1, 0] + c, Vertici[1, 1] - c - La);
                    p3 = new point3D(p4.x, Vertici[1, 1] - c);
                    p5 = new point3D(Vertici[6, 0] - c, Vertici[6, 1] - c);
                    if (La - (Hestm - 2 * c) > 0.001)
                    {
                        p6b = new point3D(p5.x, p5.y - (Hestm - 2 * c));
                        p6a = new point3D(p6b.x - (La - (Hestm - 2 * c)), p6b.y);
                        ferro.setGeometria(5, 2, 3, p4.x, p4.y, p3.x, p3.y, p5.x, p5.y, p6b.x, p6b.y, p6a.x, p6a.y, 0, 0);
                    }
                    else
                    {
                        p7a = new point3D(p5.x, p5.y - La);
                        ferro.setGeometria(4, 2, 3, p4.x, p4.y, p3.x, p3.y, p5.x, p5.y, p7a.x, p7a.y);
                    }

                }


            }
            else
            {
                ret4.interseca2(ret5);
            }
        }
        /// <summary>
        /// Builds the upper foundation bar from FLancor and FCopr. Uniform-thickness toe and heel
        /// get axis-aligned legs. Otherwise the top faces are treated as sloped lines. The meeting
        /// point of those two faces decides whether the bar gets one corner at the apex, two kinks
        /// at the wall corners, or separate toe and heel pieces.
        /// </summary>
        private void CalcolaGeometriaFerriFondazioneSuperiore(Ferro ferro)
        {
            double A, B, C, D, E, F;
            double Copr = FCopr / 100;
            double xv = 0, yv = 0, ym, Lferro;
            double x1 = 0, y1 = 0, x2 = 0, y2 = 0, x3 = 0, y3 = 0, x4 = 0, y4 = 0;
            double x5 = 0, y5 = 0, x6 = 0, y6 = 0, x7 = 0, y7 = 0, x8 = 0, y8 = 0;

            Lferro = FLancor * ferro.d / 1000;

            // Same uniform-thickness test as in the overload above, with a tolerance of 0.001.
            if (Math.Abs(Hintv - Hestv) < 0.001 && Math.Abs(Hintm - Hestm) < 0.001)
            {
                
                if (Lferro - (Hestv - 2 * Copr) > 0.001)
                {//ferro piu lungo della mensola a valle
                    
                    // Example: Vertici[0,0] = 0, Copr = 0.04, excess 0.22 gives x1 = 0.26, the
                    // free end of the horizontal toe leg.
                    x1 = Vertici[0, 0] + Copr + (Lferro - (Hestv - 2 * Copr));
                    y1 = Vertici[0, 1] + Copr;
                    x2 = Vertici[0, 0] + Copr;
                    y2 = y1;
                    x3 = x2;
                    y3 = Vertici[1, 1] - Copr;
                    // x4, y4 is the top-back corner, one cover in from Vertici[6].
                    x4 = Vertici[6, 0] - Copr;
                    y4 = Vertici[6, 1] - Copr;
                    if (Lferro - (Hestm - 2 * Copr) > 0.001)
                    {
                        x5 = x4;
                        // The heel leg drops Hestm − 2·Copr, then returns horizontally toward the
                        // toe by the excess.
                        y5 = y4 - (Hestm - 2 * Copr);
                        x6 = x5 - (Lferro - (Hestm - 2 * Copr));
                        y6 = y5;
                        ferro.setGeometria(6, 3, 4, x1, y1, x2, y2, x3, y3, x4, y4, x5, y5, x6, y6);
                    }
                    else
                    {  
                        x5 = x4;
                        // The heel leg fits, so it drops Lferro straight down.
                        y5 = y4 - Lferro;
                        ferro.setGeometria(5, 3, 4, x1, y1, x2, y2, x3, y3, x4, y4, x5, y5, x6, y6);
                    }
                }
                else
                {//ferro piu corto della mensola a valle
                    // Short toe: the bar starts Lferro below the top-front corner and rises to it.
                    x1 = Vertici[1, 0] + Copr;
                    y1 = Vertici[1, 1] - Copr - Lferro;
                    x2 = x1;
                    y2 = Vertici[1, 1] - Copr;
                    x3 = Vertici[6, 0] - Copr;
                    y3 = Vertici[6, 1] - Copr;
                    if (Lferro - (Hestm - 2 * Copr) > 0.001)
                    {
                        x4 = x3;
                        y4 = y3 - (Hestm - 2 * Copr);
                        x5 = x4 - (Lferro - (Hestm - 2 * Copr));
                        y5 = y4;
                        ferro.setGeometria(5, 2, 3, x1, y1, x2, y2, x3, y3, x4, y4, x5, y5, x6, y6);
                    }
                    else
                    {
                        x4 = x3;
                        y4 = y3 - Lferro;
                        ferro.setGeometria(4, 2, 3, x1, y1, x2, y2, x3, y3, x4, y4, x5, y5, x6, y6);
                    }

                }
            }
            else
            {
                
                //coordinate del vertice del muro
                A = ((Vertici[2, 1] - Vertici[1, 1]) / (Vertici[2, 0] - Vertici[1, 0]));
                // Each triple (slope, −1, y1 − slope·x1 − Copr) is a top face, through
                // Vertici[1]–Vertici[2] for the toe or Vertici[5]–Vertici[6] for the heel, lowered
                // by Copr.
                B = -1;
                C = Vertici[1, 1] - A * Vertici[1, 0] - Copr;
                D = ((Vertici[5, 1] - Vertici[6, 1]) / (Vertici[5, 0] - Vertici[6, 0]));
                E = -1;
                F = Vertici[5, 1] - D * Vertici[5, 0] - Copr;
                // xv, yv is where the two lowered top faces meet.
                IntersecaRette(A, B, C, D, E, F, ref xv, ref yv);

                // ym is the highest y among the four top-face corner points.
                ym = Math.Max(Math.Max(Vertici[1, 1], Vertici[2, 1]), Math.Max(Vertici[5, 1], Vertici[6, 1]));
                // Three cases. First, the apex lies outside 0..Lfond or more than 0.001 below ym,
                // and the toe and heel bars are built separately. Second, the apex lies within the
                // span and above ym, and the path bends at both wall corners. Otherwise the apex
                // itself becomes a bar corner.
                if ((xv - Lfond) > 0.001 || (xv) < 0 || ((ym - yv) > 0.001))
                {
                    if (Lferro - (Hestv - 2 * Copr) > 0.001)
                    {
                        A = 1; B = 0; C = 0 - Copr;
                        // Sloped underside tan(FAlfa)·x + y − Copr = 0, intersected with x = Copr
                        // to give the bottom-front corner.
                        D = Math.Tan(FAlfa * Math.PI / 180); E = 1; F = 0 - Copr;
                        IntersecaRette(A, B, C, D, E, F, ref x2, ref y2);
                        // The extra anchorage runs along the underside slope. With FAlfa = 0, x1 =
                        // x2 + excess and y1 = y2.
                        x1 = x2 + (Lferro - (Hestv - 2 * Copr)) * Math.Cos(FAlfa * Math.PI / 180);
                        y1 = y2 - (Lferro - (Hestv - 2 * Copr)) * Math.Sin(FAlfa * Math.PI / 180);

                        D = ((Vertici[2, 1] - Vertici[1, 1]) / (Vertici[2, 0] - Vertici[1, 0]));
                        E = -1;
                        F = Vertici[1, 1] - D * Vertici[1, 0] - Copr;
                        // x3, y3 is the top-front corner, where x = Copr meets the lowered toe
                        // face.
                        IntersecaRette(A, B, C, D, E, F, ref x3, ref y3);

                        // The toe bar stops on the toe face at x = x3 + Lv + 3·Copr.
                        A = 1; B = 0; C = -x3 - (Lv + 3 * Copr);
                        IntersecaRette(A, B, C, D, E, F, ref x4, ref y4);

                        ferro.setGeometria(4, 4, 4, x1, y1, x2, y2, x3, y3, x4, y4, x5, y5, x6, y6);
                    }
                    else
                    {
                        A = 1; B = 0;
                        C = 0 - Copr;
                        D = ((Vertici[2, 1] - Vertici[1, 1]) / (Vertici[2, 0] - Vertici[1, 0]));
                        E = -1;
                        F = Vertici[1, 1] - D * Vertici[1, 0] - Copr;
                        // x2, y2 is the top-front corner; x1 then lies on the same vertical line
                        // at y = y2 − Lferro.
                        IntersecaRette(A, B, C, D, E, F, ref x2, ref y2);
                        D = 0; E = 1;
                        F = -y2 + Lferro;
                        IntersecaRette(A, B, C, D, E, F, ref x1, ref y1);
                        A = 1; B = 0;
                        // The short toe bar ends on the toe face at x = x2 + Lv + 5·Copr.
                        C = -x2 - (Lv + 5 * Copr);
                        D = ((Vertici[2, 1] - Vertici[1, 1]) / (Vertici[2, 0] - Vertici[1, 0]));
                        E = -1;
                        F = Vertici[1, 1] - D * Vertici[1, 0] - Copr;
                        IntersecaRette(A, B, C, D, E, F, ref x3, ref y3);
                        ferro.setGeometria(3, 2, 3, x1, y1, x2, y2, x3, y3, x4, y4, x5, y5, x6, y6);
                    }

                    // Heel piece, mirrored: it uses the back cover line x = Lfond − Copr.
                    if (Lferro - (Hestm - 2 * Copr) > 0.001)
                    {
                        A = 1; B = 0;
                        C = -Lfond + Copr;
                        D = Math.Tan(FAlfa * Math.PI / 180); E = 1; F = 0 - Copr;
                        IntersecaRette(A, B, C, D, E, F, ref x2, ref y2);
                        // End of the heel underside leg at x = x2 − excess·cos(FAlfa), which runs
                        // back toward the toe.
                        A = 1; B = 0; C = -x2 + (Lferro - (Hestm - 2 * Copr)) * Math.Cos(FAlfa * Math.PI / 180);
                        IntersecaRette(A, B, C, D, E, F, ref x1, ref y1);
                        A = 1; B = 0;
                        C = -Lfond + Copr;
                        D = ((Vertici[5, 1] - Vertici[6, 1]) / (Vertici[5, 0] - Vertici[6, 0]));
                        E = -1;
                        F = Vertici[5, 1] - D * Vertici[5, 0] - Copr;
                        IntersecaRette(A, B, C, D, E, F, ref x3, ref y3);
                        // The heel bar stops on the heel face at x = x3 − Lm − 5·Copr.
                        A = 1; B = 0; C = -x3 + Lm + 5 * Copr;
                        IntersecaRette(A, B, C, D, E, F, ref x4, ref y4);

                        ferro.setGeometria(4, 3, 4, x1, y1, x2, y2, x3, y3, x4, y4, x5, y5, x6, y6);
                    }
                    else
                    {
                        A = 1; B = 0; C = -Lfond + Copr;
                        D = ((Vertici[5, 1] - Vertici[6, 1]) / (Vertici[5, 0] - Vertici[6, 0]));
                        E = -1;
                        F = Vertici[5, 1] - D * Vertici[5, 0] - Copr;
                        IntersecaRette(A, B, C, D, E, F, ref x2, ref y2);
                        D = 0; E = 1;
                        // Vertical heel leg of length Lferro: y = y2 − Lferro.
                        F = -y2 + Lferro;
                        IntersecaRette(A, B, C, D, E, F, ref x1, ref y1);
                        A = 1; B = 0;
                        // Heel face end at x = x2 − Lm − 5·Copr.
                        C = -x2 + Lm + 5 * Copr;
                        D = ((Vertici[5, 1] - Vertici[6, 1]) / (Vertici[5, 0] - Vertici[6, 0]));
                        E = -1;
                        F = Vertici[5, 1] - D * Vertici[5, 0] - Copr;
                        IntersecaRette(A, B, C, D, E, F, ref x3, ref y3);

                        ferro.setGeometria(3, 2, 3, x1, y1, x2, y2, x3, y3, x4, y4, x5, y5, x6, y6);
                    }
                }
                else if (xv >= 0 && xv <= Lfond && yv > ym)
                {
                    if (Lferro - (Hestv - 2 * Copr) > 0.001)
                    {
                        // x4 and x5 are the kinks on the toe and heel faces, directly below
                        // Vertici[2] and Vertici[5].
                        A = 1; B = 0; C = -Vertici[2, 0];
                        D = ((Vertici[2, 1] - Vertici[1, 1]) / (Vertici[2, 0] - Vertici[1, 0]));
                        E = -1;
                        F = Vertici[1, 1] - D * Vertici[1, 0] - Copr;
                        IntersecaRette(A, B, C, D, E, F, ref x4, ref y4);
                        A = 1; B = 0; C = -Vertici[5, 0];
                        D = ((Vertici[5, 1] - Vertici[6, 1]) / (Vertici[5, 0] - Vertici[6, 0]));
                        E = -1;
                        F = Vertici[5, 1] - D * Vertici[5, 0] - Copr;
                        IntersecaRette(A, B, C, D, E, F, ref x5, ref y5);
                        A = 1; B = 0; C = 0 - Copr;
                        D = Math.Tan(FAlfa * Math.PI / 180); E = 1; F = 0 - Copr;
                        IntersecaRette(A, B, C, D, E, F, ref x2, ref y2);
                        // Toe extension along the underside slope, as in the first case.
                        x1 = x2 + (Lferro - (Hestv - 2 * Copr)) * (Math.Cos(FAlfa * Math.PI / 180));
                        y1 = y2 - (Lferro - (Hestv - 2 * Copr)) * (Math.Sin(FAlfa * Math.PI / 180));

                        A = 1; B = 0;
                        C = -Copr;
                        //coordinate vertice lato valle
                        D = ((Vertici[2, 1] - Vertici[1, 1]) / (Vertici[2, 0] - Vertici[1, 0]));
                        E = -1;
                        F = Vertici[1, 1] - D * Vertici[1, 0] - Copr;
                        IntersecaRette(A, B, C, D, E, F, ref x3, ref y3);
                        A = 1; B = 0;
                        C = -Lfond + Copr;
                        D = ((Vertici[5, 1] - Vertici[6, 1]) / (Vertici[5, 0] - Vertici[6, 0]));
                        E = -1;
                        F = Vertici[5, 1] - D * Vertici[5, 0] - Copr;
                        // x6, y6 is the top-back corner, on x = Lfond − Copr and the lowered heel
                        // face.
                        IntersecaRette(A, B, C, D, E, F, ref x6, ref y6);

                        if (Lferro - (Hestm - 2 * Copr) > 0.001)
                        {
                            // A, B, C still hold x = Lfond − Copr, so x7 is the bottom-back
                            // corner.
                            D = Math.Tan(FAlfa * Math.PI / 180); E = 1; F = 0 - Copr;
                            IntersecaRette(A, B, C, D, E, F, ref x7, ref y7);
                            // x8 lies on the underside at x = x6 − excess·cos(FAlfa).
                            A = 1; B = 0; C = -x6 + (Lferro - (Hestm - 2 * Copr)) * Math.Cos(FAlfa * Math.PI / 180);
                            IntersecaRette(A, B, C, D, E, F, ref x8, ref y8);

                            // Eight points: toe end, bottom-front, top-front, two wall kinks,
                            // top-back, bottom-back, heel end.
                            ferro.setGeometria(8, 3, 6, x1, y1, x2, y2, x3, y3, x4, y4, x5, y5, x6, y6, x7, y7, x8, y8);
                        }
                        else
                        {
                            A = 1; B = 0;
                            C = -Lfond + Copr;
                            D = 0; E = 1;
                            // Vertical heel leg ending at y = y5 − Lferro.
                            F = -y5 + Lferro;
                            IntersecaRette(A, B, C, D, E, F, ref x7, ref y7);

                            ferro.setGeometria(7, 3, 6, x1, y1, x2, y2, x3, y3, x4, y4, x5, y5, x6, y6, x7, y7, x8, y8);
                        }
                    }
                    else
                    {
                        // Short toe variant: the wall kinks come first, stored as x3 and x4.
                        A = 1; B = 0; C = -Vertici[2, 0];
                        D = ((Vertici[2, 1] - Vertici[1, 1]) / (Vertici[2, 0] - Vertici[1, 0]));
                        E = -1;
                        F = Vertici[1, 1] - D * Vertici[1, 0] - Copr;
                        IntersecaRette(A, B, C, D, E, F, ref x3, ref y3);
                        A = 1; B = 0; C = -Vertici[5, 0];
                        D = ((Vertici[5, 1] - Vertici[6, 1]) / (Vertici[5, 0] - Vertici[6, 0]));
                        E = -1;
                        F = Vertici[5, 1] - D * Vertici[5, 0] - Copr;
                        IntersecaRette(A, B, C, D, E, F, ref x4, ref y4);

                        A = 1; B = 0;
                        C = 0 - Copr;
                        //Vertici lato valle
                        D = ((Vertici[2, 1] - Vertici[1, 1]) / (Vertici[2, 0] - Vertici[1, 0]));
                        E = -1;
                        F = Vertici[1, 1] - D * Vertici[1, 0] - Copr;
                        IntersecaRette(A, B, C, D, E, F, ref x2, ref y2);
                        D = 0; E = 1;
                        F = -y2 + Lferro;
                        IntersecaRette(A, B, C, D, E, F, ref x1, ref y1);

                        A = 1; B = 0;
                        C = -Lfond + Copr;
                        D = ((Vertici[5, 1] - Vertici[6, 1]) / (Vertici[5, 0] - Vertici[6, 0]));
                        E = -1;
                        F = Vertici[5, 1] - D * Vertici[5, 0] - Copr;
                        IntersecaRette(A, B, C, D, E, F, ref x5, ref y5);
                        if (Lferro - (Hestm - 2 * Copr) > 0.001)
                        {//ultima retta lato monte
                            // The heel leg drops Hestm − 2·Copr from x5, then follows the
                            // underside slope back toward the toe.
                            x6 = x5;
                            y6 = y5 - (Hestm - 2 * Copr);
                            // Mirror of the toe extension: x shrinks and y grows by the excess
                            // times cos and sin of FAlfa.
                            x7 = x6 - ((Lferro - (Hestm - 2 * Copr)) * Math.Cos(FAlfa * Math.PI / 180));
                            y7 = y6 + ((Lferro - (Hestm - 2 * Copr)) * Math.Sin(FAlfa * Math.PI / 180));

                            ferro.setGeometria(7, 2, 5, x1, y1, x2, y2, x3, y3, x4, y4, x5, y5, x6, y6, x7, y7, x8, y8);
                        }
                        else
                        {
                            x6 = x5;
                            y6 = y5 - Lferro;
                            ferro.setGeometria(6, 2, 5, x1, y1, x2, y2, x3, y3, x4, y4, x5, y5, x6, y6);
                        }

                    }
                }
                else
                {
                    // The apex sits within tolerance of the face tops, so it is used directly as
                    // the single top corner x4.
                    if (Lferro - (Hestv - 2 * Copr) > 0.001)
                    {
                        x4 = xv;
                        y4 = yv;
                        A = 1; B = 0; C = 0 - Copr;
                        D = Math.Tan(FAlfa * Math.PI / 180); E = 1; F = 0 - Copr;
                        IntersecaRette(A, B, C, D, E, F, ref x2, ref y2);

                        x1 = x2 + (Lferro - (Hestv - 2 * Copr)) * Math.Cos(FAlfa * Math.PI / 180);
                        y1 = y2 - (Lferro - (Hestv - 2 * Copr)) * Math.Sin(FAlfa * Math.PI / 180);

                        A = 1; B = 0;
                        C = -Copr;
                        //coordinate valle
                        D = ((Vertici[2, 1] - Vertici[1, 1]) / (Vertici[2, 0] - Vertici[1, 0]));
                        E = -1;
                        F = Vertici[1, 1] - D * Vertici[1, 0] - Copr;
                        IntersecaRette(A, B, C, D, E, F, ref x3, ref y3);
                        A = 1; B = 0;
                        C = -Lfond + Copr;
                        D = ((Vertici[5, 1] - Vertici[6, 1]) / (Vertici[5, 0] - Vertici[6, 0]));
                        E = -1;
                        F = Vertici[5, 1] - D * Vertici[5, 0] - Copr;
                        IntersecaRette(A, B, C, D, E, F, ref x5, ref y5);

                        // The heel extension runs along the sloped underside, as in the other
                        // cases.
                        if (Lferro - (Hestm - 2 * Copr) > 0.001)
                        {
                            D = Math.Tan(FAlfa * Math.PI / 180); E = 1; F = 0 - Copr;
                            IntersecaRette(A, B, C, D, E, F, ref x6, ref y6);
                            A = 1; B = 0; C = -x6 + (Lferro - (Hestm - 2 * Copr)) * Math.Cos(FAlfa * Math.PI / 180);
                            IntersecaRette(A, B, C, D, E, F, ref x7, ref y7);

                            ferro.setGeometria(7, 3, 5, x1, y1, x2, y2, x3, y3, x4, y4, x5, y5, x6, y6, x7, y7, x8, y8);
                        }
                        else
                        {
                            A = 1; B = 0;
                            C = -Lfond + Copr;
                            D = 0; E = 1;
                            F = -y5 + Lferro;
                            IntersecaRette(A, B, C, D, E, F, ref x6, ref y6);

                            ferro.setGeometria(7, 3, 5, x1, y1, x2, y2, x3, y3, x4, y4, x5, y5, x6, y6);
                        }
                    }
                    else
                    {
                        // Short toe: the apex becomes x3, between the toe corner x2 and the heel
                        // corner x4.
                        x3 = xv;
                        y3 = yv;
                        A = 1; B = 0; C = 0 - Copr;
                        D = ((Vertici[2, 1] - Vertici[1, 1]) / (Vertici[2, 0] - Vertici[1, 0]));
                        E = -1;
                        F = Vertici[1, 1] - D * Vertici[1, 0] - Copr;
                        IntersecaRette(A, B, C, D, E, F, ref x2, ref y2);
                        D = 0; E = 1;
                        F = -y2 + Lferro;
                        IntersecaRette(A, B, C, D, E, F, ref x1, ref y1);

                        A = 1; B = 0;
                        C = -Lfond + Copr;
                        D = ((Vertici[5, 1] - Vertici[6, 1]) / (Vertici[5, 0] - Vertici[6, 0]));
                        E = -1;
                        F = Vertici[5, 1] - D * Vertici[5, 0] - Copr;
                        IntersecaRette(A, B, C, D, E, F, ref x4, ref y4);

                        if (Lferro - (Hestm - 2 * Copr) > 0.001)
                        {
                            //ultima retta lato monte
                            x5 = x4;
                            y5 = y4 - (Hestm - 2 * Copr);

                            // The heel extension runs back toward the toe along the FAlfa slope.
                            x6 = x5 - (Lferro - (Hestm - 2 * Copr)) * Math.Cos(FAlfa * Math.PI / 180);
                            y6 = y5 + (Lferro - (Hestm - 2 * Copr)) * Math.Sin(FAlfa * Math.PI / 180);

                            ferro.setGeometria(6, 2, 4, x1, y1, x2, y2, x3, y3, x4, y4, x5, y5, x6, y6);
                        }
                        else
                        {
                            x5 = x4;
                            y5 = y4 - Lferro;

                            ferro.setGeometria(5, 2, 4, x1, y1, x2, y2, x3, y3, x4, y4, x5, y5, x6, y6);
                        }
                    }

                }
            }
        }
        /// <summary>
        /// Builds a closed loop bar for the spur below the heel. Two legs of width Bsp1 lie on the
        /// lowered heel face. Two vertical legs reach down to Hestm + Hsper below Vertici[6], less
        /// the cover. They are joined by a bottom leg of width Bsper − 2·Copr.
        /// </summary>
        private void CalcolaGeometriaFerriSperone(Ferro ferro)
        {
            double A, B, C, D, E, F;
            double Copr = FCopr / 100;
            double x1 = 0, y1 = 0, x2 = 0, y2 = 0, x3 = 0, y3 = 0;
            double x4 = 0, y4 = 0, x5 = 0, y5 = 0;
            double xb = 0, yb = 0;
            // Half the clear spur width after the covers and a further 0.03. Example: Bsper = 0.5,
            // Copr = 0.04 gives (0.5 − 0.08 − 0.03)/2 = 0.195.
            double Bsp1 = (Bsper - 2 * Copr - 0.03) / 2;

            //coordinate del vertice del muro
            A = 1; B = 0;
            // xb, yb lies on the lowered heel face at x = Vertici[6,0] − Copr.
            C = -Vertici[6, 0]+Copr;
            D = ((Vertici[5, 1] - Vertici[6, 1]) / (Vertici[5, 0] - Vertici[6, 0]));
            E = -1;
            F = Vertici[5, 1] - D * Vertici[5, 0] - Copr;
            IntersecaRette(A, B, C, D, E, F, ref xb, ref yb);
            A = 1; B = 0;
            // x1 is Bsp1 toward the toe from xb, on the same face.
            C = -xb + Bsp1;
            IntersecaRette(A, B, C, D, E, F, ref x1, ref y1);

            A = 1; B = 0;
            C = -xb;
            D = 0; E = 1;
            // Horizontal line y = Vertici[6,1] − Hestm − Hsper + Copr, one cover above the spur
            // bottom.
            F = -Vertici[6, 1] + Hestm + Hsper - Copr;
            IntersecaRette(A, B, C, D, E, F, ref x2, ref y2);
            A = 1; B = 0;
            // x3 is Bsper − 2·Copr toward the toe from x2, on the same bottom line.
            C = -x2 + (Bsper - 2 * Copr);
            D = 0; E = 1;
            F = -y2;
            IntersecaRette(A, B, C, D, E, F, ref x3, ref y3);

            A = 1; B = 0;
            C = -x3;
            D = ((Vertici[5, 1] - Vertici[6, 1]) / (Vertici[5, 0] - Vertici[6, 0]));
            E = -1;
            F = Vertici[5, 1] - D * Vertici[5, 0] - Copr;
            // x4 lies on the heel face above x3, and x5 lies Bsp1 further toward the back.
            IntersecaRette(A, B, C, D, E, F, ref x4, ref y4);
            A = 1; B = 0;
            C = -x4 - Bsp1;
            D = ((Vertici[5, 1] - Vertici[6, 1]) / (Vertici[5, 0] - Vertici[6, 0]));
            E = -1;
            F = Vertici[5, 1] - D * Vertici[5, 0] - Copr;
            IntersecaRette(A, B, C, D, E, F, ref x5, ref y5);

            // Six points: the two face legs, the two corners at each vertical leg top, and the two
            // bottom corners.
            ferro.setGeometria(6, 2, 5, x1, y1, xb, yb, x2, y2, x3, y3, x4, y4, x5, y5);
        }

        /// <summary>
        /// A thrust with resultant R, components H and V, application height y and factors gammaAH
        /// and gammaAV. The factored components are read through _H() and _V().
        /// </summary>
        public class Spinta
        {
            public double R;
            public double H;
            public double alfa;
            public double V;
            public double x, y;
            /// <summary>
            /// The factors default to 1, so an unfactored thrust returns H and V unchanged.
            /// </summary>
            public double gammaAH=1, gammaAV=1;

            public Spinta() { }

            /// <summary>
            /// Sets R, H, V and y. The factors stay at 1, and alfa and x stay at 0.
            /// </summary>
            public Spinta(double R, double H, double V, double y)
            {
                this.set(R, H, V, y);
            }

            /// <summary>
            /// Copies every field, the factors included.
            /// </summary>
            public Spinta(Spinta S)
            {
                this.R = S.R;
                this.H = S.H;
                this.V = S.V;
                this.gammaAH = S.gammaAH;
                this.gammaAV = S.gammaAV;
                this.alfa = S.alfa;
                this.x = S.x;
                this.y = S.y;
            }

            /// <summary>
            /// Adds the resultants and places y at the R-weighted mean. For example, R 10 at y 1
            /// plus R 30 at y 2 gives R 40 at y 1.75. A zero total R puts y at 0.
            /// </summary>
            public static Spinta Sum(Spinta S1, Spinta S2, Spinta S3)
            {
                Spinta Ris = new Spinta();
                Ris.R = S1.R + S2.R + S3.R;
                if (Ris.R != 0)
                    Ris.y = (S1.R * S1.y + S2.R * S2.y + S3.R * S3.y) / Ris.R;
                else
                    Ris.y = 0;
                // The components are summed already factored, and the result keeps factors of 1,
                // so its _H() equals this sum. alfa and x are not carried over.
                Ris.H = S1._H() + S2._H() + S3._H();
                Ris.V = S1._V() + S2._V() + S3._V();
                return Ris;
            }
            /// <summary>
            /// Two-term version of the three-term sum above, with the same weighting and the same
            /// zero-R rule.
            /// </summary>
            public static Spinta Sum(Spinta S1, Spinta S2)
            {
                Spinta Ris = new Spinta();
                Ris.R = S1.R + S2.R;
                if (Ris.R != 0)
                    Ris.y = (S1.R * S1.y + S2.R * S2.y) / Ris.R;
                else
                    Ris.y = 0;
                Ris.H = S1._H() + S2._H();
                Ris.V = S1._V() + S2._V();
                return Ris;
            }
            /// <summary>
            /// Removes S2 from S1. Example: R 40 at y 1.75 minus R 10 at y 1 gives R 30 at y (70 −
            /// 10)/30 = 2.
            /// </summary>
            public static Spinta Sub(Spinta S1, Spinta S2)
            {
                Spinta Ris = new Spinta();
                Ris.R = S1.R - S2.R;
                if (Ris.R != 0)
                    Ris.y = (S1.R * S1.y - S2.R * S2.y) / Ris.R;
                else
                    Ris.y = 0;
                Ris.H = S1._H() - S2._H();
                Ris.V = S1._V() - S2._V();
                return Ris;
            }
            /// <summary>
            /// Overwrites R, H, V and y only. The factors, alfa and x are untouched.
            /// </summary>
            public void set(double R, double H, double V, double y)
            {
                this.R = R;
                this.H = H;
                this.V = V;
                this.y = y;
            }

            /// <summary>
            /// Horizontal component multiplied by its factor. For example, H = 50 with gammaAH =
            /// 1.3 gives 65.
            /// </summary>
            public double _H()
            {
                return this.H * this.gammaAH;
            }

            /// <summary>
            /// Vertical component multiplied by gammaAV, in the same way as _H().
            /// </summary>
            public double _V()
            {
                return this.V * this.gammaAV;
            }
        }

    }

}
