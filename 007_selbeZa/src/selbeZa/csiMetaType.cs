namespace selbeZa
{
    /// <summary>
    /// tipo di oggetto delle sezioni delle briglie
    /// </summary>
    public enum csiMetaType
    {
        SezioneBriglie = 578
    }
}
