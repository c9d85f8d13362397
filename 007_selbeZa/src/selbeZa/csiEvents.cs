namespace selbeZa
{
    /// <summary>
    /// comandi e modi dell'inserimento di dati da elenco
    /// </summary>
    public static class csiEvents
    {
        public enum csiCmd
        {
            cmdListInsertData = csiActionCommand.cmd_SHOW_LISTEDITOR
        }

        public enum csiListInsertMode
        {
            InsertGrid = 1
        }
    }
}
