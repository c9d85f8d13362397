namespace selbeZa
{
    /// <summary>
    /// tipi di oggetto del plinto (csiPlinto), con i codici della sua copia zenlelixPlinto.cs
    /// </summary>
    public enum C
    {
        CD_M_TERRITORIO = 113,
        CD_M_CONDIZIONECARICO = 117,
        CD_M_FERRO = 119,
        CD_C_COMBINAZIONE = 501,
        CD_M_PLINTO = 652,
        CD_M_PROGETTOPLINTO = 3327
    }
}
