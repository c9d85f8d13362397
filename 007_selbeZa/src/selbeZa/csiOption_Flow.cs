namespace selbeZa
{
    /// <summary>
    /// tipi di cassetta elettrica: indici di csiDistributionFlowElement._ListofTipo
    /// </summary>
    public static class csiOption_Flow
    {
        public enum derivazioni
        {
            scatoladiderivazione = 0,
            scatoladicomando = 1,
            scatoladeiprese = 2
        }
    }
}
