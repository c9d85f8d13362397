namespace selbeZa
{
    /// <summary>
    /// Tipi di oggetto del modello della contabilità, letti da csiContabilita e csiConto. I codici
    /// sono quelli di csiType() delle classi e della copia csiContabilita.cs.
    /// </summary>
    public static class _MODEL
    {
        public static class csiType
        {
            public const int Riferimento = 109;
            public const int Conto = 128;
            public const int Centro_di_Costo = 129;         // csiCentroCosto
            public const int Contabilita_RiepilogoPeriodo = 130; // csiVoceRiepilogo
            public const int Contabilita = 160;
            public const int Imposta = 246;                 // csiCodiceImposta
            public const int ContoCorrente = 294;
            public const int FatturaAcquisto = 305;
            public const int FatturaVendita = 306;
            public const int PrimaNota = 314;               // csiVocePrimaNota
            public const int Consulenza = 343;
            public const int Costruzione = 389;
            public const int Fornitore = 398;
            public const int Cliente = 641;
            public const int Mastrino = 646;
            public const int Manutenzione = 3117;
        }
    }
}
