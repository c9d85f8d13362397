namespace selbeZa
{
    /// <summary>
    /// modi degli archivi (come csiFileInfo.getDbmMode: 0 misto, 1 interno, 2 condiviso)
    /// </summary>
    public static class csiDBManager
    {
        public enum csiDatabaseManagedMode
        {
            ALL = 0
        }
    }
}
