namespace selbeZa
{
    /// <summary>
    /// colonne dei risultati dei lati nel file binario di EPANET (EPANET.linksResultData)
    /// </summary>
    public enum enumLinkResults
    {
        FLOW = 0,
        VELX = 1,
        HEADL = 2,
        QUAL = 3,
        STATUS = 4,
        REACTION = 6,
        FRICTION = 7
    }
}
