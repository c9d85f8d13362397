namespace selbeZa
{
    /// <summary>
    /// Calcolatore degli impianti. csiColonnaMontanteTermico lo importa con "using static"; i tipi
    /// che vi usa (csiClass, csiClassID) stanno in selbeZa, quindi qui non serve altro.
    /// </summary>
    public static class csiCalcolator
    {
    }
}
