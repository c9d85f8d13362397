namespace selbeZa
{
    /// <summary>
    /// configurazioni delle applicazioni (csiApp.config)
    /// </summary>
    public static class csiModuscriptFormMain
    {
        public enum cfg : long
        {
            IDRAULICA = 1
        }
    }
}
