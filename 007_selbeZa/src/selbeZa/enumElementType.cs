namespace selbeZa
{
    /// <summary>
    /// tipi di oggetto di profili, pali e aree irrigue (uguali a csiType() delle classi)
    /// </summary>
    public enum enumElementType
    {
        System = csiComponent.csiType.TERRITORIO,
        AreaIrrigua = 383,
        PicchettoProfilo = 467,
        LivellettaProfilo = 660,
        Profilo = csiComponent.csiType.PROFILO,
        Palificata = csiTypes.Palificata,
        Palo = csiTypes.PaloPalificata
    }
}
