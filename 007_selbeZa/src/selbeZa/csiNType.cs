namespace selbeZa
{
    /// <summary>
    /// tipi di oggetto dei pannelli radianti (uguali a csiType() delle classi)
    /// </summary>
    public enum csiNType
    {
        n_PannelloRadiantePiping = 549,
        n_FittingRaccordo = 551
    }
}
