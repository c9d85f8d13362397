namespace selbeZa
{
    /// <summary>
    /// modi di csiComponent.getActiveFileName
    /// </summary>
    public static class csiFile
    {
        /// <summary>cartella del modello, con il separatore finale, dove si depositano i file prodotti</summary>
        public const int FOLDER_DEPO = 3;
    }
}
