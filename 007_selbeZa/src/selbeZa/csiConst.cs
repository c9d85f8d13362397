namespace selbeZa
{
    /// <summary>
    /// nomi delle variabili comuni degli oggetti
    /// </summary>
    public static class csiConst
    {
        public const string cs_stile = "Stile";
    }
}
