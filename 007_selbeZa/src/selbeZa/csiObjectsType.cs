namespace selbeZa
{
    /// <summary>
    /// tipi di oggetto delle gare (uguali a csiType() delle classi)
    /// </summary>
    public enum csiObjectsType
    {
        tpAnagrafica = 100,
        tpPartecipanteGara = 332,
        tpCommissarioGara = 333,
        tpElementoOffertaTecnica = 334,
        tpPunteggioOffertaTecnica = 335,
        tpPunteggioACoppieOffertaTecnica = 337,
        tpPunteggioElementoOffertaTecnica = 379
    }
}
