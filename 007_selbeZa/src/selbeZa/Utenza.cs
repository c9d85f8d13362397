namespace selbeZa
{
    /// <summary>
    /// utenze delle reti: nome della classe con cui le associazioni indicano le utenze ("Utenza.nome")
    /// </summary>
    public static class Utenza
    {
        public const string CLASSNAME = "Utenza";
    }
}
