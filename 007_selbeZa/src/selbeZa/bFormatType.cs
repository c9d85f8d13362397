namespace selbeZa
{
    /// <summary>
    /// modi di csiComponent.getActiveFileName
    /// </summary>
    public static class bFormatType
    {
        /// <summary>cartella con il separatore finale</summary>
        public const int PATH = 3;
    }
}
