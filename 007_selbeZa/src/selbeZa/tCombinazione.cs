namespace selbeZa
{
    /// <summary>
    /// combinazioni di carico dei solai (NTC 2.5.3): rara, frequente, quasi permanente e ultima (SLU)
    /// </summary>
    public enum tCombinazione
    {
        rara,
        frequente,
        qpermanente,
        ultima
    }
}
