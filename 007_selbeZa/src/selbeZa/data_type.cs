namespace selbeZa
{
    /// <summary>
    /// tipi di oggetto delle unità immobiliari (uguali a csiType() delle classi)
    /// </summary>
    public enum data_type
    {
        Vano = csiComponent.csiOTType.Vano
    }
}
