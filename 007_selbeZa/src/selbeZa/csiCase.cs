namespace selbeZa
{
    /// <summary>
    /// comandi e modi della verifica dei blocchi di ancoraggio
    /// </summary>
    public enum csiCase
    {
        CASE_FALSE = 0,
        /// <summary>stampa in visione (pdf) invece che in modifica</summary>
        CASE_VIEW = 0,
        CASE_PRINT_RELAZIONE_CALCOLO = 1,
        CASE_MODE = csiActionCommand.cmd_SHOW_LISTEDITOR
    }
}
