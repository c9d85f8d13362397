namespace selbeZa
{
    /// <summary>
    /// Classe che definisce i dettagli di un progetto esterno
    /// </summary>
    public class csiToolInfo
    {
        public string title;
        public string filename;
        public string open;
        public string parameters;
        public bool password;
        public bool update;

        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="title">Titolo</param>
        /// <param name="filename">Percorso</param>
        /// <param name="open">Apri o apri con</param>
        /// <param name="parameters">Parametri</param>
        /// <param name="password">Usa password</param>
        /// <param name="update">Heavy update</param>
        public csiToolInfo(string title, string filename, string open, string parameters, bool password, bool update)
        {
            // All values are stored exactly as passed; nothing is checked, trimmed or defaulted,
            // so a null title or filename stays null.
            this.title = title;
            this.filename = filename;
            this.open = open;
            this.parameters = parameters;
            this.password = password;
            this.update = update;
        }
    }
}
