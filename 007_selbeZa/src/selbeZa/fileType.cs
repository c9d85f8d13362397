namespace selbeZa
{
    /// <summary>
    /// modi di csiComponent.getActiveFileName
    /// </summary>
    public static class fileType
    {
        /// <summary>percorso completo</summary>
        public const int bin = 0;
        /// <summary>nome del file senza cartella ed estensione</summary>
        public const int etc = 2;
    }
}
