namespace selbeZa
{
    /// <summary>
    /// norme di calcolo dei solai (Solaio.Metodo): 1 NTC08, 0 altrimenti
    /// </summary>
    public enum NormativaCalcoloSolaio
    {
        Eurocodici = 0,
        NTC08 = 1
    }
}
