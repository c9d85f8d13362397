namespace selbeZa
{
    /// <summary>
    /// tipi di oggetto (uguali a csiType() delle classi) e comandi usati dalle esportazioni
    /// </summary>
    public enum typeMessage
    {
        mAlert = csiActionCommand.cmd_SHOW_WARNINGS,
        mAnagrafe = 100,
        mTerrainTubi = 124,
        mNodi = 143,
        mPuntiTopografici = 523,
        mFatturaVenditaVoci = 597,
        mClienti = 641
    }
}
