namespace selbeZa
{
    /// <summary>
    /// modi di disegno e stili dei layer del libretto delle misure
    /// </summary>
    public static class csiLib
    {
        public static class DrawType
        {
            /// <summary>planimetria</summary>
            public const int ICONA = 0;
        }

        public enum CamiciaType
        {
            DA_SPOSTARE = 0
        }
    }
}
