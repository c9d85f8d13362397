namespace selbeZa
{
    /// <summary>
    /// icone del plinto (csiPlinto): quelle degli stessi comandi della palificata e delle altre
    /// opere di fondazione
    /// </summary>
    public enum DC
    {
        CD_ICON_MODIFY = 35,        // Progetto
        CD_ICON_LOADS = 147,        // Carichi
        CD_ICON_PLINTO = 197,       // come csiMuroSostegno e la paratia
        CD_ICON_PIANTA = 293,
        CD_ICON_FACCIATA = 294,     // Sezione
        CD_ICON_CALC = 1055,
        CD_ICON_ARMATURE = 1077
    }
}
