namespace selbeZa
{
    /// <summary>
    /// Classe che definisce i dettagli di un archivio
    /// </summary>
    public class csiArchiveInfo
    {
        /// <summary>
        /// nome proprietario
        /// </summary>
        public string name;
        /// <summary>
        /// percorso di accesso
        /// </summary>
        public string filename;
        /// <summary>
        /// modalita' (0=lettura, 1=scrittura)
        /// </summary>
        public int mode;

        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="name">Nome proprietario</param>
        /// <param name="filename">Percorso</param>
        /// <param name="mode">Modalità</param>
        public csiArchiveInfo(string name, string filename, int mode)
        {
            this.name = name;
            this.filename = filename;
            // mode passes through Int16, so a value outside -32768 to 32767 throws
            // OverflowException instead of being stored.
            this.mode = System.Convert.ToInt16(mode);
        }
            
    }
}
