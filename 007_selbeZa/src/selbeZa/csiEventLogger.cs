namespace selbeZa
{
    /// <summary>
    /// modi di disegno in cui si creano oggetti nuovi
    /// </summary>
    public static class csiEventLogger
    {
        public enum enhDrawMode
        {
            /// <summary>planimetria CAD</summary>
            DM_pnt_netw_new = 0
        }
    }
}
