namespace selbeZa
{
    /// <summary>
    /// icone delle verifiche idrauliche
    /// </summary>
    public static class GFunction
    {
        /// <summary>sezione circolare (come csiVerIdrPermanentePeloLiberoCirc)</summary>
        public const int iGFrenchDrain = 76;
    }
}
