namespace selbeZa
{
    /// <summary>
    /// gruppi dei coefficienti di stima immobiliare: il nome è il valore del campo Tipo dei coefficienti
    /// </summary>
    public enum eCsiStima
    {
        Stato,
        Finiture,
        Destinazione,
        PosizionePiano,
        Estensione,
        Orientamento,
        Prospetto,
        Altezza,
        Luminosità,
        ClasseEnergetica,
        Servizi,
        Manutenzione,
        Impianti,
        Ambiente,
        Verde,
        Parcheggi
    }
}
