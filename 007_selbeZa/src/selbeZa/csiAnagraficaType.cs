namespace selbeZa
{
    /// <summary>
    /// tipi di oggetto dell'anagrafica dei lavori
    /// </summary>
    public enum csiAnagraficaType
    {
        OT_PROGETTO = csiProgettoType.OT_PROGETTO
    }
}
