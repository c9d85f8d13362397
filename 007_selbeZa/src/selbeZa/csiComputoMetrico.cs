namespace selbeZa
{
    /// <summary>
    /// tipo di oggetto delle voci del computo metrico (csiVoceComputo)
    /// </summary>
    public static class csiComputoMetrico
    {
        public const int csiTypeEnum = 102;
    }
}
