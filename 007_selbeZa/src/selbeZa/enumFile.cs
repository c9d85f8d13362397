namespace selbeZa
{
    /// <summary>
    /// formati dei file aperti dai comandi della rete in pressione
    /// </summary>
    public enum enumFile
    {
        FILE_INP = 0
    }
}
