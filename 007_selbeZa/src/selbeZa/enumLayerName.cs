namespace selbeZa
{
    /// <summary>
    /// nomi dei layer dei profili
    /// </summary>
    public static class enumLayerName
    {
        public const string TRACCIATO = "TRACCIATO";
        public const string PROFILO = "PROFILO";
    }
}
