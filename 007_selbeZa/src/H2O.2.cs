namespace selbeZa
{
    /// <summary>
    /// Proprietà termochimiche dell'Acqua in funzione della temperatura
    /// </summary>
    public class H2O
    {
        /// <summary>
        /// A cubic fit in temperature t. At t=0 it gives 1000.18576.
        /// </summary>
        public static double ro(double t)
        {
            return 1000.18576 + 0.007136 * t - 0.005718 * t * t + 0.00001468 * t * t * t;
        }
        public static double vc(double t)
        {
            // At t=0 it gives 1.67952e-6. The final factor scales the fitted coefficients down by
            // one million.
            return (1.67952 - 0.042328 * t + 0.000499 * t * t - 0.00000214 * t * t * t)*0.000001;
        }
    }
}
