namespace selbeZa
{
    /// <summary>
    /// tipi di oggetto delle reti di deflusso e stradali (uguali a csiType() delle classi)
    /// </summary>
    public enum EPY_Type
    {
        COMPUTO_FOGNARIA = 102,
        CANALE = 127,
        STRADA = 192,
        ELEMENTO_TRACCIATO = 198,
        TIPOLOGIA = 208,
        TRACCIATO_SEZIONE = csiComponent.csiType.PROFILO,
        LEGGE_PIOGGIA = csiComponent.csiType.LEGGEPIOGGIA,
        STAZIONE_PIOGGIA = csiComponent.csiType.STAZIONEPIOGGIA,
        CALCOLO_IDRAULICO_RETE = csiComponent.csiType.CSICALCOLORETEDEFLUSSO,
        FGN_PROGETTO_RETE = csiComponent.csiType.CSIPROGETTORETEDEFLUSSO,
        FGN_PROGETTO = csiComponent.csiType.CSIPROGETTORETEDEFLUSSO,
        RETE_DEFLUSSO = csiComponent.csiType.CSIRETEDEFLUSSO,
        RETE_STRADALE = 5019
    }
}
