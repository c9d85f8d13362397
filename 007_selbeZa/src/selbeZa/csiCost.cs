namespace selbeZa
{
    /// <summary>
    /// tipi di oggetto delle tabelle millesimali (uguali a csiType() delle classi)
    /// </summary>
    public static class csiCost
    {
        public enum csiType
        {
            Piano = 400,
            Vano = 407,
            CoefficienteUnitaTabMil = 3007,
            CoefficienteVanoTabMil = 3008,
            TabellaTabMil = 3009,
            CoefficienteAreaEsternaTabMil = 3078
        }
    }
}
