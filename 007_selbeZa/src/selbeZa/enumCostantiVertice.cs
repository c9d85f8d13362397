namespace selbeZa
{
    /// <summary>
    /// nomi delle variabili dei vertici
    /// </summary>
    public static class enumCostantiVertice
    {
        public const string Link = "Link";
        public const string LinkPos = "LinkPos";
    }
}
