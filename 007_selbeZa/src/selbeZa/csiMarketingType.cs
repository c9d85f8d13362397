namespace selbeZa
{
    /// <summary>
    /// tipi di oggetto di imprese e rischi
    /// </summary>
    public enum csiMarketingType
    {
        OT_IMPRESA = 9543,
        OT_RISCHIO = 9544
    }
}
