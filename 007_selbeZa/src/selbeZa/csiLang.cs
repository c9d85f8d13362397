namespace selbeZa
{
    /// <summary>
    /// titoli dei comandi delle strutture
    /// </summary>
    public static class csiLang
    {
        public const string structDrawStructure = "Disegna struttura";
        public const string objectProperty = "Proprietà";
    }
}
