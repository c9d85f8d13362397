/*
 * Integer codes for the object types of the runoff network model, plus one icon index. Most type
 * codes are taken from csiComponent.csiType, so they always equal those values; CSIterritorio sits
 * outside the nested tipoOggetto group.
 */
namespace selbeZa
{
    /// <summary>
    /// tipi di oggetto del modello delle reti di deflusso (uguali a csiType() delle classi)
    /// </summary>
    public static class csiEventi
    {
        public const int CSIterritorio = csiComponent.csiType.TERRITORIO;

        public static class tipoOggetto
        {
            public const int RD_NODE = csiComponent.csiType.RD_Nodo;
            public const int RD_LINK = csiComponent.csiType.RD_Tratto;
            public const int RD_PIOGGIA = csiComponent.csiType.RDPIOGGIA;
            public const int RD_BACINO = csiComponent.csiType.RD_Bacino;
            public const int RETESM = csiComponent.csiType.RD_Rete;
            public const int STAZIONE_PIOGGIA = csiComponent.csiType.STAZIONEPIOGGIA;
            public const int DE_PIOGGIA = csiComponent.csiType.DATOEVENTOPIOGGIA;
            /// <summary>
            /// These two codes are literals rather than csiType references. image.idraulica also
            /// uses 177, but it belongs to a separate group of icon indices.
            /// </summary>
            public const int RD_SIMULAZIONE = 177; // csiSimulazione
            public const int RD_SIMUL_RES = 178;
            public const int CURVE = csiComponent.csiType.CURVATABELLA;
            public const int TIME_SERIES = csiComponent.csiType.TIMESERIE;
            public const int TIME_PATTERN = csiComponent.csiType.TIMEPATTERN;
        }

        public static class image
        {
            public const int idraulica = 177;
        }
    }
}
