namespace selbeZa
{
    /// <summary>
    /// tipo di oggetto delle colonne montanti dell'impianto termico
    /// </summary>
    public enum csiClassID
    {
        MontanteTerm = 9561
    }
}
