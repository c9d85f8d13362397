namespace selbeZa
{
    /// <summary>
    /// elementi del modello SWMM: il nodo è il pozzetto della fognatura
    /// </summary>
    public static class SwmmFormat
    {
        public static class element
        {
            public enum csiIDSatellite
            {
                Node = csiComponent.csiType.POZZETTOFOGNA
            }
        }
    }
}
