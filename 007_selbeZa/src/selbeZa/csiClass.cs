namespace selbeZa
{
    /// <summary>
    /// tipi di oggetto dell'impianto termico (uguali a csiType() delle classi)
    /// </summary>
    public enum csiClass
    {
        PozzettoAcquedotto = 143,
        Tipologia = 208,
        Floor = 400,
        Building = 408,
        DiramazioneTerm = (int)uObjectType.tilldt,
        PropProgetto = 9563,
        LogDt = 9564
    }
}
