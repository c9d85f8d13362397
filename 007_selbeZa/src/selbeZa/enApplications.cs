namespace selbeZa
{
    /// <summary>
    /// codici delle applicazioni (getCodeApp)
    /// </summary>
    public enum enApplications
    {
        appBuildings = 101
    }
}
