namespace selbeZa
{
    /// <summary>
    /// modi di csiComponent.getActiveFileName
    /// </summary>
    public static class csiString
    {
        /// <summary>nome del file senza cartella ed estensione</summary>
        public const int ONLY_NAME = 2;
    }
}
