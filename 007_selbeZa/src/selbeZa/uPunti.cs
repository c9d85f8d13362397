namespace selbeZa
{
    /// <summary>
    /// numero di punti delle sezioni generate
    /// </summary>
    public enum uPunti
    {
        Sezione = 11
    }
}
