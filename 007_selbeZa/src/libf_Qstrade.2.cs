/*
 * Drainage formulas for road surfaces: runoff from a carriageway strip, water film depth, flow in
 * gutters of one or two triangular parts, and capture by gratings and curb openings. Gutter
 * functions compose: the hydraulic radius feeds Ks * R^(2/3) * sqrt(i), and velocity times area
 * gives flow. Inlet lengths share the specific energy E = y + v²/(2 * ExtMath._g), and
 * calc_Q_CaditoiaBdL switches between weir and orifice forms by head.
 */
using System;

namespace selbeZa
{
    public class libf_Qstrade
    {
        /// <summary>
        /// L = 100, b = 10, j = 36 give i = 1e-5, q = 0.01 and a return of 10.
        /// </summary>
        public static double calcQ_Strada(double L, double b, double j)
        {
            double psi = 1; // D'Agostino per tr=2 anni
            double A = L * b; //mq
            double i = j / 1000 / 3600; //mm/h->m/s
            double q = psi * i * A; //mc/s
            return q * 1000;//mc/s -> l/s
        }
        public static double calc_hVeloStrada(double b, double il, double it, double j)
        {
            // it = 0 divides by zero; the squared slope ratio lengthens b into the flow path bc.
            double il2 = Math.Pow(il / it, 2);
            double J = Math.Sqrt(it * it + il * il);
            double bc = b * Math.Sqrt(1 + il2);
            // J is the resultant of both slopes; depth grows with sqrt(bc * j) and falls as
            // J^-0.2.
            double h = 0.0474 * Math.Sqrt(bc * j) * Math.Pow(J, -0.2);
            return h;
        }
        
        
        public static double calc_RcunettaT(double y, double b, double J)
        {
            // Perimeter is the vertical side y plus y * sqrt(1 + 1/J²), which equals sqrt(y² + b²)
            // when J = y/b; J = 0 divides by zero.
            double sequa = y * (1 + Math.Sqrt(1 + 1 / (J * J)));
            double sigma = b * y / 2;
            double R = sigma / sequa;
            return R;
        }
        public static double calc_VcunettaT(double y, double b, double J, double Ks, double i) 
        {
            double R = calc_RcunettaT(y, b, J);
            double V = Ks * Math.Pow(R, 2.0 / 3.0) * Math.Sqrt(i);
            return V;
        }
        public static double calc_QcunettaT(double y, double b, double J, double Ks, double i)
        {
            // Same triangle area b * y / 2 that the radius used.
            double A = b * y / 2;
            double V = calc_VcunettaT(y, b, J, Ks, i);
            double Q = V * A;
            return Q;
        }
        
        /// <summary>
        /// Over width b1 the bottom drops dy = b1 * J1, leaving depth Z at the inner edge; the area
        /// is the trapezoid (y + Z) * b1 / 2, and the perimeter is y plus the sloped bottom.
        /// </summary>
        public static double calc_R1cunettaT2(double y, double b1, double J1, double b2, double J2)
        {
            double dy = b1 * J1;
            double Z = y - dy;
            double chi = y + Math.Sqrt(dy * dy + b1 * b1);
            double A = (y + Z) * b1 / 2;
            double R = A / chi;
            return R;
        }
        /// <summary>
        /// Triangle of depth Z over b2 whose perimeter is only its hypotenuse; if y is below b1 *
        /// J1, Z and R turn negative and the velocity power gives NaN.
        /// </summary>
        public static double calc_R2cunettaT2(double y, double b1, double J1, double b2, double J2)
        {
            double dy = b1 * J1;
            double Z = y - dy;
            double chi = Math.Sqrt(Z * Z + b2 * b2);
            double A = Z * b2 / 2;
            double R = A / chi;
            return R;
        }
        /// <summary>
        /// The V and Q functions take (b1, b2, J1, J2) while the R functions take (b1, J1, b2, J2),
        /// so callers must follow each signature.
        /// </summary>
        public static double calc_V1cunettaT2(double y, double b1, double b2, double J1, double J2, double Ks, double i)
        {
            double R1 = calc_R1cunettaT2(y, b1, J1, b2, J2);
            double V = Ks * Math.Pow(R1, 2.0 / 3.0) * Math.Sqrt(i);
            return V;
        }
        public static double calc_V2cunettaT2(double y,  double b1, double b2, double J1, double J2, double Ks, double i) 
        {
            double R2 = calc_R2cunettaT2(y, b1, J1, b2, J2);
            double V = Ks * Math.Pow(R2, 2.0 / 3.0) * Math.Sqrt(i);
            return V;
        }
        public static double calc_QcunettaT2(double y, double b1, double b2, double J1, double J2, double Ks, double i)
        {
            double A1 = b1 * y / 2;
            double A2 = b2 * y / 2;
            double V1 = calc_V1cunettaT2(y, b1, b2, J1, J2, Ks, i);
            double V2 = calc_V2cunettaT2(y,  b1, b2, J1, J2, Ks, i);
            double Q1 = V1 * A1;
            double Q2 = V2 * A2;
            double Q = Q1 + Q2;
            return Q;
        }

        public enum grata_posizione
        {
            direzione_corrente,
            trasversale_corrente
        }
        /// <summary>
        /// l = b gives 1 and l = 0 gives 0; l &gt; b raises a negative base to a fractional power
        /// and gives NaN.
        /// </summary>
        public static double calc_Eo_Caditoia(double l, double b)
        {
            double eo = 1.0 - Math.Pow(1 - l / b, 8.0 / 3.0);
            return eo;
        }
        /// <summary>
        /// Any position other than the two enum values gives 0.
        /// </summary>
        public static double calc_vo_Grata(grata_posizione pos_grata, double L)
        {
            if (pos_grata == grata_posizione.direzione_corrente) return 2.54 * Math.Pow(L, 0.51);
            else if (pos_grata == grata_posizione.trasversale_corrente) return 1.86 * Math.Pow(L, 0.79);
            else return 0;
        }
        /// <summary>
        /// R1 stays 1 up to vo, then drops by 0.3 per unit of excess speed with no lower bound: 1
        /// above vo gives 0.7.
        /// </summary>
        public static double calc_R1_Grata(grata_posizione pos_grata, double L, double v)
        {
            double vo = calc_vo_Grata(pos_grata, L);
            double R1 = 1;
            if (v > vo) R1 = 1.0 - 0.3 * (v - vo);
            return R1;
        }
        public static double calc_R2_Grata(double L, double J, double v)
        {
            // J or L of 0 makes the fraction infinite and R2 becomes 0 for v > 0.
            double R2 = 1.0 / (1.0 + 0.083 * Math.Pow(v, 1.8) / (J * Math.Pow(L, 2.3)));
            return R2;
        }
        public static double calc_E_Caditoia(grata_posizione pos_grata, double L, double l, double b, double J, double v)
        {
            double Eo = calc_Eo_Caditoia(l, b);
            double R1 = calc_R1_Grata(pos_grata, L, v);
            double R2 = calc_R2_Grata(L, J, v);
            // Eo = 0.8, R1 = 1, R2 = 0.5 give 0.8 + 0.1 = 0.9.
            double E = R1 * Eo + R2 * (1 - Eo);
            return E;
        }
        public static double calc_L_Griglia(double p, double y, double v)
        {
            double E0 = y;
            double E = E0 + v * v / (2 * ExtMath._g);
            double M = 0.6;
            double ac1 = 1 / Math.Sin(Math.Sqrt(E0 / E));
            double ac2 = 3 / Math.Sqrt((E0 / E) * (1 - E0 / E));
            // v = 0 makes E0/E = 1, so ac2 divides by zero.
            double Lp = E / (2 * M * p) * (ac1 + ac2);
            return Lp;
        }
        public static double calc_L_Bocca(double y, double J, double v)
        {
            //Inserire v in m, ritorna m
            double E0 = y;
            double E = E0 + v * v / (2 * ExtMath._g);
            double mu = 0.3;
            // With v = 0 the root is 0 and Lo = E / (3 * mu * J); J = 0 divides by zero.
            double Lo = E / (6 * mu * J) * (2 - (2 - 5 * E0 / E) * Math.Sqrt(1 - E0 / E));
            return Lo;
        }
        public enum caditoia_tipo
        {
            griglia,
            bocca_lupo,
            griglia_bocca_lupo,
            fessura
        }
        /// <summary>
        /// Meglio h0 < la/2 e h0 > 2.2*L
        /// </summary>
        /// <param name="l">l: larghezza luce</param>
        /// <param name="h">h: battente idrico</param>
        public static double calc_Qstramazzo_CaditoiaGriglia(double l, double h)
        {
            double mu = 0.385; //TCEV Geologi Roma
            // Weir law, so flow grows as h^1.5.
            double Q = mu * l * h * Math.Sqrt(2 * ExtMath._g * h);
            return Q;
        }
        public static double calc_Qbattente_CaditoiaGriglia(double L, double l, double h0, bool bMarciapiede)
        {
            double mu = 0.67;//TCEV Geologi Roma
            double p = 2 * l + L;
            if (!bMarciapiede) p = 2 * (l + L);
            double A = l * L;
            // Orifice law over the full grate area l * L.
            double Q = mu * A * Math.Sqrt(2 * ExtMath._g * h0);
            return Q;
        }
        public static double calc_Qstramazzo_CaditoiaBdL(double l, double h)
        {
            double a = 0.28; //Prevalentemente Worms
            double Q = a * l * h * Math.Sqrt(2 * ExtMath._g * h);
            return Q;
        }
        public static double calc_Qstramazzo_CaditoiaBdLdepresso(double l, double h, double d)
        {
            double a = 0.28; //Prevalentemente Worms
            // Depression d widens the effective length by 1.8 * d.
            double Q = a * (l + 1.8 * d) * h * Math.Sqrt(2 * ExtMath._g * h);
            return Q;
        }
        public static double calc_Qstramazzo_CaditoiaBdL(double l, double h, double z)
        {
            double a = 0.67;
            // Opening of height z with head measured to its mid-height; h below z/2 gives NaN.
            double Q = a * l * z * Math.Sqrt(2 * ExtMath._g * (h - z / 2));
            return Q;
        }
        public static double calc_Q_CaditoiaBdL(double l, double h, double z, double d)
        {
            double a = 0;
            double Q = 0;
            // Switch at h = 1.4 * z: below it the depressed weir form, from it the orifice form; z
            // = 0.1 switches at 0.14.
            if (h < 1.4 * z)
            {
                a = 0.28; //Prevalentemente Worms
                Q = a * (l + 1.8 * d) * h * Math.Sqrt(2 * ExtMath._g * h);
            }
            else
            {
                a = 0.67;
                Q = a * l * z * Math.Sqrt(2 * ExtMath._g * (h - z / 2));
            }
            return Q;
        }
    }
}
