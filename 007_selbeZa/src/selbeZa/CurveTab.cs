namespace selbeZa
{
    /// <summary>
    /// punto di una curva tabellare (es. portata e prevalenza di una pompa)
    /// </summary>
    public class CurveTab
    {
        public double value1 { get; set; }
        public double value2 { get; set; }

        public CurveTab()
        {
        }

        public CurveTab(double value1, double value2)
        {
            this.value1 = value1;
            this.value2 = value2;
        }
    }
}
