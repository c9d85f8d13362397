namespace selbeZa
{
    /// <summary>
    /// Codici con nome dei tipi di oggetto degli impianti e dei comandi. Valgono quanto i numeri
    /// che gli altri file usano per le stesse cose (csiType() delle classi, ac.cmd, action).
    /// </summary>
    public class csiKey
    {
        // comandi (csiActionCommand.cmd, mode) e azioni (ExecuteAction)
        public const int CMD_DATAEDIT = 1;          // scheda dati
        public const int CMD_DATAEDIT_VIEW = 0;     // modo: vista della scheda
        public const int CMD_VARCHANGED = 99;       // variabile modificata, param3 = nome
        public const int CMD_DATALIST = 110;        // elenco degli oggetti ot_type collegati (campo text)

        // tipi di oggetto (csiType())
        public const int TYPE_POZZETTO_ACQUISIZIONE = 143;      // csiPozzettoAcquedotto
        public const int TYPE_FLOW_IDROSANITARIO = 411;         // csiIdrosanitario
        public const int TYPE_FLOW_DIRAMAZIONE_FOGNARIA = 420;  // csiDiramazioneScarico
        public const int TYPE_FLOW_COLONNA_MONTANTE = 463;      // csiColonnaMontante
        public const int TYPE_FLOW_DIRAMAZIONE_IDRICA = 479;    // csiDiramazioneIdrico
        public const int TYPE_FLOW_CASSETTAELETTRICA = 502;     // csiCassettaElettrica
        public const int TYPE_FLOW_DISPOSITIVOELETTRICO = 534;  // csiDispositivoElettrico
        public const int TYPE_GENERATORECALORE = 542;           // csiGeneratoreCalore
        public const int TYPE_IMPIANTO = 800;                   // csiImpianto
    }
}
