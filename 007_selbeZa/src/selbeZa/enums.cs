namespace selbeZa
{
    /// <summary>
    /// costanti di stazioni di pioggia, piscine e recinzioni: tipi di oggetto e modi di disegno
    /// </summary>
    public static class enums
    {
        public static class objectType
        {
            public const int Internal = 0;
            public const int TimeSeries = csiComponent.csiType.TIMESERIE;
            public const int StazionePioggia = csiComponent.csiType.STAZIONEPIOGGIA;
            public const int StatisticaMax = csiComponent.csiType.STATISTICAPIOGGIA;
            public const int ProbabilitaMax = csiComponent.csiType.PROBABILITAPIOGGIA;
            public const int Profilo = csiComponent.csiType.PROFILO;
        }

        /// <summary>qualità del disegno (csiDrawMode.qualitymode)</summary>
        public static class qualita
        {
            public const int alta = 1;
        }

        /// <summary>viste con le quote (csiDrawMode.viewmode)</summary>
        public static class piano_dim
        {
            public const int dim_piano = 1;
            public const int dim_profilo = 2;
        }

        /// <summary>modi di disegno (csiDrawMode.drawmode)</summary>
        public static class disegno
        {
            public const int disegno_planimetrico = 0;
        }
    }
}
