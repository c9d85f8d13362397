namespace selbeZa
{
    /// <summary>
    /// nomi delle variabili dei prodotti
    /// </summary>
    public static class enumCostantiProdotto
    {
        public const string Elementi = "Elementi";
    }
}
