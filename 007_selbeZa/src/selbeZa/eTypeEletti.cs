namespace selbeZa
{
    /// <summary>
    /// tipi di oggetto degli elementi di un profilo (uguali a csiType() delle classi)
    /// </summary>
    public enum eTypeEletti
    {
        TIP_RIEMP = 208,
        PIC_PROF = 467,
        TRATT_PROF = 483,
        MAP_SEZT = 484
    }
}
