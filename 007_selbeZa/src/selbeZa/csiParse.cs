namespace selbeZa
{
    /// <summary>
    /// Codici dei comandi inviati all'host (csiActionCommand.cmd), con i valori numerici che
    /// usano gli altri oggetti per gli stessi comandi.
    /// </summary>
    public class csiParse
    {
        public enum cmdType
        {
            cmdObject = 1,              // elenco degli oggetti di un tipo (ot_type)
            cmdDraw = 5,                // disegno nella modalità drawmode
            cmdUpdateInternalData = 6,  // modifica delle proprietà dell'oggetto
            cmdWizard = 112             // wizard dell'oggetto
        }
    }
}
