namespace selbeZa
{
    /// <summary>
    /// colonne dei risultati dei nodi nel file binario di EPANET (EPANET.nodesResultData)
    /// </summary>
    public enum enumNodeResults
    {
        ACTDEMAND = 0,
        TOTLEHEAD = 1,
        PRESSURE = 2,
        QUALITY = 3
    }
}
