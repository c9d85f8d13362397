namespace selbeZa
{
    /// <summary>
    /// tipi di oggetto dei dati di pioggia (uguali a csiType() delle classi)
    /// </summary>
    public static class CSIDB
    {
        public const int leggePioggia = csiComponent.csiType.LEGGEPIOGGIA;
        public const int stazionePioggia = csiComponent.csiType.STAZIONEPIOGGIA;
        public const int probabilitaPioggia = csiComponent.csiType.PROBABILITAPIOGGIA;
        public const int datoPioggia = csiComponent.csiType.MASSIMIANNUALIPIOGGIA;
    }
}
