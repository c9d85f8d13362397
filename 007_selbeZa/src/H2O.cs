/*
 * Evaluates two cubic polynomials in t; vc also scales its result by 1E-06, so t = 0 gives
 * 1.67952E-06.
 */
namespace selbeZa
{
    public class H2O
    {
        public static double ro(double t)
        {
            return 1000.18576 + (0.007136 * t) - (0.005718 * t * t) + (1.468E-05 * t * t * t);
        }

        public static double vc(double t)
        {
            double vc = 1.67952 - (0.042328 * t) + (0.000499 * t * t) - (2.14E-06 * t * t * t);
            return vc * 1E-06;
        }
    }
}
