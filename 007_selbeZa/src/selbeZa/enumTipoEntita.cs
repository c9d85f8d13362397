namespace selbeZa
{
    /// <summary>
    /// tipi di oggetto delle prese irrigue (uguali a csiType() delle classi)
    /// </summary>
    public static class enumTipoEntita
    {
        public const int TERRITORIO = csiComponent.csiType.TERRITORIO;
        public const int INF_PRESA_IRRIGAZIONE = 659;
    }
}
