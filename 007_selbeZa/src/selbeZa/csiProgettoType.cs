namespace selbeZa
{
    /// <summary>
    /// tipi di oggetto del progetto e dei comuni
    /// </summary>
    public enum csiProgettoType
    {
        OT_PROGETTO = 4004,
        OT_COMUNE = 9545
    }
}
