namespace selbeZa
{
    /// <summary>
    /// tipi di oggetto della generazione della fognatura (uguali a csiType() delle classi)
    /// </summary>
    public enum edsType
    {
        FOGNATURA = csiComponent.csiType.FOGNATURA,
        TIPOLOGIA = csiComponent.csiType.TIPOLOGIA,
        GENPOZ = csiComponent.csiType.GENERAPOZZETTI,
        GENFOG = csiComponent.csiType.GENERAFOGNATURA
    }
}
