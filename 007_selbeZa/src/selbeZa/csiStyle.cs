namespace selbeZa
{
    /// <summary>
    /// stili dei layer (terzo argomento di addLayer)
    /// </summary>
    public enum csiStyle
    {
        Normal = 0
    }
}
