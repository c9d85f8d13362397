namespace selbeZa
{
    /// <summary>
    /// tipi di oggetto degli elementi del territorio e del calcolo della rete di deflusso (uguali a
    /// csiType() delle classi e a csiComponent.csiType)
    /// </summary>
    public static class element
    {
        public enum type
        {
            territorio = 113,
            leggepioggia = 3122,        // csiComponent.csiType.LEGGEPIOGGIA
            calcolorete = 3133,         // csiComponent.csiType.CSICALCOLORETEDEFLUSSO
            piscina = 3179,             // come la copia zenlelixPiscina.cs
            stazionipioggia = 5012,     // csiComponent.csiType.STAZIONEPIOGGIA
            recinzione = 9708           // nessuna copia ne dichiara il codice
        }
    }
}
