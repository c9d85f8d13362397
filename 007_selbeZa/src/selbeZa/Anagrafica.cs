namespace selbeZa
{
    /// <summary>
    /// tipo di oggetto dell'anagrafica (csiAnagrafica)
    /// </summary>
    public static class Anagrafica
    {
        public const int ID_ANAGRAFICA = 100;
        public const int ID_DESC = ID_ANAGRAFICA;
    }
}
