namespace selbeZa
{
    /// <summary>
    /// tipi dei profili (csiProfilo.Tipo): 1 fognatura (collettori), 2 acquedotto (condotte),
    /// 3 canali, 4 strade, 5 alvei, 6 corsi d'acqua (collettori, canali e alvei)
    /// </summary>
    public enum enumProfilo
    {
        None = 0,
        Fognatura = 1,
        Acquedotto = 2,
        Canale = 3,
        Strada = 4,
        Alveo = 5,
        Cor = 6
    }
}
