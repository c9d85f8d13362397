namespace selbeZa
{
    /// <summary>
    /// modi di csiComponent.getActiveFileName
    /// </summary>
    public enum enumAFN
    {
        /// <summary>nome del file senza cartella ed estensione</summary>
        FNNameDir = 2,
        /// <summary>cartella con il separatore finale</summary>
        FNDir = 3
    }
}
