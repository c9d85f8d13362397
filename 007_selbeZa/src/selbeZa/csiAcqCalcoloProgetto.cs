namespace selbeZa
{
    /// <summary>
    /// tipo di oggetto del progetto della rete dell'acquedotto (csiProgettoReteAcquedotto)
    /// </summary>
    public static class csiAcqCalcoloProgetto
    {
        public const int csiTypeEnum = 3171;
    }
}
