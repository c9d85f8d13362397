namespace selbeZa
{
    /// <summary>
    /// azioni comuni degli oggetti
    /// </summary>
    public static class CSIAPP
    {
        public enum csiAppCommand
        {
            /// <summary>selezione dell'oggetto: nessun comando ha questo numero (i comandi partono da 1)</summary>
            COMMAND_SELECT = 0
        }
    }
}
