namespace selbeZa
{
    /// <summary>
    /// tipi di oggetto degli elementi dei profili (uguali a csiType() delle classi)
    /// </summary>
    public static class csiEM
    {
        public enum TipiEM
        {
            PozzettoFognario = csiComponent.csiType.POZZETTOFOGNA,
            PozzettoAcquedotto = 143,
            Sollevamento = csiComponent.csiType.SOLLEVAMENTO,
            Scaricatore = csiComponent.csiType.SCARICATORE,
            Livelletta = 660
        }
    }
}
