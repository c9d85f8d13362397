namespace selbeZa
{
    /// <summary>
    /// tipo di oggetto delle cassette sifonate dell'impianto di scarico
    /// </summary>
    public static class csiCassettaSifonata
    {
        public const int _csiType = 422;
    }
}
