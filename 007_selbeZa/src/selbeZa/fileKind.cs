namespace selbeZa
{
    /// <summary>
    /// modi di csiComponent.getActiveFileName
    /// </summary>
    public enum fileKind
    {
        /// <summary>nome del file senza cartella ed estensione</summary>
        Xfile = 2
    }
}
