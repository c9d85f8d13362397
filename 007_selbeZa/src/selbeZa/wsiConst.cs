namespace selbeZa
{
    /// <summary>
    /// costanti della laminazione: passo di un minuto in secondi, tipo degli afflussi, icone
    /// </summary>
    public static class wsiConst
    {
        public const double _1MINUTO = 60;
        public const int CAT_AFFLUSSO = 612;
        public const int img_vasca = 129;
        public const int img_pozzo_perdente = 130;
    }
}
