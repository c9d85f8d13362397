namespace selbeZa
{
    /// <summary>
    /// costanti delle entità dei disegni
    /// </summary>
    public static class Entity
    {
        /// <summary>layer di base dei disegni</summary>
        public const string LAYERZERO = "0";
    }
}
