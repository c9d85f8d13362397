namespace selbeZa
{
    /// <summary>
    /// Stati limite (NTC): coefficienti parziali delle azioni (gamma F) e delle resistenze (gamma R)
    /// della combinazione corrente. setGammaA e setGammaR vanno chiamati prima di toEd e toRd.
    /// </summary>
    public static class SL
    {
        /// <summary>effetto dell'azione</summary>
        public enum tA { favorevole, sfavorevole }

        /// <summary>tipo dell'azione: G1, G2 e Q</summary>
        public enum dA { permanente, permanente_non_strutturale, variabile }

        /// <summary>resistenza verificata</summary>
        public enum tR { scorrimento, ribaltamento, carico_limite }

        // [dA, tA]
        private static double[,] gammaA = { { 1, 1 }, { 1, 1 }, { 1, 1 } };
        // [tR]
        private static double[] gammaR = { 1, 1, 1 };

        /// <summary>
        /// coefficienti delle azioni, favorevole e sfavorevole per G1, G2 e Q
        /// </summary>
        public static void setGammaA(double G1_fav, double G1_sfav, double G2_fav, double G2_sfav, double Q_fav, double Q_sfav)
        {
            gammaA = new double[,] { { G1_fav, G1_sfav }, { G2_fav, G2_sfav }, { Q_fav, Q_sfav } };
        }

        /// <summary>
        /// coefficienti delle resistenze a scorrimento, a ribaltamento e del carico limite
        /// </summary>
        public static void setGammaR(double scorrimento, double ribaltamento, double carico_limite)
        {
            gammaR = new double[] { scorrimento, ribaltamento, carico_limite };
        }

        public static double getGammaA(tA t, dA d)
        {
            return gammaA[(int)d, (int)t];
        }

        public static double getGammaR(tR r)
        {
            return gammaR[(int)r];
        }

        /// <summary>
        /// valore di progetto di un'azione: Ed = gammaF * Ek
        /// </summary>
        public static double toEd(double value, tA t, dA d)
        {
            return value * getGammaA(t, d);
        }

        /// <summary>
        /// valore di progetto di una resistenza dovuta ad un'azione: Rd = gammaF * Rk / gammaR
        /// </summary>
        public static double toRd(double value, tA t, dA d, tR r)
        {
            return value * getGammaA(t, d) / getGammaR(r);
        }

        /// <summary>
        /// valore di progetto di una resistenza: Rd = Rk / gammaR
        /// </summary>
        public static double toRd(double value, tR r)
        {
            return value / getGammaR(r);
        }
    }
}
