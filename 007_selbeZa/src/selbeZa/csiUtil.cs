namespace selbeZa
{
    /// <summary>
    /// modi di csiComponent.getActiveFileName
    /// </summary>
    public static class csiUtil
    {
        public enum eFileInfo
        {
            /// <summary>nome del file senza cartella ed estensione</summary>
            FILENAME = 2,
            /// <summary>cartella con il separatore finale</summary>
            PATH = 3
        }
    }
}
