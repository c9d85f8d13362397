namespace selbeZa
{
    /// <summary>
    /// tipi di oggetto e modi di disegno della rete di fognatura (uguali a csiType() delle classi)
    /// </summary>
    public static class GestioneRete
    {
        public enum csiIDIdro
        {
            ImmissioneFognatura = 650
        }

        public enum csiIDSiat
        {
            RDTimePattern = 1014,
            PatternTab = RDTimePattern,
            Pioggia = csiComponent.csiType.LEGGEPIOGGIA,
            Sottorete = 9571
        }

        public enum csiIDModello
        {
            RDTimeSeries = 1015
        }

        public enum csiDrawMode
        {
            ShapeDefinition = 4
        }
    }
}
