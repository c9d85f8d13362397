namespace selbeZa
{
    /// <summary>
    /// metodi di calcolo dei solai (Solaio.Metodo): 1 secondo le NTC, 0 altrimenti
    /// </summary>
    public enum csiNormativaSLE
    {
        Ntc08_4_1_ii_a = 0,
        Ntc08_4_1_ii_b = 1
    }
}
