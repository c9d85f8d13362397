namespace selbeZa
{
    /// <summary>
    /// modi delle stampe: 0 in visione (pdf), altrimenti in modifica
    /// </summary>
    public static class csiEditorWForm
    {
        public static class csiEditorFormMode
        {
            public enum mode
            {
                view = 0
            }
        }
    }
}
